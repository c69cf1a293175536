/*
 * Drives the tool runs and the Create tab of the main window. One job queue entry, or the whole
 * queue, runs on the shared BackgroundWorker bw. The DoWork handler starts each tool in turn and
 * reports log lines, status lines and job status through ReportProgress codes -1, -2 and -3. The
 * completed handler then writes the summary, clears temp files, re-enables the start links and
 * detaches its handlers. tempJQStartIndex, tmpJob, lastProgress and the counters are shared by
 * these handlers. The Create tab keeps dfs in step with treeViewCreate: file node i and its track
 * node k map to dfs[i].Ts[k], and edits of the selected track are copied back into dfs.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace MP4.tool
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Runs on the UI thread after bwSingleDoWork ends. It sets the entry's status from the
		/// outcome and refreshes the list. For a finished mux or concatenation it also re-checks
		/// the matching save file, before the start links are enabled again.
		/// </summary>
		private void bwSingleRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Stays Mode.Nothing on error or cancellation, so neither save-file check below runs
			// in those cases.
			Mode tmpMode=Mode.Nothing;
            if (e.Error != null)
            {
                Log.WriteStatus("Error.");
                Log.WriteLog("[Error]: " + e.Error.Source + " :" + e.Error.Message + Environment.NewLine + e.Error.StackTrace);
                JobQueue[tempJQStartIndex].Status = JobStatus.Error;
            }
            else if (e.Cancelled)
            {
                // When the form is closing the method returns here, so no status text, UI update
                // or handler detach follows.
                if (exiting)
                    return;
                Log.WriteStatus("Operation canceled.");
                Log.WriteLog("[Cancelation requested]: Process terminated.");
                JobQueue[tempJQStartIndex].Status = JobStatus.Canceled;
            }
            else
            {
                // e.Result is only valid when there was no error and no cancellation, so it is
                // read only in this branch. Its layout is set by bwSingleDoWork.
                var result = (object[])e.Result;
                var errors = (int)result[0];
                tmpMode = (Mode) result[1];
                
                // Any failing tool marks the whole entry as Error. For example, 3 tools with 1
                // error give Error, not Done.
                if (errors == 0)
                    JobQueue[tempJQStartIndex].Status = JobStatus.Done;
                else
                    JobQueue[tempJQStartIndex].Status = JobStatus.Error;

                // processedcounter counts the tools run in this entry, not queue entries.
                Log.WriteLog(String.Format("Processed {0} Tasks with {1} Errors.", processedcounter,errors));
                Log.WriteStatus(String.Format("Processed {0} Tasks with {1} Errors.", processedcounter, errors));
            }
            UpdateJobQueueListview();
            toolStripProgressBar1.PerformStep();
            
            Log.WriteLog(Log.Separator);
            ClearTemp(false);
            if (tmpMode == Mode.Mux)
                CheckSaveFileCreateExist();
            else if (tmpMode == Mode.Cat)
                CheckSaveFileCatExist();
            
            linkLblCreateStartJob.Enabled = true;
        	linkLblExtractStart.Enabled = true;
            linkLblJQstartJobs.Enabled = true;
            linkLblJQcancelAfterCurr.Enabled = true;
            linkLblSplitStart.Enabled = true;
            linkLblCatStart.Enabled = true;

            // The handlers are detached so the shared worker can be set up again with the single
            // or queue handlers. If they stayed attached, the next run would call both sets.
            bw.DoWork -= bwSingleDoWork;
            bw.ProgressChanged -= bwSingleProgressChanged;
            bw.RunWorkerCompleted -= bwSingleRunWorkerCompleted;
        }

        /// <summary>
        /// Handles progress codes from bwSingleDoWork: -1 carries a log line, -2 a status line, and
        /// any value of 0 or more is the index of the tool about to start.
        /// </summary>
        private void bwSingleProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //Log Output
            if (e.ProgressPercentage == -1)
            {
                Log.WriteLog(e.UserState.ToString());
                return;
            }

            //Statusbar Output
            if (e.ProgressPercentage == -2)
            {
                // lastProgress is written only here, on the UI thread; bwSingleDoWork reads it
                // after each tool to look for error text.
                lastProgress = e.UserState.ToString();
                Log.WriteStatus(lastProgress);
                return;
            }

            // Index i is shown as i + 1, so the bar and the entry's active count show tools
            // started. For example, index 0 of a three-tool entry shows 1.
            toolStripProgressBar1.Value = e.ProgressPercentage + 1;
            
            JobQueue[tempJQStartIndex].CountJobActive = e.ProgressPercentage + 1;
            UpdateJobQueueListview();
        }

        /// <summary>
        /// Runs every tool of the single job queue entry at tempJQStartIndex, in order, on the
        /// worker thread. Result is { error count, mode }, which bwSingleRunWorkerCompleted reads back
        /// by position.
        /// </summary>
        private void bwSingleDoWork(object sender, DoWorkEventArgs e)
        {
            // The counters and lastProgress are reset so that status text left from an earlier run
            // cannot mark the first tool as failed.
            processedcounter = 0;
            errorcounter = 0;
            lastProgress = String.Empty;


            for (int i = 0; i < JobQueue[tempJQStartIndex].CountJobs; i++)
            {
                tmpJob = JobQueue[tempJQStartIndex].Jobs[i];
                // Arguments are built before FinalArgument is logged on the next line.
                tmpJob.PrepareArguments();

                bw.ReportProgress(-1, String.Format("[{0}]{1}", Path.GetFileName(tmpJob.Tool), tmpJob.FinalArgument));
                bw.ReportProgress(i);

                // In split mode the target is kept when SplMode is Frame or TimeIndex. In every
                // other case an existing target file is deleted before the tool starts.
                if ((Mode) e.Argument == Mode.Split)
                {
                    if ((tmpJob.SplMode != SplitMode.Frame) && (tmpJob.SplMode != SplitMode.TimeIndex))
                    {
                        if (File.Exists(tmpJob.Target))
                            File.Delete(tmpJob.Target);
                    }
                }
                else
                {
                    if (File.Exists(tmpJob.Target))
                        File.Delete(tmpJob.Target);
                }
                
                bw.ReportProgress(-2, String.Format("[{0}]: starting process...",Path.GetFileName(tmpJob.Tool)));

                // StartJob gets true only when the tool path ends in mp4box.exe, a directory
                // separator plus muxer.exe, or remuxer.exe. The separator makes the middle test
                // match a file named exactly muxer.exe.
                if (tmpJob.Tool.EndsWith("mp4box.exe") || tmpJob.Tool.EndsWith(Path.DirectorySeparatorChar + "muxer.exe") || (tmpJob.Tool.EndsWith("remuxer.exe")))
                    tmpJob.StartJob(true);
                else
                    tmpJob.StartJob(false);

                // Cancellation is checked only after StartJob returns, so a cancel request takes
                // effect once the running tool has ended. The remaining tools are then skipped and
                // Result is not set.
                if (bw.CancellationPending)
                {
                        e.Cancel = true;
                        return;   
                }
                    
                // The tool's status lines reach lastProgress on the UI thread; this waits until
                // the ones already posted are handled there.
                Invoke(new MethodInvoker(delegate { }));
                // A tool counts as failed on a nonzero exit code. It also fails on exit code 0
                // when the last status line contains Error, error or ERROR; for example, a last
                // line "ERROR: no track" with exit code 0 adds one to errorcounter.
                if (tmpJob.ProcessExitCode == 0)
                {
                    if (lastProgress.Contains("Error") || lastProgress.Contains("error") || lastProgress.Contains("ERROR"))
                    {
                        errorcounter++;
                        bw.ReportProgress(-1, lastProgress);
                        bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}. But progress output indicates some kind of error. Check your target file!", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));       
                    }
                    else
                        bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}  (ok)", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));
                }
                else
                {
                    errorcounter++;
                    // For a nonzero exit code the captured standard error is logged when it has
                    // text; otherwise the last status line is logged instead.
                    if (!String.IsNullOrWhiteSpace(tmpJob.ProcessStdErr))
                        bw.ReportProgress(-1, String.Format("[{0}]: {1}", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessStdErr));
                    else
                        bw.ReportProgress(-1, lastProgress);
                    bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}  (error)", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));
                }

                processedcounter++;
                Thread.Sleep(150);
            }
            // Element 0 is the error count and element 1 the Mode passed as the worker argument,
            // in the order bwSingleRunWorkerCompleted casts them.
            object[] result = { errorcounter, e.Argument };
            e.Result = result;

        }
        
        /// <summary>
        /// Runs on the UI thread after bwQueueDoWork ends and reports the outcome. On cancellation,
        /// tmpJob.Canceled tells two cases apart. A tool stopped mid-run marks the current entry
        /// Canceled; a stop between entries only logs how far the queue got.
        /// </summary>
        private void bwQueueRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Log.WriteStatus("Error.");
                Log.WriteLog("[Error]: " + e.Error.Source + " :" + e.Error.Message + Environment.NewLine + e.Error.StackTrace);
                JobQueue[tempJQStartIndex].Status = JobStatus.Error;
            }

            else if (e.Cancelled)
            {
                // When the form is closing nothing further runs, including the handler detach at
                // the end.
                if (exiting)
                    return;

                if (tmpJob.Canceled)
                {
                    Log.WriteStatus("Operation canceled.");
                    Log.WriteLog("[Cancelation requested]: Process terminated.");
                    JobQueue[tempJQStartIndex].Status = JobStatus.Canceled;
                }
                else
                {
                    Log.WriteLog(String.Format("[Cancelation requested]: JobQueue execution interrupted, processed {0} Jobs with {1} Errors.",processedcounter,errorcounter));
                    Log.WriteStatus(String.Format("JobQueue execution interrupted, processed {0} Jobs with {1} Errors.", processedcounter, errorcounter));
                }
            }

            else
            {
                // Result holds the total error count. processedcounter counts only entries that
                // were Waiting and ran, so 0 means none were waiting.
                if (processedcounter > 0)
                {
                    Log.WriteLog(String.Format("Processed {0} Jobs with {1} Errors.", processedcounter,e.Result));
                    Log.WriteStatus(String.Format("Processed {0} Jobs with {1} Errors.", processedcounter, e.Result));
                }
                else
                    Log.WriteStatus("No \"Waiting\" Jobs to progress.");
            }


            UpdateJobQueueListview();
            toolStripProgressBar1.PerformStep();

            ClearTemp(false);
            Log.WriteLog(Log.Separator);
            ExtractConflict = true;

            linkLblCreateStartJob.Enabled = true;
            linkLblJQstartJobs.Enabled = true;
            linkLblExtractStart.Enabled = true;
            linkLblSplitStart.Enabled = true;
            linkLblCatStart.Enabled = true;
            
            bw.DoWork -= bwQueueDoWork;
            bw.ProgressChanged -= bwQueueProgressChanged;
            bw.RunWorkerCompleted -= bwQueueRunWorkerCompleted;
        }

        /// <summary>
        /// Uses the same codes as bwSingleProgressChanged, plus -3, whose UserState is the
        /// JobStatus for the entry at tempJQStartIndex. A value of 0 or more only moves the
        /// progress bar to that value + 1.
        /// </summary>
        private void bwQueueProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //Log Output
            if (e.ProgressPercentage == -1)
            {
                Log.WriteLog(e.UserState.ToString());
                return;
            }

            //Statusbar Output
            if (e.ProgressPercentage == -2)
            {
                lastProgress = e.UserState.ToString();
                Log.WriteStatus(lastProgress);
                return;
            }

            //Job Status
            if (e.ProgressPercentage == -3)
            {
                // The final status is set here, on the UI thread, after the entry's last tool has
                // run.
                JobQueue[tempJQStartIndex].Status = (JobStatus) e.UserState;
                UpdateJobQueueListview();
                return;
            }

            toolStripProgressBar1.Value = e.ProgressPercentage + 1;
            UpdateJobQueueListview();
        }

        /// <summary>
        /// Walks the queue from tempJQStartIndex to its end, running each Waiting entry's tools in
        /// order and skipping the rest. Cancellation is checked before each entry starts; within an
        /// entry, only a tool whose own run was canceled stops the loop. e.Result is the error
        /// count over all entries run.
        /// </summary>
        private void bwQueueDoWork(object sender, DoWorkEventArgs e)
        {
            processedcounter = 0;
            errorcounter = 0;
            lastProgress = String.Empty;

            // The queue header and the Job numbers are logged only when the worker argument is
            // Mode.JobQueue.
            if ((Mode) e.Argument == Mode.JobQueue) 
                bw.ReportProgress(-1, "[Begin JobQueue processing]...");

            for (int k = tempJQStartIndex; k < JobQueue.Count; k++)
            {
                // tempJQStartIndex follows the loop so that the ProgressChanged and Completed
                // handlers act on the entry being run.
                tempJQStartIndex = k;
                bool error = false;

                // Checked before each entry, so a request made while an entry runs lets that entry
                // finish and stops the queue before the next one.
                if (bw.CancellationPending)
                {
                   e.Cancel = true;
                   return;
                }
                // An entry with any status other than Waiting is skipped; its index is reported
                // only to move the progress bar.
                if (JobQueue[tempJQStartIndex].Status != JobStatus.Waiting)
                {
                    bw.ReportProgress((tempJQStartIndex));
                    continue;
                }

                // The value reported is the number of entries already run, so the bar shows
                // processedcounter + 1.
                bw.ReportProgress(processedcounter);
                if ((Mode) e.Argument == Mode.JobQueue)
                    bw.ReportProgress(-1, String.Format("[Job #{0}]:", processedcounter + 1));
                
                for (int i = 0; i < JobQueue[tempJQStartIndex].CountJobs; i++)
                {
                    tmpJob = JobQueue[tempJQStartIndex].Jobs[i];
                    // Status and CountJobActive are written directly here, not through
                    // ReportProgress. The list shows them the next time it is refreshed.
                    JobQueue[tempJQStartIndex].Status = JobStatus.InProgress;
                    tmpJob.PrepareArguments();

                    bw.ReportProgress(-1, String.Format("[{0}]{1}", Path.GetFileName(tmpJob.Tool), tmpJob.FinalArgument));
                    JobQueue[tempJQStartIndex].CountJobActive = i + 1;

                    // Unlike in bwSingleDoWork, an existing target is deleted for every tool,
                    // whatever its split mode.
                    if (File.Exists(tmpJob.Target))
                        File.Delete(tmpJob.Target);
                    
                    bw.ReportProgress(-2, String.Format("[{0}]: starting process...", Path.GetFileName(tmpJob.Tool)));

                    if (tmpJob.Tool.EndsWith("mp4box.exe") || tmpJob.Tool.EndsWith(Path.DirectorySeparatorChar + "muxer.exe") || (tmpJob.Tool.EndsWith("remuxer.exe")))
                        tmpJob.StartJob(true);
                    else
                        tmpJob.StartJob(false);

                    // The loop stops here only when a cancel was requested and this tool's own run
                    // was canceled. Otherwise the entry goes on, and the check at the top of the
                    // outer loop stops the queue before the next entry.
                    if ((bw.CancellationPending) && (tmpJob.Canceled))
                    {
                        e.Cancel = true;
                        return;
                    }
                    
                    // Blocks until the UI thread has run the ReportProgress posts queued so far,
                    // so lastProgress holds this tool's last status line before the error test.
                    Invoke(new MethodInvoker(delegate { }));
                    if (tmpJob.ProcessExitCode == 0)
                    {
                        // Same error test as in bwSingleDoWork. Setting error here also records
                        // that this entry had a failing tool, for the -3 report after the loop.
                        if (lastProgress.Contains("Error") || lastProgress.Contains("error") || lastProgress.Contains("ERROR"))
                        {
                            errorcounter++;
                            error = true;
                            bw.ReportProgress(-1, lastProgress);
                            bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}. But progress output indicates some kind of error. Check your target file!", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));
                        }
                            else
                            bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}  (ok)", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));
                    }
                    else
                    {
                        errorcounter++;
                        error = true;
                        if(!String.IsNullOrWhiteSpace(tmpJob.ProcessStdErr))
                            bw.ReportProgress(-1, String.Format("[{0}]: {1}", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessStdErr));
                        else
                            bw.ReportProgress(-1, lastProgress);
                        bw.ReportProgress(-1, String.Format("[{0}] returned ExitCode: {1}  (error)", Path.GetFileName(tmpJob.Tool), tmpJob.ProcessExitCode));
                        
                    }
                    Thread.Sleep(150);
                }
                //Update JobQueue list status.
                if (error)
                    bw.ReportProgress(-3, JobStatus.Error);
                else
                    bw.ReportProgress(-3, JobStatus.Done);

                // Temp files are cleared after each entry here, and once more in
                // bwQueueRunWorkerCompleted.
                ClearTemp(false);
                Thread.Sleep(150);
                processedcounter++;
            }
            tempJQStartIndex--;
            // A boxed int, which bwQueueRunWorkerCompleted prints as e.Result.
            e.Result = errorcounter;

        }
		
        /*****************************************
         **************   EVENTS   ***************
         *****************************************/

        private void ToolStripMenuItemCreateTvRemoveClick(object sender, EventArgs e)
        {
            // The dfs entry is removed before the node, while SelectedNode.Index still points at
            // it. This keeps tree and list positions in step. A checked chapter track goes with it.
            foreach (TreeNode node in treeViewCreate.SelectedNode.Nodes)
                if (node.Checked && dfs[node.Parent.Index].Ts[node.Index].streamType == StreamType.Menu)
                    chapterCount--;
            dfs.RemoveAt(treeViewCreate.SelectedNode.Index);
            treeViewCreate.SelectedNode.Remove();
            
            // Removing the last file resets the whole tab through the Clear handler, which does
            // not use its event args, so null is passed.
            if(dfs.Count<1)
                LinkLblCreateClearLinkClicked(sender, null);
        }

        /// <summary>
        /// Adds files to the Create tab. Only files that mp4box supports get a DestFileSettings in
        /// dfs. The whole tree is then rebuilt from dfs, so earlier files keep their places and
        /// every check mark starts cleared.
        /// </summary>
        private void AddFilesCreate(string[] files)
        {
           
            var j = 0;

            lblWelcomeCreate.Visible = false;
            fi = new List<FileInfos>();
            // dfs is null at start and after Clear, so the list and the target settings df are
            // created together here.
            if (dfs == null)
            {
                dfs = new List<DestFileSettings>();
                df = new DestFileSettings(null);
            }

            //Remove Files that are not supported or raw AVC streams that have to bee checked in MediaInfo before they are loaded directly.
            for (int i = 0; i < files.Length; i++)
            {
                fi.Add(new FileInfos(files[i], Mode.Mux));

                // Each file is added first and removed at once if unsupported, so fi[fi.Count - 1]
                // is always the file just read.
                if (!fi[fi.Count - 1].IsSupportedMp4box)
                {
                    fi.RemoveAt(fi.Count - 1);
                    Log.WriteLog(String.Format("[Create][File rejected]: \"{0}\"", files[i]));                    
                    Log.WriteStatus(String.Format("[Create] Not supported:  *{0}", Path.GetExtension(files[i])));
                }
                else
                {
                    dfs.Add(new DestFileSettings(fi[fi.Count - 1]));
                    Log.WriteLog(String.Format("[Create][File added]: \"{0}\"", files[i]));
                }
            }

            treeViewCreate.BeginUpdate();
            treeViewCreate.Nodes.Clear();
            // The rebuilt nodes are all unchecked, so the chapter count starts again at 0.
            chapterCount = 0;
            
            // Node i is built from dfs[i] and its child k from dfs[i].Ts[k]; the handlers below
            // rely on this index match.
            for (int i = 0; i < dfs.Count; i++)
            {
                treeViewCreate.Nodes.Add(Path.GetFileName(dfs[i].File) + " (" + dfs[i].Shortinfo + ")");
                treeViewCreate.Nodes[i].NodeFont = new Font(treeViewCreate.Font, FontStyle.Bold);
                HideCheckBox(treeViewCreate, treeViewCreate.Nodes[i]);

                for (int k = 0; k < dfs[i].Ts.Count; k++)
                    treeViewCreate.Nodes[i].Nodes.Add(dfs[i].Ts[k].shortInfo);
            }
            CheckSupportedStreamsTvCreate();

            treeViewCreate.ExpandAll();
            treeViewCreate.EndUpdate();

            if (dfs.Count != 0)
            {
                // A target name is made only when none is set yet. For a.mkv it is a.mp4 in the
                // same folder. If that file exists, or a queue entry already targets it, a_0.mp4,
                // a_1.mp4 and so on are tried until one is free.
                if (String.IsNullOrWhiteSpace(SaveFileCreate))
                {
                    SaveFileCreate = Path.ChangeExtension(dfs[0].File, ".mp4");

                    while (File.Exists(SaveFileCreate) || JobQueue.Exists(job => job.Target == SaveFileCreate))
                        SaveFileCreate = Path.Combine(Path.GetDirectoryName(dfs[0].File), Path.GetFileNameWithoutExtension(dfs[0].File)+ "_"+j++ + ".mp4");
                }

                textBoxSaveFileCreate.Text = SaveFileCreate;
                df.SavePath = SaveFileCreate;
                groupBoxCreateSave.Enabled = true;
                groupBoxCreateFileSettings.Enabled = true;
            }
            else
            {
                groupBoxCreateSave.Enabled = false;
                textBoxSaveFileCreate.Text = String.Empty;
                groupBoxCreateFileSettings.Enabled = false;
            }
            // fi is needed only while this method runs.
            fi = null;

        }

        /// <summary>
        /// Colours each track node: red when the stream is not supported by the muxer whose box is
        /// checked, yellow when detection failed, and default otherwise. Red takes precedence over
        /// yellow.
        /// </summary>
        private void CheckSupportedStreamsTvCreate()
        {
            if (treeViewCreate.Nodes.Count < 1)
                return;

            for (int i = 0; i < dfs.Count; i++)
            {
                for (int k = 0; k < dfs[i].Ts.Count; k++)
                {
                    if ((!dfs[i].Ts[k].isSupportedMp4box && checkBoxCreateMp4box.Checked) || (!dfs[i].Ts[k].isSupportedLsmash & checkBoxCreateLsmash.Checked))
                    {
                        treeViewCreate.Nodes[i].Nodes[k].ForeColor = Color.Red;
                        treeViewCreate.Nodes[i].Nodes[k].ToolTipText = "This stream format is not supported. Muxing will probably fail.";
                    }
                    else if (dfs[i].Ts[k].isNotDetected)
                    {
                        treeViewCreate.Nodes[i].Nodes[k].ForeColor = Color.Yellow;
                        treeViewCreate.Nodes[i].Nodes[k].ToolTipText = "There was an error during the detection of the file.";
                    }
                    else
                    {
                        treeViewCreate.Nodes[i].Nodes[k].ForeColor = Color.Empty;
                        treeViewCreate.Nodes[i].Nodes[k].ToolTipText = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds df.Ts from the checked track nodes in tree order, so the order of files and
        /// tracks in the tree sets their order in the target. Returns false when nothing is checked
        /// or any lookup throws.
        /// </summary>
        private bool GetCheckedTreeNodesCreate()
        {
            try
            {
                df.Ts = new List<Track>();

                foreach (TreeNode tn in treeViewCreate.Nodes)
                {
                    for (int k = 0; k < tn.Nodes.Count; k++)
                    {
                        if (tn.Nodes[k].Checked)
                            df.Ts.Add(dfs[tn.Index].Ts[k]);
                    }
                }

                if (df.Ts.Count < 1)
                    return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void TreeViewCreateDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Dropped files take the same path as files chosen in the Add dialog.
        /// </summary>
        private void TreeViewCreateDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                AddFilesCreate((string[]) e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// A right click selects the node first, so ToolStripMenuItemCreateTvRemoveClick, which
        /// works on SelectedNode, acts on the clicked node.
        /// </summary>
        private void TreeViewCreateNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
                treeViewCreate.SelectedNode = e.Node;
        }

        /// <summary>
        /// Fills the settings panel from the selected track. The up and down links follow whether
        /// the node has a sibling before or after it. File nodes and unchecked tracks leave the
        /// panel disabled.
        /// </summary>
        private void TreeViewCreateAfterSelect(object sender, TreeViewEventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;

            if (e.Node.PrevNode == null)
                linkLblCreateUp.Enabled = false;
            else
                linkLblCreateUp.Enabled = true;
            if (e.Node.NextNode == null)
                linkLblCreateDown.Enabled = false;
            else
                linkLblCreateDown.Enabled = true;

            if (e.Node.Level == 0)
            {
                groupBoxCreateSettings.Enabled = false;
                return;
            }
            if (e.Node.Checked)
                groupBoxCreateSettings.Enabled = true;
            else
                groupBoxCreateSettings.Enabled = false;

            // FPS and PAR apply only to tracks that are not audio, text or chapter tracks.
            if ((dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Audio) ||
                (dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Text) ||
                (dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Menu))
            {
                cbFPS.Enabled = false;
                cbPAR.Enabled = false;
                
                cbPAR.Text = String.Empty;
                cbFPS.Text = String.Empty;
            }
            else
            {
                cbFPS.Enabled = true;
                cbPAR.Enabled = true;

                // A PAR holding a dot, such as 1.333, is shown empty; only a ratio such as 16:11
                // is put into the box.
                if (String.IsNullOrEmpty(dfs[e.Node.Parent.Index].Ts[e.Node.Index].par) || dfs[e.Node.Parent.Index].Ts[e.Node.Index].par.Contains("."))
                    cbPAR.Text = String.Empty;
                else
                    cbPAR.Text = dfs[e.Node.Parent.Index].Ts[e.Node.Index].par;

                if (String.IsNullOrEmpty(dfs[e.Node.Parent.Index].Ts[e.Node.Index].fps))
                    cbFPS.Text = String.Empty;
                else
                    cbFPS.Text = dfs[e.Node.Parent.Index].Ts[e.Node.Index].fps;

            }

            if (dfs[e.Node.Parent.Index].Ts[e.Node.Index].he_aac)
                checkBoxCreateIsHeAac.Checked = true;
            else
                checkBoxCreateIsHeAac.Checked = false;

            // HE-AAC can be set only for AAC tracks whose file extension is neither .mp4 nor .m4a.
            if (dfs[e.Node.Parent.Index].Ts[e.Node.Index].format == "AAC" && dfs[e.Node.Parent.Index].Ts[e.Node.Index].fileExtension != ".mp4" && dfs[e.Node.Parent.Index].Ts[e.Node.Index].fileExtension != ".m4a")
                checkBoxCreateIsHeAac.Enabled = true;
            else
                checkBoxCreateIsHeAac.Enabled = false;

            // An empty language selects item 0.
            if (String.IsNullOrEmpty(dfs[e.Node.Parent.Index].Ts[e.Node.Index].lang))
            {
                cbLanguage.SelectedIndex = 0;
                toolTip1.SetToolTip(cbLanguage, "Language of this track");
            }
            else
            {
                cbLanguage.SelectedItem = Lang.ConvertLangCode(dfs[e.Node.Parent.Index].Ts[e.Node.Index].lang, 0);
                toolTip1.SetToolTip(cbLanguage, cbLanguage.SelectedItem.ToString());
            }

            // Setting these boxes raises their TextChanged handlers, which write the same values
            // back to the track.
            textBoxDelay.Text = dfs[e.Node.Parent.Index].Ts[e.Node.Index].delay;
            textBoxTrackName.Text = dfs[e.Node.Parent.Index].Ts[e.Node.Index].title;
        }

        private void TreeViewCreateBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            Log.ClearStatus();
            // Only one chapter track may be checked at a time. chapterCount is above 0 once one is
            // checked, so checking a second one is cancelled. Unchecking is always allowed.
            // Under Mono a file's node keeps the check box that HideCheckBox cannot hide; it is no track.
            if (e.Node.Level == 0)
                e.Cancel = true;
            else if ((dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Menu) && (chapterCount > 0 && !e.Node.Checked))
            {
                e.Cancel = true;
                Log.WriteStatus("Multiple chapter sources are not allowed.");
            }
        }

        /// <summary>
        /// BeforeCheck cancels checks on file nodes, so this runs only for track nodes and Parent
        /// is always set. chapterCount rises and falls with checked chapter tracks. The node is
        /// then selected and the panel refreshed, so the panel's enabled state follows the new
        /// check.
        /// </summary>
        private void TreeViewCreateAfterCheck(object sender, TreeViewEventArgs e)
        {
            if ((dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Menu) && (e.Node.Checked))
                chapterCount++;
            else if ((dfs[e.Node.Parent.Index].Ts[e.Node.Index].streamType == StreamType.Menu) && (!e.Node.Checked))
                chapterCount--;
            
            treeViewCreate.SelectedNode = e.Node;
            TreeViewCreateAfterSelect(sender, e);
        }

        /// <summary>
        /// Lets through control keys such as Backspace, the digits (codes 48-57) and the colon
        /// (58), which is all a ratio like 16:11 needs.
        /// </summary>
        private void CbPARKeyPress(object sender, KeyPressEventArgs e)
        {
            int charValue = Convert.ToInt32(e.KeyChar);
            
            if (Char.IsControl(e.KeyChar) || ((charValue >= 48) && (charValue <= 58)))
                return;
            e.Handled = true;
        }

        /// <summary>
        /// Allows control keys, digits and the dot (46), as in 23.976.
        /// </summary>
        private void CbFPSKeyPress(object sender, KeyPressEventArgs e)
        {
            int charValue = Convert.ToInt32(e.KeyChar);
            
            if (Char.IsControl(e.KeyChar) || ((charValue >= 48) && (charValue <= 57)) || ((charValue == 46)))
                return;
            e.Handled = true;
        }

        /// <summary>
        /// Allows control keys, digits and the minus sign (45), so a delay can be negative, as in
        /// -120.
        /// </summary>
        private void TextBoxDelayKeyPress(object sender, KeyPressEventArgs e)
        {
            int charValue = Convert.ToInt32(e.KeyChar);

            if (Char.IsControl(e.KeyChar) || ((charValue >= 48) && (charValue <= 57)) || ((charValue == 45)))
                return;
            e.Handled = true;
        }

        /// <summary>
        /// The dashed separator entry in the list clears the track's language instead of storing a
        /// code.
        /// </summary>
        private void CbLanguageSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cbLanguage.SelectedItem.ToString() != "--------------------")
            {
                dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].lang = Lang.ConvertLangCode(cbLanguage.SelectedItem.ToString(), 1);
                    
                if (String.IsNullOrEmpty(cbLanguage.SelectedItem.ToString()))
                    toolTip1.SetToolTip(cbLanguage, "Language of this track");
                else
                    toolTip1.SetToolTip(cbLanguage, cbLanguage.SelectedItem.ToString());
            }
            else
            {
                dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].lang = String.Empty;
                toolTip1.SetToolTip(cbLanguage, "Language of this track");
            } 
        }

        /// <summary>
        /// Writes the selected track's title on every change. SelectedNode must be a track node,
        /// since its Parent index is used.
        /// </summary>
        private void TextBoxTrackNameTextChanged(object sender, EventArgs e)
        {
            dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].title = textBoxTrackName.Text;
        }

        private void TextBoxDelayTextChanged(object sender, EventArgs e)
        {
            dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].delay = textBoxDelay.Text;
        }

        /// <summary>
        /// Maps the display label to the bare ratio; for example, "16:11      (PAL 16:9)" stores
        /// 16:11. Any other label stores an empty PAR.
        /// </summary>
        private void CbPARSelectionChangeCommitted(object sender, EventArgs e)
        {
            switch (cbPAR.SelectedItem.ToString())
            {
                case "1:1":
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = "1:1";
                    break;
                case "12:11      (PAL 4:3)":
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = "12:11";
                    break;
                case "10:11      (NTSC 4:3)":
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = "10:11";
                    break;
                case "16:11      (PAL 16:9)":
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = "16:11";
                    break;
                case "40:33      (NTSC 16:9)":
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = "40:33";
                    break;
                default:
                    dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = String.Empty;
                    break;
            }
        }

        /// <summary>
        /// Typed text is stored only if it has at most one colon and does not start with one.
        /// "16:11" is stored; "1:2:3" or ":11" only shows a status message, and the track keeps its
        /// last value.
        /// </summary>
        private void CbPARTextUpdate(object sender, EventArgs e)
        {
            if ((cbPAR.Text.IndexOf(":") != cbPAR.Text.LastIndexOf(":")) || (cbPAR.Text.StartsWith(":")))
            {
                Log.WriteStatus("Invalid value for PAR.");
                return;
            }
            Log.ClearStatus();
            dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].par = cbPAR.Text;
        }

        private void CbFPSSelectionChangeCommitted(object sender, EventArgs e)
        {
            Log.ClearStatus();
            dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].fps = cbFPS.SelectedItem.ToString();
        }

        /// <summary>
        /// Same rule with the dot: "29.97" is stored, but "2.9.7" or ".5" is not.
        /// </summary>
        private void CbFPSTextUpdate( Object sender, EventArgs e)
        {
            if ((cbFPS.Text.IndexOf(".") != cbFPS.Text.LastIndexOf(".")) || (cbFPS.Text.StartsWith(".")))
            {
                Log.WriteStatus("Invalid value for FPS.");
                return;
            }
            Log.ClearStatus();
            dfs[treeViewCreate.SelectedNode.Parent.Index].Ts[treeViewCreate.SelectedNode.Index].fps = cbFPS.Text;
        }

        /// <summary>
        /// The brand list maps by index, and the mapping depends on which muxer is chosen. With
        /// mp4box checked, indexes 1 to 4 give ipod, isom, mp42 and avc1; otherwise 1 to 5 give
        /// m4a, m4v, 3gp, 3g2 and mov. Index 0, or any other index, clears CodecId.
        /// </summary>
        private void CbBrandNameSelectionChangeCommitted(object sender, EventArgs e)
        {

            if (checkBoxCreateMp4box.Checked)
            {
                switch (cbBrandName.SelectedIndex)
                {
                    case 1:
                        df.CodecId = "ipod";
                        break;
                    case 2:
                        df.CodecId = "isom";
                        break;
                    case 3:
                        df.CodecId = "mp42";
                        break;
                    case 4:
                        df.CodecId = "avc1";
                        break;
                    default:
                        df.CodecId = String.Empty;
                        break;
                }
            }
            else
            {
                switch (cbBrandName.SelectedIndex)
                {
                    case 1:
                        df.CodecId = "m4a";
                        break;
                    case 2:
                        df.CodecId = "m4v";
                        break;
                    case 3:
                        df.CodecId = "3gp";
                        break;
                    case 4:
                        df.CodecId = "3g2";
                        break;
                    case 5:
                        df.CodecId = "mov";
                        break;
                    default:
                        df.CodecId = String.Empty;
                        break;
                }
            }
        }
      
        private void TextBoxCmdlnOptionsTextChanged(object sender, EventArgs e)
        {
            df.CmdOptions = textBoxCmdlnOptions.Text;
        }

        private void TextBoxCopyRightTextChanged(object sender, EventArgs e)
        {
            df.CopyRight = textBoxCopyRight.Text;
        }
		
        /// <summary>
        /// Process.Start with the link text hands it to the shell, which opens it with the
        /// associated program.
        /// </summary>
        private void RichTextBox1LinkClicked(object sender, LinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.LinkText);
        }

        /// <summary>
        /// Selected files go through AddFilesCreate, the same as dropped ones.
        /// </summary>
        private void LinkLblCreateAddLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            openFileDialog1.Filter = openDialogFilterCreate;
            openFileDialog1.FilterIndex = 20;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                AddFilesCreate(openFileDialog1.FileNames);
            }
        }

        /// <summary>
        /// Resets the Create tab. dfs is set to null, so the next AddFilesCreate makes a new list
        /// and a new df.
        /// </summary>
        private void LinkLblCreateClearLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            dfs = null;
            lblWelcomeCreate.Visible = false;
            treeViewCreate.Nodes.Clear();
            SaveFileCreate = String.Empty;
            textBoxSaveFileCreate.Text = String.Empty;
            textBoxSaveFileCreate.ResetForeColor();
            chapterCount = 0;
            linkLblCreateUp.Enabled = false;
            linkLblCreateDown.Enabled = false;
            groupBoxCreateFileSettings.Enabled = false;
            groupBoxCreateSave.Enabled = false;
            groupBoxCreateSettings.Enabled = false;
            Log.ClearStatus();
            toolStripProgressBar1.Value = 0;
            errorProvider1.SetError(linkLblCreateStartJob, String.Empty);
        }
    }
}
