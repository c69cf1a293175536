/*
 * Event handlers and helpers for the MainForm's create, job queue, log and extract tabs. The
 * create handlers turn the settings object df into a JobList, using L-SMASH or MP4Box command
 * lines depending on the tri-state checkbox. They then either append it to the shared JobQueue or
 * run it at once on the BackgroundWorker bw, with tempJQStartIndex marking where the run starts.
 * Every change to JobQueue is followed by UpdateJobQueueListview, which rebuilds the list so row i
 * always shows JobQueue[i]. The extract side collects files into dfsEx and rebuilds
 * treeViewExtract from it, and the GetVersion methods probe each external tool and set
 * toolsMissing when one is absent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;


namespace MP4.tool {
	public partial class MainForm : Form {
		// LinkLabels
		void LinkLblCreateSaveLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			saveFileDialog1.Filter = saveDialogFilterCreate;
			saveFileDialog1.FilterIndex = 1;
			// The previous path seeds the dialog only when its directory still exists; otherwise
			// the dialog keeps whatever folder it last used.
			if (!String.IsNullOrWhiteSpace(textBoxSaveFileCreate.Text) && Directory.Exists(Path.GetDirectoryName(textBoxSaveFileCreate.Text))) {
				saveFileDialog1.InitialDirectory = Path.GetDirectoryName(textBoxSaveFileCreate.Text);
				saveFileDialog1.FileName = Path.GetFileName(SaveFileCreate);
			}
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				SaveFileCreate = saveFileDialog1.FileName;
				textBoxSaveFileCreate.Text = SaveFileCreate;
				// The chosen path goes to three places: the field, the textbox and df, so the
				// command lines generated later target it.
				df.SavePath = SaveFileCreate;
			}
		}

		void LinkLblCreateTagsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// One TagForm is created lazily and reused, so its contents persist between openings.
			if (tagForm == null) {
				tagForm = new TagForm();
			}
			try {
				// A file node (level 0) maps straight to dfs by its index, and a track node uses
				// its parent's index. If nothing is selected, SelectedNode is null, and the catch
				// leaves the form with no file settings.
				tagForm.Dfs = (treeViewCreate.SelectedNode.Level == 0) ? dfs[treeViewCreate.SelectedNode.Index] : dfs[treeViewCreate.SelectedNode.Parent.Index];
			}
			catch {
				tagForm.Dfs = null;
			}
			tagForm.TagsForLsmash = checkBoxCreateLsmash.Checked;
			if (tagForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				df.TagsCmndlnMp4box = tagForm.TagsCmndlnMp4box;
				df.TagsCmndlnLsmash = tagForm.TagsCmndlnLsmash;
			}
			else {
				df.TagsCmndlnMp4box = String.Empty;
				df.TagsCmndlnLsmash = String.Empty;
			}
		}
		
		void LinkLblCreateStartJobLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (GetCheckedTreeNodesCreate()) {
				// The start links are disabled while bw runs, so a second run cannot be started on
				// the same worker.
				linkLblCreateStartJob.Enabled = false;
				linkLblExtractStart.Enabled = false;
				linkLblJQstartJobs.Enabled = false;
				linkLblJQcancelAfterCurr.Enabled = false;
				linkLblSplitStart.Enabled = false;
				linkLblCatStart.Enabled = false;
				// This is captured before the Add, so it is the index of the entry appended next.
				// For example, with 3 jobs queued, the new JobList lands at index 3.
				tempJQStartIndex = JobQueue.Count;
				// Checked and Indeterminate both use L-SMASH, differing only in the flag passed.
				// Unchecked falls back to MP4Box; the same three-way choice is repeated in the
				// queue and clipboard handlers.
				if (checkBoxCreateLsmash.CheckState == CheckState.Checked) {
					JobQueue.Add(new JobList(df.GenerateCmdlnsMuxLsmash(true)));
				}
				else if (checkBoxCreateLsmash.CheckState == CheckState.Indeterminate) {
					JobQueue.Add(new JobList(df.GenerateCmdlnsMuxLsmash(false)));
				}
				else {
					JobQueue.Add(new JobList(df.GenerateCmdlinesMuxMp4box()));
				}
				// The maximum is one more than the job count and the value starts at 1. A list of
				// 4 commands therefore gives a bar of 5 steps, already one step in.
				toolStripProgressBar1.Maximum = JobQueue[tempJQStartIndex].CountJobs + 1;
				toolStripProgressBar1.Value = 1;
				JobQueue[tempJQStartIndex].Status = JobStatus.InProgress;
				UpdateJobQueueListview();
				if (!Log.Short) {
					ToolStripMenuItemLogTbToggleClicked(sender, e);
				}
				// The single-run handlers are attached to the shared worker here, just before it
				// starts; the queue run attaches its own set the same way.
				bw.DoWork += new DoWorkEventHandler(bwSingleDoWork);
				bw.ProgressChanged += new ProgressChangedEventHandler(bwSingleProgressChanged);
				bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwSingleRunWorkerCompleted);
				bw.RunWorkerAsync(Mode.Mux);
			}
			else {
				Log.WriteStatus("Nothing to do.");
			}
		}

		void LinkLblCreateAddToQueueLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (GetCheckedTreeNodesCreate()) {
				JobList tmpQJ;
				if (checkBoxCreateLsmash.CheckState == CheckState.Checked) {
					tmpQJ = new JobList(df.GenerateCmdlnsMuxLsmash(true));
				}
				else if (checkBoxCreateLsmash.CheckState == CheckState.Indeterminate) {
					tmpQJ = new JobList(df.GenerateCmdlnsMuxLsmash(false));
				}
				else {
					tmpQJ = new JobList(df.GenerateCmdlinesMuxMp4box());
				}
				// A file already on disk takes precedence over a duplicate target in the queue
				// when marking the new entry's status.
				if (File.Exists(tmpQJ.Target)) {
					tmpQJ.Status = JobStatus.OnDisc;
				}
				else if (JobQueue.Exists(j => (j.Target == tmpQJ.Target))) {
					tmpQJ.Status = JobStatus.InJobqueue;
				}
				JobQueue.Add(tmpQJ);
				UpdateJobQueueListview();
				Log.WriteStatus("Added to JobQueue.");
				// The target just added is now a queue entry, so the save box and the start link
				// are marked the same way the text-changed handler marks a duplicate.
				textBoxSaveFileCreate.BackColor = Color.Pink;
				textBoxSaveFileCreate.ResetForeColor();
				errorProvider1.SetIconAlignment(linkLblCreateStartJob, ErrorIconAlignment.MiddleLeft);
				errorProvider1.SetIconPadding(linkLblCreateStartJob, 8);
				errorProvider1.SetError(linkLblCreateStartJob, "Already exists as entry in JobQueue!");
			}
			else {
				Log.WriteStatus("Nothing to do.");
			}
		}
		
		void LinkLblCreateUpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Model and view move together: the DestFileSettings or Track is removed and
			// reinserted in dfs or Ts exactly as its TreeNode is in the tree. Tree index i must
			// stay equal to list index i, which the tag, HE-AAC and move handlers rely on.
			TreeNode tn = treeViewCreate.SelectedNode;
			int indexSelected = tn.Index;
			treeViewCreate.BeginUpdate();
			if (tn.Level == 0) {
				DestFileSettings dfs2moveUp = dfs[indexSelected];
				dfs.Remove(dfs2moveUp);
				treeViewCreate.Nodes.Remove(tn);
				dfs.Insert(indexSelected - 1, dfs2moveUp);
				treeViewCreate.Nodes.Insert(indexSelected - 1, tn);
				// A moved file node is reinserted, so its checkbox is hidden again for the node at
				// its new position.
				HideCheckBox(treeViewCreate, tn);
			}
			else if (tn.Level == 1) {
				int indexParent = tn.Parent.Index;
				Track t2moveUp = dfs[indexParent].Ts[indexSelected];
				dfs[indexParent].Ts.Remove(t2moveUp);
				treeViewCreate.Nodes[indexParent].Nodes.Remove(tn);
				dfs[indexParent].Ts.Insert(indexSelected - 1, t2moveUp);
				treeViewCreate.Nodes[indexParent].Nodes.Insert(indexSelected - 1, tn);
			}
			// Reselecting and focusing keeps the moved node highlighted, so repeated clicks keep
			// moving the same item.
			treeViewCreate.SelectedNode = tn;
			treeViewCreate.Focus();
			treeViewCreate.EndUpdate();
		}

		void LinkLblCreateDownLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Mirror of the up handler with index + 1; the same rule of moving dfs/Ts and tree
			// nodes in step applies.
			TreeNode tn = treeViewCreate.SelectedNode;
			int indexSelected = tn.Index;
			treeViewCreate.BeginUpdate();
			if (tn.Level == 0) {
				DestFileSettings dfs2moveDown = dfs[indexSelected];
				dfs.Remove(dfs2moveDown);
				treeViewCreate.Nodes.Remove(tn);
				dfs.Insert(indexSelected + 1, dfs2moveDown);
				treeViewCreate.Nodes.Insert(indexSelected + 1, tn);
				HideCheckBox(treeViewCreate, tn);
			}
			else if (tn.Level == 1) {
				int indexParent = tn.Parent.Index;
				Track t2moveDown = dfs[indexParent].Ts[indexSelected];
				dfs[indexParent].Ts.Remove(t2moveDown);
				treeViewCreate.Nodes[indexParent].Nodes.Remove(tn);
				dfs[indexParent].Ts.Insert(indexSelected + 1, t2moveDown);
				treeViewCreate.Nodes[indexParent].Nodes.Insert(indexSelected + 1, tn);
			}
			treeViewCreate.SelectedNode = tn;
			treeViewCreate.Focus();
			treeViewCreate.EndUpdate();
		}

		/// <summary>
		/// Each edit updates the target in df, then checks the disk first and the queue second. The
		/// queue check runs only when no file exists on disk.
		/// </summary>
		void TextBoxSaveFileCreateTextChanged(object sender, EventArgs e) {
			SaveFileCreate = textBoxSaveFileCreate.Text;
			df.SavePath = SaveFileCreate;
			if (CheckSaveFileCreateExist()) {
				Log.WriteStatus("Target file already exists, will be overwritten when you continue!");
			}
			else {
				// Only the status text this handler set itself is cleared, so unrelated status
				// messages survive.
				if (toolStripStatusLabel1.Text == "Target file already exists, will be overwritten when you continue!") {
					Log.ClearStatus();
				}
				// The scan resets the marks on each non-matching entry and stops at the first
				// match, so a match anywhere wins. For example, with targets [A, B] and a save
				// path of B, A resets the marks and then B sets pink and breaks. With an empty
				// queue, the marks are left as they were.
				foreach (JobList j in JobQueue) {
					if (SaveFileCreate == j.Target) {
						textBoxSaveFileCreate.BackColor = Color.Pink;
						errorProvider1.SetIconAlignment(linkLblCreateStartJob, ErrorIconAlignment.MiddleLeft);
						errorProvider1.SetIconPadding(linkLblCreateStartJob, 8);
						errorProvider1.SetError(linkLblCreateStartJob, "Already exists as entry in JobQueue!");
						Log.WriteStatus("Target file already exists as entry in JobQueue!");
						break;
					}
					else {
						textBoxSaveFileCreate.ResetBackColor();
						errorProvider1.SetError(linkLblCreateStartJob, String.Empty);
						if (toolStripStatusLabel1.Text == "Target file already exists as entry in JobQueue!") {
							Log.ClearStatus();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true when the textbox path exists as a file, and shows red text, a tooltip and
		/// an error icon on the start link. Otherwise it clears all three.
		/// </summary>
		bool CheckSaveFileCreateExist() {
			if (File.Exists(textBoxSaveFileCreate.Text)) {
				textBoxSaveFileCreate.ForeColor = Color.Red;
				toolTip1.SetToolTip(textBoxSaveFileCreate, "File already exist on disc!");
				errorProvider1.SetIconAlignment(linkLblCreateStartJob, ErrorIconAlignment.MiddleLeft);
				errorProvider1.SetIconPadding(linkLblCreateStartJob, 8);
				errorProvider1.SetError(linkLblCreateStartJob, "File already exist on disc!");
				return true;
			}
			else {
				textBoxSaveFileCreate.ResetForeColor();
				toolTip1.SetToolTip(textBoxSaveFileCreate, String.Empty);
				errorProvider1.SetError(linkLblCreateStartJob, String.Empty);
				return false;
			}
		}

		void LinkLblCreateCopyCmdlnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (GetCheckedTreeNodesCreate()) {
				List<Job> tempJobs;
				if (checkBoxCreateLsmash.CheckState == CheckState.Checked) {
					tempJobs = df.GenerateCmdlnsMuxLsmash(true);
				}
				else if (checkBoxCreateLsmash.CheckState == CheckState.Indeterminate) {
					tempJobs = df.GenerateCmdlnsMuxLsmash(false);
				}
				else {
					tempJobs = df.GenerateCmdlinesMuxMp4box();
				}
				String tempStr = String.Empty;
				// PrepareArguments is called before reading FinalArgument. Each job yields one
				// line: the quoted tool path followed directly by its argument text, with no
				// separator added here.
				foreach (Job j in tempJobs) {
					j.PrepareArguments();
					tempStr += String.Format("\"{0}\"{1}", j.Tool, j.FinalArgument);
					tempStr += "\n";
				}
				try {
					// Clipboard access can throw, for example when another process holds the
					// clipboard. The message is shown instead and the success status is skipped.
					Clipboard.SetText(tempStr, TextDataFormat.UnicodeText);
				}
				catch (Exception ex) {
					Log.WriteStatus(ex.Message);
					return;
				}
				Log.WriteStatus("Commandlines written to Clipboard.");
			}
			else {
				Log.WriteStatus("Nothing to do.");
			}
		}

		void LinkLblMuxMp4DragEnter(object sender, DragEventArgs e) {
			// Check for FileDrop
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// The effect is set only for file drops; other data leaves the effect unchanged,
				// so the drop handler is not reached with it.
				e.Effect = DragDropEffects.All;
			}
		}

		void LinkLblMuxMp4DragDrop(object sender, DragEventArgs e) {
			// Check for FileDrop
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				MuxAll((String[]) e.Data.GetData(DataFormats.FileDrop));
			}
		}

		void LinkLblMuxMp4LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			openFileDialog1.Filter = openDialogFilterCreate;
			// The same open dialog is shared with the extract tab, so the filter and index are set
			// on every use.
			openFileDialog1.FilterIndex = 20;
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				MuxAll(openFileDialog1.FileNames);
			}
		}

		/// <summary>
		/// Batch-muxes files straight into the queue without touching the create tree. Unsupported
		/// files are logged and dropped, each remaining one gets a unique .mp4 target and an MP4Box
		/// JobList, and the view switches to the queue tab.
		/// </summary>
		void MuxAll(String[] files) {
			if (files == null) {
				return;
			}
			Log.WriteStatus(String.Empty);
			int fileNo = 0;
			String savePath = String.Empty;
			// fi is a shared field used only as scratch during this call and nulled at the end.
			fi = new List <FileInfos>();
			List<DestFileSettings> muxDfs = new List<DestFileSettings>();
			for (int i = 0; i < files.Length; i++) {
				fi.Add(new FileInfos(files[i], Mode.Mux));
				if (!fi[fi.Count - 1].IsSupportedMp4box) {
					fi.RemoveAt(fi.Count - 1);
					Log.WriteLog(String.Format("[MuxAll][File rejected]: \"{0}\"", files[i]), false);
					Log.WriteStatus(String.Format("[MuxAll] Not supported: \"{0}\"", Path.GetFileName(files[i])));
				}
				else {
					muxDfs.Add(new DestFileSettings(fi[fi.Count - 1]));
					Log.WriteLog(String.Format("[MuxAll][File added]: \"{0}\"", files[i]),false);
				}
			}
			if (muxDfs.Count != 0) {
				for (int i = 0; i < muxDfs.Count; i++) {
					savePath = Path.ChangeExtension(muxDfs[i].File, ".mp4");
					// A name counts as taken if it exists on disk, is already assigned to another
					// file in this batch, or is a queue target. fileNo is shared across the whole
					// batch. For D:\v\a.mkv with a.mp4 present, it tries a_0.mp4, then a_1.mp4,
					// and a next file that collides continues from the current number, not from 0.
					while (File.Exists(savePath) || muxDfs.Exists(d => d.SavePath == savePath) || JobQueue.Exists(j => j.Target == savePath)) {
						savePath = Path.Combine(Path.GetDirectoryName(muxDfs[i].File), String.Concat(Path.GetFileNameWithoutExtension(muxDfs[i].File), "_", (fileNo++).ToString(), ".mp4"));
					}
					muxDfs[i].SavePath = savePath;
				}
			}
			else {
				Log.WriteStatus("[MuxAll]: No supported file added.");
				return;
			}
			for (int i = 0; i < muxDfs.Count; i++) {
				JobQueue.Add(new JobList(muxDfs[i].GenerateCmdlinesMuxMp4box()));
			}
			UpdateJobQueueListview();
			tabControl1.SelectTab(tabPageJobQueue);
			fi = null;
		}

		void UpdateJobQueueListview() {
			listViewJobQueue.BeginUpdate();
			listViewJobQueue.Items.Clear();
			for (int i = 0; i < JobQueue.Count; i++) {
				// Columns are target, job count, active job count and the status description. The
				// switch below colours by status: red for error or cancel, lime for done, pink for
				// a file on disk or a duplicate in the queue, and yellow for anything else.
				listViewJobQueue.Items.Add(new ListViewItem(new String[] { JobQueue[i].Target, JobQueue[i].CountJobs.ToString(), JobQueue[i].CountJobActive.ToString(), EnumDescription.GetDescription(JobQueue[i].Status) }));
				switch (JobQueue[i].Status) {
					case JobStatus.Error:
					case JobStatus.Canceled:
						listViewJobQueue.Items[i].BackColor = Color.Red;
						listViewJobQueue.Items[i].ForeColor = Color.White;
						break;
					case JobStatus.Done:
						listViewJobQueue.Items[i].BackColor = Color.Lime;
						break;
					case JobStatus.OnDisc:
					case JobStatus.InJobqueue:
						listViewJobQueue.Items[i].BackColor = Color.Pink;
						break;
					default:
						listViewJobQueue.Items[i].BackColor = Color.Yellow;
						break;
				}
			}
			listViewJobQueue.EndUpdate();
		}

		void LinkLblJQclearLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Clearing is ignored while the worker runs, since the running jobs index into
			// JobQueue.
			if (!bw.IsBusy) {
				listViewJobQueue.Items.Clear();
				JobQueue.Clear();
				toolStripProgressBar1.Value = 0;
			}
		}

		void LinkLblJQstartJobsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// The list's item count is used as the test for an empty queue; it matches JobQueue
			// because the list is always rebuilt from it.
			if (listViewJobQueue.Items.Count > 0) {
				linkLblCreateStartJob.Enabled = false;
				linkLblJQstartJobs.Enabled = false;
				linkLblExtractStart.Enabled = false;
				linkLblSplitStart.Enabled = false;
				linkLblCatStart.Enabled = false;
				// A queue run always starts at index 0, and the bar counts whole JobLists here
				// (count + 1), not single commands.
				tempJQStartIndex = 0;
				toolStripProgressBar1.Maximum = JobQueue.Count + 1;
				toolStripProgressBar1.Value = 1;
				UpdateJobQueueListview();
				if (!Log.Short) {
					ToolStripMenuItemLogTbToggleClicked(sender, e);
				}
				bw.DoWork += new DoWorkEventHandler(bwQueueDoWork);
				bw.ProgressChanged += new ProgressChangedEventHandler(bwQueueProgressChanged);
				bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwQueueRunWorkerCompleted);
				bw.RunWorkerAsync(Mode.JobQueue);
			}
			else {
				Log.WriteStatus("Nothing to do.");
			}
		}

		void LinkLblJQcancelNowLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {	// Cancel instantly
			if (bw.IsBusy) {
				bw.CancelAsync();
				// CancelAsync alone only raises a flag the worker must poll; CancelJob on tmpJob
				// also stops the job in progress.
				tmpJob.CancelJob();
			}
		}

		void LinkLblJQcancelAfterCurrLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {	// Cancel after Currentjob
			// Only offered when more than one JobList is queued. The two negative progress values
			// carry a message and a status to the ProgressChanged handler attached when the run
			// started.
			if (bw.IsBusy && JobQueue.Count > 1) {
				bw.CancelAsync();
				bw.ReportProgress(-1, "[Cancelation pending]: Abort processing after current Job.");
				bw.ReportProgress(-3, JobStatus.CancelationPending);
			}
		}

		// listViewJobQueue contextMenus
		void ToolStripMenuItemJqLvRemoveClick(object sender, EventArgs e) {
			// Index 0 of the selection is reread on each pass, because removing a list item shifts
			// the remaining selected indices. JobQueue is removed at the same index first, so both
			// stay aligned.
			while (listViewJobQueue.SelectedIndices.Count > 0) {
				JobQueue.RemoveAt(listViewJobQueue.SelectedIndices[0]);
				listViewJobQueue.Items.RemoveAt(listViewJobQueue.SelectedIndices[0]);
			}
		}

		void ToolStripMenuItemJqLvResetClick(object sender, EventArgs e) {
			// Resetting only changes the status to Waiting; the rebuild afterwards recolours the
			// rows yellow.
			for (int i = 0; i < listViewJobQueue.SelectedIndices.Count; i++) {
				JobQueue[listViewJobQueue.SelectedIndices[i]].Status = JobStatus.Waiting;
			}
			UpdateJobQueueListview();
		}

		void CheckBoxCreateIsHeAacCheckedChanged(object sender, EventArgs e) {
			if (checkBoxCreateIsHeAac.Checked) {
				// The checkbox applies to the selected track node, found through its parent file
				// index and its own index in Ts.
				dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].he_aac = true;
			}
			else {
				dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].he_aac = false;
			}
		}

		void ToolStripMenuItemLogTbClearClick(object sender, EventArgs e) {
			String tempShortLog = String.Empty;
			// The split yields at most 15 pieces, the last holding all remaining text. Lines are
			// kept up to and including the first one containing Log.Separator. For example, "a",
			// "b", a separator line, then "c" keeps the first three. Both logs are then replaced
			// by this head, and the box is refilled with it.
			String[] tempArray = Log.ShortLog.Split(new String[] { Environment.NewLine }, 15, StringSplitOptions.RemoveEmptyEntries);
			richTextBoxLog.Clear();
			for (int i = 0; i < tempArray.Length; i++) {
				tempShortLog += tempArray[i] + Environment.NewLine;
				if (tempArray[i].Contains(Log.Separator)) {
					break;
				}
			}
			richTextBoxLog.AppendText(tempShortLog);
			Log.CompleteLog = tempShortLog;
			Log.ShortLog = tempShortLog;
		}

		void ToolStripMenuItemLogTbCopyClick(object sender, EventArgs e) {
			richTextBoxLog.Copy();
		}
		void ToolStripMenuItemLogTbSaveClick(object sender, EventArgs e) {
			saveFileDialog1.Filter = "Text File (*.txt)|*.txt|All files|*.*";
			saveFileDialog1.FilterIndex = 0;
			saveFileDialog1.FileName = "mp4tool-log.txt";
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// The box is written as Unicode plain text, so formatting in the rich text box is
				// not saved.
				richTextBoxLog.SaveFile(saveFileDialog1.FileName, RichTextBoxStreamType.UnicodePlainText);
			}
		}

		/// <summary>
		/// While dragging over the tabs, the hovered tab is brought to front so its drop target can
		/// be reached. The log and queue tabs are skipped.
		/// </summary>
		void TabControl1DragEnter(object sender, DragEventArgs e) {
			TabPage hoverTab = GetTabPageHeader(tabControl1, new Point(e.X, e.Y));
			if (hoverTab == null || hoverTab == tabPageLog || hoverTab == tabPageJobQueue) {
				return;
			}
			else {
				tabControl1.SelectTab(hoverTab);
			}
		}

		TabPage GetTabPageHeader(TabControl tc, Point p) {
			for (int i = 0; i < tc.TabPages.Count; i++) {
				TabPage t = tc.TabPages[i];
				Rectangle r = tc.GetTabRect(i);
				// The screen point is made client-relative. Any Y in the header band 0 to 22 is
				// then pinned to 10 so it falls inside the tab rectangles, leaving X alone to
				// decide which tab is hit.
				Point pClient = tc.PointToClient(p);
				if (pClient.Y >= 0 & pClient.Y <= 22) {
					pClient.Y = 10;
				}
				if (r.Contains(pClient)) {
					return t;
				}
			}
			return null;
		}

		void MainFormSizeChanged(object sender, EventArgs e) {
			// Each stretchable column takes the form width minus the fixed columns in its list and
			// a margin of 60 or 120 pixels.
			columnHeader2.Width = Width - columnHeader3.Width - columnHeader4.Width - columnHeader5.Width - 60;
			columnHeader1.Width = Width - columnHeader6.Width - columnHeader7.Width - 120;
			columnHeader9.Width = Width - columnHeader8.Width - columnHeader10.Width - 120;
		}

		/// <summary>
		/// Each GetVersion method logs the tool's version when its file exists, and sets
		/// toolsMissing when it does not.
		/// </summary>
		void GetVersionMediaInfo() {
			if (File.Exists(PathMediaInfoLib)) {
				Log.WriteLog(String.Format("[found]: {0}", new MediaInfoLib.MediaInfo().Option("Info_Version")), false);
			}
			else {
				Log.WriteLog("[not found]: mediainfo.dll", false);
				toolsMissing = true;
			}
		}

		void GetVersionMp4box() {
			if (File.Exists(PathMp4box)) {
				this.Proc.SetupProcess(PathMp4box, "-version");
				this.Proc.StartProcessStdErr();
				// MP4Box prints its version on stderr; only the first line is logged.
				String[] lines = this.Proc.StdError.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
				Log.WriteLog(String.Format("[found]: {0}", lines[0]), false);
			}
			else {
				Log.WriteLog("[not found]: mp4box.exe", false);
				toolsMissing = true;
			}
		}

		void GetVersionMkvextract() {
			if (File.Exists(PathMkvextract)) {
				this.Proc.SetupProcess(PathMkvextract, "-V");
				this.Proc.StartProcessStdOut();
				Log.WriteLog(String.Format("[found]: {0}", this.Proc.StdOut.TrimEnd()), false);
			}
			else {
				Log.WriteLog("[not found]: mkvextract.exe", false);
				toolsMissing = true;
			}
		}

		void GetVersionFlvextract() {
			if (File.Exists(PathFlvextract)) {
				this.Proc.SetupProcess(PathFlvextract, "-version");
				this.Proc.StartProcessStdOut();
				String[] lines = this.Proc.StdOut.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
				Log.WriteLog(String.Format("[found]: {0}", lines[0]), false);
			}
			else {
				Log.WriteLog("[not found]: flvextractcl.exe", false);
				toolsMissing = true;
			}
		}

		void GetVersionLsmash() {
			String[] stderr;
			if (File.Exists(PathLsmashMuxer)) {
				// Both L-SMASH tools are run without arguments and the second stderr line is
				// logged; each missing executable sets toolsMissing on its own.
				this.Proc.SetupProcess(PathLsmashMuxer, String.Empty);
				this.Proc.StartProcessStdErr();
				stderr = this.Proc.StdError.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
				Log.WriteLog(String.Format("[found]: {0}", stderr[1]), false);
			}
			else {
				Log.WriteLog("[not found]: muxer.exe", false);
				toolsMissing = true;
			}
			if (File.Exists(PathLsmashRemuxer)) {
				this.Proc.SetupProcess(PathLsmashRemuxer, String.Empty);
				this.Proc.StartProcessStdErr();
				stderr = this.Proc.StdError.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
				Log.WriteLog(String.Format("[found]: {0}", stderr[1]), false);
			}
			else {
				Log.WriteLog("[not found]: remuxer.exe", false);
				toolsMissing = true;
			}
		}

		void GetVersionTsMuxer() {
			if (File.Exists(PathTsMuxer)) {
				this.Proc.SetupProcess(PathTsMuxer, String.Empty);
				this.Proc.StartProcessStdOut();
				String[] lines = this.Proc.StdOut.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
				Log.WriteLog(String.Format("[found]: {0}", lines[0]), false);
			}
			else {
				Log.WriteLog("[not found]: tsmuxer.exe", false);
				toolsMissing = true;
			}
		}

		void LinkLblCreateExpandLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			treeViewCreate.ExpandAll();
		}

		void LinkLblCreateCollapseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			treeViewCreate.CollapseAll();
		}

		void TextBoxExtractSavePathTextChanged(object sender, EventArgs e) {
			if (treeViewExtract.SelectedNode != null && treeViewExtract.SelectedNode.Level != 0) {
				// The typed folder is applied to every track of the file owning the selected track
				// node. A file node or no selection changes nothing.
				foreach (Track t in dfsEx[treeViewExtract.SelectedNode.Parent.Index].Ts) {
					t.savePath = textBoxExtractSavePath.Text;
				}
			}
		}

		/// <summary>
		/// Unlike MuxAll, files accumulate in dfsEx across calls; dfsEx is created only when null.
		/// The whole tree is rebuilt from it each time, so node i matches dfsEx[i] and child j
		/// matches Ts[j].
		/// </summary>
		void AddFilesExtract(String[] files) {
			lblWelcomeExtract.Visible = false;
			fi = new List<FileInfos>();		//durch ständigen Neuaufbau ist so[0] nicht der eigentliche globalzugriff, sondern einfach nur die nodenumberingstart
			if (dfsEx == null) {
				dfsEx = new List<DestFileSettings>();
			}
			for (int i = 0; i < files.Length; i++) {
				fi.Add(new FileInfos(files[i], Mode.Demux));
				if (!fi[fi.Count - 1].IsSupportedMp4box) {
					fi.RemoveAt(fi.Count - 1);
					Log.WriteLog(String.Format("[Extract][File rejected]: \"{0}\"", files[i]), false);
					Log.WriteStatus(String.Format("[Extract] Not supported:  *{0}", Path.GetExtension(files[i])));
				}
				else {
					dfsEx.Add(new DestFileSettings(fi[fi.Count - 1]));
					Log.WriteLog(String.Format("[Extract][File added]: \"{0}\"", files[i]),false);
				}
			}
			treeViewExtract.BeginUpdate();
			treeViewExtract.Nodes.Clear();
			for (int iFiles = 0; iFiles < dfsEx.Count; iFiles++) {
				treeViewExtract.Nodes.Add(Path.GetFileName(dfsEx[iFiles].File) + " (" + dfsEx[iFiles].Shortinfo + ")");
				treeViewExtract.Nodes[iFiles].NodeFont = new Font(treeViewExtract.Font, FontStyle.Bold);
				HideCheckBox(treeViewExtract, treeViewExtract.Nodes[iFiles]);
				for (int iTrack = 0; iTrack < dfsEx[iFiles].Ts.Count; iTrack++) {
					// Audio and text tracks also show their language string.
					if (dfsEx[iFiles].Ts[iTrack].streamType == StreamType.Audio || dfsEx[iFiles].Ts[iTrack].streamType == StreamType.Text) {
						treeViewExtract.Nodes[iFiles].Nodes.Add(dfsEx[iFiles].Ts[iTrack].shortInfo + " -- " + dfsEx[iFiles].Ts[iTrack].langString);
					}
					else {
						treeViewExtract.Nodes[iFiles].Nodes.Add(dfsEx[iFiles].Ts[iTrack].shortInfo);
					}
				}
			}
			treeViewExtract.ExpandAll();
			treeViewExtract.EndUpdate();
			fi = null;
		}

		void LinkLblExtractAddLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			openFileDialog1.Filter = openDialogFilterExtract;
			openFileDialog1.FilterIndex = 6;
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				AddFilesExtract(openFileDialog1.FileNames);
			}
		}

		void LinkLblExtractClearLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			lblWelcomeExtract.Visible = false;
			groupBoxExtractSettings.Enabled = false;
			groupBoxExtractSave.Enabled = false;
			// Mono's Nodes.Clear() keeps a selected track node, which the save path handler reads.
			treeViewExtract.SelectedNode = null;
			treeViewExtract.Nodes.Clear();
			// Nulling dfsEx makes the next AddFilesExtract start a fresh list. The textbox reset
			// below fires the save path handler, which does nothing because no node is selected.
			dfsEx = null;
			textBoxExtractSavePath.Text = String.Empty;
			Log.ClearStatus();
			toolStripProgressBar1.Value = 0;
		}
		
		void LinkLblExtractSaveLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// The browser starts at the parent of the current path only when that directory
			// exists.
			if (!String.IsNullOrWhiteSpace(textBoxExtractSavePath.Text) && Directory.Exists(Path.GetDirectoryName(textBoxExtractSavePath.Text))) {
				folderBrowserDialog1.SelectedPath = Path.GetDirectoryName(textBoxExtractSavePath.Text);
			}
			if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				textBoxExtractSavePath.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		void TreeViewExtractDragEnter(object sender, DragEventArgs e) {
			// Allow the user to drop FileDrop
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.All;
			}
		}

		void TreeViewExtractDragDrop(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				AddFilesExtract((String[]) e.Data.GetData(DataFormats.FileDrop));
			}
		}
	}
}
