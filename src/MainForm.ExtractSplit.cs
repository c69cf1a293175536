/*
 * Runs the Extract and Split tabs: the user picks tracks from a tree of loaded files and sets an
 * extraction mode for each, or picks files and split settings, and these choices become job lists
 * in the shared JobQueue. Tree positions index dfsEx, with the parent index selecting the file
 * entry and the child index selecting its Ts track, so the tree and dfsEx must stay in the same
 * order. The start, add-to-queue and copy links each first call GetCheckedTreenodesExtract, which
 * fills dfEx with one single-track DestFileSettings per checked node. ExtractAll builds per-track
 * jobs straight from opened or dropped files, while the Split handlers keep per-file settings in
 * dfsSplit, indexed by list-view row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MP4.tool
{
	public partial class MainForm : Form
	{
		#region EventHandler
		#region TreeViewExtract
		/// <summary>
		/// Root nodes stand for files and have no parent, so they disable both group boxes and
		/// return before dfsEx is read. For a track node, the boxes are enabled only while the node
		/// is checked, each radio button follows the track's matching capability flag, and the
		/// track's stored mode and save path are loaded into the controls.
		/// </summary>
		void TreeViewExtractAfterSelect(object sender, TreeViewEventArgs e)
		{
			toolStripStatusLabel1.Text = null;
			if (e.Node.Level == 0)
			{
				groupBoxExtractSettings.Enabled = false;
				groupBoxExtractSave.Enabled = false;
				textBoxExtractSavePath.Text = string.Empty;
				return;
			}
			if (e.Node.Checked)
			{
				groupBoxExtractSettings.Enabled = true;
				groupBoxExtractSave.Enabled = true;
				radioButtonExRaw.Enabled = false;
				radioButtonExAvi.Enabled = false;
				radioButtonExSingle.Enabled = false;
				radioButtonExSrt.Enabled = false;
				radioButtonExTtxt.Enabled = false;
			}
			else
			{
				groupBoxExtractSettings.Enabled = false;
				groupBoxExtractSave.Enabled = false;
			}
			if (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].canExtractAvi)
			{
				radioButtonExAvi.Enabled = true;
			}
			else
			{
				radioButtonExAvi.Enabled = false;
			}
			if (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].canExtractRaw)
			{
				radioButtonExRaw.Enabled = true;
			}
			else
			{
				radioButtonExRaw.Enabled = false;
			}
			if (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].canExtractSingle)
			{
				radioButtonExSingle.Enabled = true;
			}
			else
			{
				radioButtonExSingle.Enabled = false;
			}
			if (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].canExtractSrt)
			{
				radioButtonExSrt.Enabled = true;
			}
			else
			{
				radioButtonExSrt.Enabled = false;
			}
			if (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].canExtractTtxt)
			{
				radioButtonExTtxt.Enabled = true;
			}
			else
			{
				radioButtonExTtxt.Enabled = false;
			}
			// Checking a radio button here fires its CheckedChanged handler, which writes the same
			// mode back to the selected track, so loading the panel leaves the track's stored mode
			// as it was.
			switch (dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].extractMode)
			{
				case ExtractMode.Raw:
					radioButtonExRaw.Checked = true;
					break;
				case ExtractMode.Avi:
					radioButtonExAvi.Checked = true;
					break;
				case ExtractMode.Single:
					radioButtonExSingle.Checked = true;
					break;
				case ExtractMode.Srt:
					radioButtonExSrt.Checked = true;
					break;
				case ExtractMode.Ttxt:
					radioButtonExTtxt.Checked = true;
					break;
			}
			textBoxExtractSavePath.Text = dfsEx[e.Node.Parent.Index].Ts[e.Node.Index].savePath;
		}

		void TreeViewExtractAfterCheck(object sender, TreeViewEventArgs e)
		{
			// The radio handlers find their track through SelectedNode, so the checked node is
			// selected first; the panel is then refreshed for the new check state.
			treeViewExtract.SelectedNode = e.Node;
			TreeViewExtractAfterSelect(sender, e);
		}

		void TreeViewExtractNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Right-clicking selects the node, so context-menu actions such as remove act on the
			// clicked node rather than on the earlier selection.
			if (e.Button == MouseButtons.Right)
			{
				treeViewExtract.SelectedNode = e.Node;
			}
		}
		#endregion

		#region RadioButtonsExtract
		void RadioButtonExRawCheckedChanged(object sender, EventArgs e)
		{
			// Each handler acts only when its button becomes checked, so the unchecking of the
			// previous button in the group never overwrites the mode.
			if (radioButtonExRaw.Checked)
			{
				dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts[treeViewExtract.SelectedNode.Index].extractMode = ExtractMode.Raw;
			}
		}

		void RadioButtonExAviCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonExAvi.Checked)
			{
				dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts[treeViewExtract.SelectedNode.Index].extractMode = ExtractMode.Avi;
			}
		}

		void RadioButtonExSingleCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonExSingle.Checked)
			{
				dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts[treeViewExtract.SelectedNode.Index].extractMode = ExtractMode.Single;
			}
		}

		void RadioButtonExTtxtCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonExTtxt.Checked)
			{
				dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts[treeViewExtract.SelectedNode.Index].extractMode = ExtractMode.Ttxt;
			}
		}

		void RadioButtonExSrtCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonExSrt.Checked)
			{
				dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts[treeViewExtract.SelectedNode.Index].extractMode = ExtractMode.Srt;
			}
		}
		#endregion

		bool GetCheckedTreenodesExtract()
		{
			// dfEx is rebuilt from scratch on each call. For example, tracks 1 and 3 checked under
			// file 0 and track 0 under file 1 give three entries in that order, each with a Ts
			// list holding just that one track from dfsEx.
			dfEx = new List<DestFileSettings>();
			try
			{
				foreach (TreeNode tn0 in treeViewExtract.Nodes)
				{
					for (int i = 0; i < tn0.Nodes.Count; i++)
					{
						if (tn0.Nodes[i].Checked)
						{
							dfEx.Add(new DestFileSettings(null));
							dfEx[dfEx.Count - 1].Ts = new List<Track>();
							dfEx[dfEx.Count - 1].Ts.Add(dfsEx[tn0.Index].Ts[i]);
						}
					}
				}
				if (dfEx.Count < 1)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		void LinkLblExtractStartLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (GetCheckedTreenodesExtract())
			{
				// These links stay disabled until the run ends or the conflict menu's abort item
				// re-enables them, so no second run can start on the same worker.
				linkLblExtractStart.Enabled = false;
				linkLblCreateStartJob.Enabled = false;
				linkLblJQstartJobs.Enabled = false;
				linkLblSplitStart.Enabled = false;
				linkLblCatStart.Enabled = false;
				// The current queue length marks where this run's job lists begin in JobQueue.
				tempJQStartIndex = JobQueue.Count;
				List<JobList> jlTemp = new List<JobList>();
				foreach (DestFileSettings dfTemp in dfEx)
				{
					JobList jlt = new JobList(dfTemp.GenerateCmdlnsDemux());
					// While ExtractConflict is set, the first target already on disk stops the
					// loop before anything is queued, and the context menu names that file and
					// offers continue or abort.
					if (File.Exists(jlt.Target) && ExtractConflict)
					{
						ToolStripMenuItemsExtractStartLbl[1].Text = Path.GetFileName(jlt.Target);
						contextMenu.Show(linkLblExtractStart, linkLblExtractStart.Location.X - (linkLblExtractStart.Width / 2), linkLblExtractStart.Location.Y - linkLblExtractStart.Height);
						Log.WriteStatus("One or more target files already exists on disc!");
						return;
					}
					jlTemp.Add(jlt);
				}
				JobQueue.AddRange(jlTemp);
				// The new job lists plus one give the bar's maximum, with the bar starting at 1.
				// For example, 4 lists already queued and 3 added give tempJQStartIndex 4, a count
				// of 7 and a maximum of 7 + 1 - 4 = 4.
				toolStripProgressBar1.Maximum = JobQueue.Count + 1 - tempJQStartIndex;
				toolStripProgressBar1.Value = 1;
				UpdateJobQueueListview();
				if (!Log.Short)
				{
					ToolStripMenuItemLogTbToggleClicked(sender, e);
				}
				// The queue handlers are attached, and then the worker runs in Demux mode.
				bw.DoWork += new DoWorkEventHandler(bwQueueDoWork);
				bw.ProgressChanged += new ProgressChangedEventHandler(bwQueueProgressChanged);
				bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwQueueRunWorkerCompleted);
				bw.RunWorkerAsync(Mode.Demux);
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		void LinkLblExtractAddToQueueLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (GetCheckedTreenodesExtract())
			{
				foreach (DestFileSettings dfTemp in dfEx)
				{
					JobList jl = new JobList(dfTemp.GenerateCmdlnsDemux());
					// A target already on disk is marked OnDisc ahead of the queue check, and a
					// target already in the queue is marked InJobqueue. The job list is added in
					// every case, so duplicates are marked rather than dropped.
					if (File.Exists(jl.Target))
					{
						jl.Status = JobStatus.OnDisc;
					}
					else if (JobQueue.Exists(delegate(JobList j) { return j.Target == jl.Target; }))
					{
						jl.Status = JobStatus.InJobqueue;
					}
					JobQueue.Add(jl);
				}
				UpdateJobQueueListview();
				Log.WriteStatus("Added to JobQueue.");
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		void LinkLblExtractCopyCommandlineLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (GetCheckedTreenodesExtract())
			{
				// The text starts as null, and C# concatenation treats null as empty. Each line
				// holds the quoted tool path followed by its prepared argument string, ended by
				// "\n".
				string clipboard = null;
				List<Job> jl;
				foreach (DestFileSettings dfTemp in dfEx)
				{
					jl = dfTemp.GenerateCmdlnsDemux();
					foreach (Job job in jl)
					{
						job.PrepareArguments();
						clipboard += "\"" + job.Tool + "\"" + job.FinalArgument;
						clipboard += "\n";
					}
				}
				try
				{
					Clipboard.SetText(clipboard, TextDataFormat.UnicodeText);
				}
				catch (Exception ex)
				{
					Log.WriteStatus(ex.Message);
					return;
				}
				Log.WriteStatus("Commandlines written to Clipboard.");
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		void LinkLblDemuxMp4DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops get a drop effect; for other data the effect is left as it was, so
			// no drop happens.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
		}

		void LinkLblDemuxMp4DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				ExtractAll((string[])e.Data.GetData(DataFormats.FileDrop), false, false);
			}
		}

		void LinkLblDemuxMp4LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			openFileDialog1.Filter = openDialogFilterExtract;
			openFileDialog1.FilterIndex = 6;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				ExtractAll(openFileDialog1.FileNames, false, false);
			}
		}

		/// <summary>
		/// Each file is read by FileInfos in Mux mode when asMp4 is set and in Demux mode
		/// otherwise. Files that fail IsSupportedMp4box are dropped and reported, tagged
		/// ExtractAudio when onlyAudio is set and ExtractAll otherwise.
		/// </summary>
		void ExtractAll(string[] files, bool onlyAudio, bool asMp4)
		{
			if (files == null)
			{
				return;
			}
			Log.ClearStatus();
			fi = new List<FileInfos>();
			List<DestFileSettings> dfTemp = new List<DestFileSettings>();
			for (int i = 0; i < files.Length; i++)
			{
				if (asMp4)
				{
					fi.Add(new FileInfos(files[i], Mode.Mux));
				}
				else
				{
					fi.Add(new FileInfos(files[i], Mode.Demux));
				}
				if (!fi[fi.Count - 1].IsSupportedMp4box)
				{
					fi.RemoveAt(fi.Count - 1);
					if (onlyAudio)
					{
						Log.WriteLog(string.Format("[ExtractAudio][File rejected]: \"{0}\"", files[i]), false);
						Log.WriteStatus(string.Format("[ExtractAudio] Not supported: \"{0}\"", Path.GetFileName(files[i])));
					}
					else
					{
						Log.WriteLog(string.Format("[ExtractAll][File rejected]: \"{0}\"", files[i]), false);
						Log.WriteStatus(string.Format("[ExtractAll] Not supported: \"{0}\"", Path.GetFileName(files[i])));
					}
				}
				else
				{
					// Each accepted file adds one DestFileSettings per track, or per audio track
					// when onlyAudio is set. Only the audio path passes the file info to the
					// settings object; the other passes null.
					foreach (Track t in fi[fi.Count - 1].Tr)
					{
						if (onlyAudio)
						{
							if (t.streamType == StreamType.Audio)
							{
								dfTemp.Add(new DestFileSettings(fi[fi.Count - 1]));
								dfTemp[dfTemp.Count - 1].Ts = new List<Track>();
								dfTemp[dfTemp.Count - 1].Ts.Add(t);
							}
						}
						else
						{
							dfTemp.Add(new DestFileSettings(null));
							dfTemp[dfTemp.Count - 1].Ts = new List<Track>();
							dfTemp[dfTemp.Count - 1].Ts.Add(t);
						}
					}
					if (onlyAudio)
					{
						Log.WriteLog(string.Format("[ExtractAudio][File added]: \"{0}\"", files[i]), false);
					}
					else
					{
						Log.WriteLog(string.Format("[ExtractAll][File added]: \"{0}\"", files[i]), false);
					}
				}
			}
			// Nothing is queued when no track was collected, which covers both all files being
			// rejected and accepted files having no audio track.
			if (dfTemp.Count == 0)
			{
				if (onlyAudio)
				{
					Log.WriteStatus("[ExtractAudio]: No supported file added.");
				}
				else
				{
					Log.WriteStatus("[ExtractAll]: No supported file added.");
				}
				return;
			}
			JobList jlt;
      foreach (DestFileSettings dfTrack in dfTemp)
      {
        if (asMp4)
        {
          // Given track id 2 of "movie.mp4" in folder D, the target is D\movie_track2.m4a. MP4Box
          // is tried first, then L-Smash, and a track neither supports is reported and skipped.
          dfTrack.SavePath = Path.Combine(dfTrack.Ts[0].fileDirectory, string.Format("{0}_track{1}.m4a", dfTrack.Ts[0].fileNameWithoutExtension, dfTrack.Ts[0].id));
          if (dfTrack.Ts[0].isSupportedMp4box)
          {
            jlt = new JobList(dfTrack.GenerateCmdlinesMuxMp4box());
          }
          else if (dfTrack.Ts[0].isSupportedLsmash)
          {
            jlt = new JobList(dfTrack.GenerateCmdlnsMuxLsmash(true));
          }
          else
          {
            Log.WriteStatus(string.Format("[ExtractAudio]: Track {0} ({1}) not supported.", dfTrack.Ts[0].id, dfTrack.Ts[0].format));
            Log.WriteLog(string.Format("[ExtractAudio]: Track {0} ({1}) in file \"{2}\" not supported by MP4Box nor L-Smash.", dfTrack.Ts[0].id, dfTrack.Ts[0].format, dfTrack.FileName), false);
            continue;
          }
        }
        else
        {
          jlt = new JobList(dfTrack.GenerateCmdlnsDemux());
        }

        // Targets are marked the same way as in the add-to-queue handler. The jobs are only queued
        // here, and the job queue tab is shown without starting them.
        if (File.Exists(jlt.Target))
        {
          jlt.Status = JobStatus.OnDisc;
        }
        else
        {
          if (JobQueue.Exists(delegate(JobList j) { return j.Target == jlt.Target; }))
          {
            jlt.Status = JobStatus.InJobqueue;
          }
        }
        JobQueue.Add(jlt);
      }
			UpdateJobQueueListview();
			tabControl1.SelectTab(tabPageJobQueue);
			// fi only holds the parsed file list during this call.
			fi = null;
		}

		/// <summary>
		/// Nothing was added to JobQueue before the conflict return, so aborting only re-enables
		/// the five links that the start handler disabled.
		/// </summary>
		void ToolStripMenuItemExtractStartLblAbortClick(object sender, EventArgs e)
		{
			linkLblCreateStartJob.Enabled = true;
			linkLblJQstartJobs.Enabled = true;
			linkLblExtractStart.Enabled = true;
			linkLblSplitStart.Enabled = true;
			linkLblCatStart.Enabled = true;
			Log.WriteStatus("Extract operation canceled (target file conflict).");
		}

		void ToolStripMenuItemExtractStartLblContinueClick(object sender, EventArgs e)
		{
			// With ExtractConflict cleared, the rerun of the start handler no longer stops at
			// files already on disk.
			ExtractConflict = false;
			LinkLblExtractStartLinkClicked(null, null);
		}

		void TabPagesDragEnter(object sender, DragEventArgs e)
		{
			// Tab pages refuse drops, so files are taken only by the controls whose handlers
			// accept them.
			e.Effect = DragDropEffects.None;
		}

		void ToolStripMenuItemExtractTvRemoveClick(object sender, EventArgs e)
		{
			// The selected node's index among its siblings is used, which matches dfsEx for file
			// nodes, and removing both together keeps the tree and dfsEx aligned. When the last
			// file is gone the clear handler runs; the as-cast passes null unless e is a link
			// event.
			dfsEx.RemoveAt(treeViewExtract.SelectedNode.Index);
			treeViewExtract.SelectedNode.Remove();
			if (dfsEx.Count < 1)
			{
				LinkLblExtractClearLinkClicked(sender, e as LinkLabelLinkClickedEventArgs);
			}
		}

    void LinkLblDemuxAudioRawDragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.All;
      }
    }

    void LinkLblDemuxAudioRawDragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        // Dropped files are processed with onlyAudio set and asMp4 clear, so each audio track is
        // demuxed on its own.
        ExtractAll((string[])e.Data.GetData(DataFormats.FileDrop), true, false);
      }
    }

    void LinkLblDemuxAudioRawLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      openFileDialog1.Filter = openDialogFilterExtract;
      openFileDialog1.FilterIndex = 6;
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        ExtractAll(openFileDialog1.FileNames, true, false);
      }
    }

    void LinkLblDemuxAudioMp4LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      openFileDialog1.Filter = openDialogFilterExtract;
      openFileDialog1.FilterIndex = 6;
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        // Both flags are set, so each audio track is muxed into its own .m4a file.
        ExtractAll(openFileDialog1.FileNames, true, true);
      }
    }

    void LinkLblDemuxAudioMp4DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        ExtractAll((string[])e.Data.GetData(DataFormats.FileDrop), true, true);
      }
    }

    void LinkLblDemuxAudioMp4DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.All;
      }
    }

    void LinkLblExtractExpandLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      treeViewExtract.ExpandAll();
    }

    void LinkLblExtractCollapseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      treeViewExtract.CollapseAll();
    }

		void AddFilesSplit(string[] files)
		{
			// Files are appended to dfsSplit, which is created on first use, rather than replacing
			// it. The list view is then fully rebuilt in dfsSplit order, because the handlers
			// below use the row index as the dfsSplit index.
			fi = new List<FileInfos>();
			if (dfsSplit == null)
			{
				dfsSplit = new List<DestFileSettings>();
			}
			for (int i = 0; i < files.Length; i++)
			{
				fi.Add(new FileInfos(files[i], Mode.Split));
				if (!fi[fi.Count - 1].IsSupportedMp4box)
				{
					fi.RemoveAt(fi.Count - 1);
					Log.WriteLog(string.Format("[Split][File rejected]: \"{0}\"", files[i]), false);
					// Only the extension of a rejected file is shown on the status line; the full
					// path goes to the log.
					Log.WriteStatus(string.Format("[Split] Not supported:  *{0}", Path.GetExtension(files[i])));
				}
				else
				{
          dfsSplit.Add(new DestFileSettings(fi[fi.Count - 1]));
          Log.WriteLog(string.Format("[Split][File added]: \"{0}\"", files[i]), false);
				}
			}
			listViewSplit.BeginUpdate();
			listViewSplit.Items.Clear();
			for (int i = 0; i < dfsSplit.Count; i++)
			{
				listViewSplit.Items.Add(new ListViewItem(new string[] { dfsSplit[i].File, dfsSplit[i].Duration, dfsSplit[i].Size }));
			}
			listViewSplit.EndUpdate();
			fi = null;
		}

		void LinkLblSplitAddLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			openFileDialog1.Filter = openDialogFilterSplit;
			openFileDialog1.FilterIndex = 3;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				AddFilesSplit(openFileDialog1.FileNames);
			}
		}

		void ListViewSplitDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
		}

		void ListViewSplitDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				AddFilesSplit((string[])e.Data.GetData(DataFormats.FileDrop));
			}
		}

		void LinkLblSplitStartLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!CheckSplitOptions())
			{
				Log.WriteStatus("Please check the split settings for incorrect values.");
				return;
			}
			// Only the first selected row is used. When GenerateCmdlnsSplit returns null, the
			// handler returns quietly before any link is disabled.
			if (listViewSplit.SelectedIndices.Count > 0)
			{
				List<Job> jl = dfsSplit[listViewSplit.SelectedIndices[0]].GenerateCmdlnsSplit();
				if (jl == null) return;
				linkLblCreateStartJob.Enabled = false;
				linkLblExtractStart.Enabled = false;
				linkLblSplitStart.Enabled = false;
				linkLblJQstartJobs.Enabled = false;
				linkLblJQcancelAfterCurr.Enabled = false;
				linkLblCatStart.Enabled = false;
				tempJQStartIndex = JobQueue.Count;
				JobQueue.Add(new JobList(jl));
				// This one job list's job count plus one gives the bar's maximum, so 3 split jobs
				// give a maximum of 4 starting from 1.
				toolStripProgressBar1.Maximum = JobQueue[tempJQStartIndex].CountJobs + 1;
				toolStripProgressBar1.Value = 1;
				JobQueue[tempJQStartIndex].Status = JobStatus.InProgress;
				UpdateJobQueueListview();
				if (!Log.Short)
				{
					ToolStripMenuItemLogTbToggleClicked(sender, e);
				}
				// Split uses the single-job worker handlers, not the queue handlers, and marks its
				// list InProgress before the run.
				bw.DoWork += new DoWorkEventHandler(bwSingleDoWork);
				bw.ProgressChanged += new ProgressChangedEventHandler(bwSingleProgressChanged);
				bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwSingleRunWorkerCompleted);
				bw.RunWorkerAsync(Mode.Split);
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		void LinkLblSplitClearLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			textBoxSplitSave.Text = string.Empty;
			textBoxSplitTime.Text = string.Empty;
			listViewSplit.Items.Clear();
			dfsSplit = null;
			numericUpDownSplitSize.Value = 0;
			comboBoxSplitChapter.Items.Clear();
			// Index 0 falls to the default branch of the time handler, which never reads dfsSplit,
			// so this reset is possible with an empty list.
			comboBoxSplitTime.SelectedIndex = 0;
			groupBoxSplitSave.Enabled = false;
			groupBoxSplitSettings.Enabled = false;
			Log.ClearStatus();
			toolStripProgressBar1.Value = 0;
		}

		void LinkLblSplitCopyCommandlineLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!CheckSplitOptions())
			{
				Log.WriteStatus("Please check the split settings for incorrect values.");
				return;
			}
			if (listViewSplit.SelectedIndices.Count > 0)
			{
				List<Job> jl = dfsSplit[listViewSplit.SelectedIndices[0]].GenerateCmdlnsSplit();
				if (jl == null) return;
				string clipboard = string.Empty;
				foreach (Job job in jl)
				{
					job.PrepareArguments();
					clipboard += "\"" + job.Tool + "\"" + job.FinalArgument;
					// Unlike the extract copy, lines here end with Environment.NewLine, and a
					// failure writes its message and stack trace to the log.
					clipboard += Environment.NewLine;
				}
				try
				{
					Clipboard.SetText(clipboard, TextDataFormat.UnicodeText);
				}
				catch (Exception ex)
				{
					Log.WriteLog(ex.Message + Environment.NewLine + ex.StackTrace, false);
					Log.WriteStatus("Exception occured, see log for Details.");
					return;
				}
				Log.WriteStatus("Commandlines written to Clipboard.");
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		void LinkLblSplitAddToQueueLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!CheckSplitOptions())
			{
				Log.WriteStatus("Please check the split settings for incorrect values.");
				return;
			}
			if (listViewSplit.SelectedIndices.Count > 0)
			{
				List<Job> jl = dfsSplit[listViewSplit.SelectedIndices[0]].GenerateCmdlnsSplit();
				if (jl == null) return;
				JobList jls = new JobList(jl);
				// Only the queue is checked for the same target; unlike extract, no check for an
				// existing file on disk is made.
				if (JobQueue.Exists(delegate(JobList j) { return j.Target == jls.Target; }))
				{
					jls.Status = JobStatus.InJobqueue;
				}
				JobQueue.Add(jls);
				UpdateJobQueueListview();
				Log.WriteStatus("Added to JobQueue.");
				return;
			}
			Log.WriteStatus("Nothing to do.");
		}

		/// <summary>
		/// Each of these handlers writes to the first selected file. The clear link resets the size
		/// and the time after the list is emptied, so those two return when nothing is selected.
		/// </summary>
		void NumericUpDownSplitSizeValueChanged(object sender, EventArgs e)
		{
			if (listViewSplit.SelectedIndices.Count < 1)
			{
				return;
			}
			// Convert.ToInt32 rounds a fractional decimal value to the nearest integer.
			dfsSplit[listViewSplit.SelectedIndices[0]].SplitSize = Convert.ToInt32(numericUpDownSplitSize.Value);
		}

		void ComboBoxSplitChapterSelectedIndexChanged(object sender, EventArgs e)
		{
			// The chosen chapter index is stored on the first selected file.
			dfsSplit[listViewSplit.SelectedIndices[0]].SelectedChapterIndex = comboBoxSplitChapter.SelectedIndex;
		}

		void ComboBoxSplitTimeSelectedIndexChanged(object sender, EventArgs e)
		{
			switch (comboBoxSplitTime.SelectedIndex)
			{
				// In time-index mode the save group is disabled, and an italic note in the save
				// box states that mp4box writes to the source directory.
				case 1:
					dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.TimeIndex;
					textBoxSplitTime.Enabled = true;
					groupBoxSplitSave.Enabled = false;
					textBoxSplitSave.Text = "  In this mode mp4box always writes to source directory.";
					textBoxSplitSave.Font = new Font(textBoxSplitSave.Font, FontStyle.Italic);
					toolTip1.SetToolTip(comboBoxSplitTime, "File is splitted in parts of the same length.\nEnter time index in seconds (without measurement unit), or in HH:MM:SS.nnn format.\n\ne.g. \"320\" or \"00:05:20\" or \"00:13:46.752");
					break;
				// The time-span and timestamp modes restore the normal font and show the file's
				// own save path, since they use the save box.
				case 2:
					dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.TimeSpan;
					textBoxSplitTime.Enabled = true;
					textBoxSplitSave.ResetFont();
					groupBoxSplitSave.Enabled = true;
					textBoxSplitSave.Text = dfsSplit[listViewSplit.SelectedIndices[0]].SavePath;
					toolTip1.SetToolTip(comboBoxSplitTime, "Enter time spans to extract, separated by comma,\nin seconds (without measurement unit), or in HH:MM:SS.nnn format.\nSpaces are allowed for better overview.\n\ne.g. \"180 - 300 , 00:10:30 - 00:15:45 , 1800.75 - 01:03:50.35\"");
					break;
				case 3:
					dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.TimeStamps;
					textBoxSplitTime.Enabled = true;
					textBoxSplitSave.ResetFont();
					groupBoxSplitSave.Enabled = true;
					textBoxSplitSave.Text = dfsSplit[listViewSplit.SelectedIndices[0]].SavePath;
					toolTip1.SetToolTip(comboBoxSplitTime, "File is splitted on specified timestamps.\nEnter time indices in seconds (without measurement unit), or in HH:MM:SS.nnn format,\nseparated by comma.\n\ne.g. \"380 , 800 , 00:25:00\"");
					break;
				// Index 0, or no selection, disables the time and save inputs but leaves the
				// stored SplMode unchanged.
				default:
					textBoxSplitTime.Enabled = false;
					groupBoxSplitSave.Enabled = false;
					textBoxSplitSave.Text = string.Empty;
					toolTip1.SetToolTip(comboBoxSplitTime, "Choose option...");
					break;
			}
		}

		void TextBoxSplitTimeTextChanged(object sender, EventArgs e)
		{
			if (listViewSplit.SelectedIndices.Count < 1)
			{
				return;
			}
			// The raw text is stored unparsed on each edit.
			dfsSplit[listViewSplit.SelectedIndices[0]].SplitTimes = textBoxSplitTime.Text;
		}
		#endregion
	}
}
