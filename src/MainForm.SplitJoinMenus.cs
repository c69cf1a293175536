/*
 * Handles the split and join tabs of the main form, plus the shared context menu, the log view
 * toggle and the remuxer checkboxes. For splitting, the selected row of listViewSplit indexes
 * dfsSplit. The mode radio buttons, split-size box, time box and save box read and write that
 * entry's SplMode, SplitSize, SplitTimes, SavePath and chapter choice. For joining, dfsCat holds
 * one DestFileSettings per added file, kept in the same order as listViewCat, and its first entry
 * carries the target path also held in SaveFileCat. A join is either copied to the clipboard as a
 * command line, queued as a JobList in JobQueue, or added to JobQueue and run at once on the
 * background worker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace MP4.tool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Loads the selected split entry's stored settings into the controls; with no selection
        /// both setting groups are disabled and nothing else is touched. Every lookup uses
        /// SelectedIndices[0], so dfsSplit and listViewSplit must share the same order.
        /// </summary>
        private void ListViewSplitSelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewSplit.SelectedIndices.Count < 1)
            {
                groupBoxSplitSettings.Enabled = false;
                groupBoxSplitSave.Enabled = false;
                return;
            }
            else
            {
                groupBoxSplitSettings.Enabled = true;
                groupBoxSplitSave.Enabled = true;
            }

            // The chapter list is rebuilt on each selection so it only shows chapters of the
            // chosen file.
            comboBoxSplitChapter.Items.Clear();

            if (dfsSplit[listViewSplit.SelectedIndices[0]].Chaps.Length > 0)
            {
                // "Split all" sits at index 0, so chapter i of Chaps appears at index i + 1 and
                // SelectedChapterIndex refers to this combined list; with two chapters the items
                // are "Split all", chapter 0, chapter 1.
                comboBoxSplitChapter.Items.Add("Split all");

                for (int i = 0; i < dfsSplit[listViewSplit.SelectedIndices[0]].Chaps.Length; i++)
                {
                    // Each row shows the first three fields of a Chaps entry in the form "a -> b -
                    // c".
                    comboBoxSplitChapter.Items.Add(String.Format("{0} -> {1} - {2}",
                                            dfsSplit[listViewSplit.SelectedIndices[0]].Chaps[i][0],
                                            dfsSplit[listViewSplit.SelectedIndices[0]].Chaps[i][1],
                                            dfsSplit[listViewSplit.SelectedIndices[0]].Chaps[i][2]));
                }
                radioButtonSplitChapter.Enabled = true;
                comboBoxSplitChapter.SelectedIndex = dfsSplit[listViewSplit.SelectedIndices[0]].SelectedChapterIndex;
            }
            else
            {
                // Without chapters the chapter radio button cannot be chosen, and the single
                // placeholder item is selected so the box is not blank.
                radioButtonSplitChapter.Enabled = false;
                comboBoxSplitChapter.Items.Add("No chapters detected.");
                comboBoxSplitChapter.SelectedIndex = 0;
            }

            // Setting Checked on a radio button that is already checked raises no CheckedChanged,
            // so in that case the handler is called directly to refresh the dependent controls;
            // otherwise setting Checked raises it. RadioButtonSplitSizeCheckedChanged serves all
            // three buttons.
            switch (dfsSplit[listViewSplit.SelectedIndices[0]].SplMode)
            {
                case SplitMode.Size:
                    if (radioButtonSplitSize.Checked)
                    {
                        RadioButtonSplitSizeCheckedChanged(sender, e);
                    }
                    else
                    {
                        radioButtonSplitSize.Checked = true;
                    }
                    // comboBoxSplitTime indexes pair with modes: 0 for Size, 1 for TimeIndex, 2
                    // for TimeSpan, 3 for TimeStamps; Chapter leaves the combo unchanged.
                    comboBoxSplitTime.SelectedIndex = 0;
                    break;
                case SplitMode.Chapter:
                    if (radioButtonSplitChapter.Checked)
                    {
                        RadioButtonSplitSizeCheckedChanged(sender, e);
                    }
                    else
                    {
                        radioButtonSplitChapter.Checked = true;
                    }
                    break;
                case SplitMode.TimeIndex:
                    if (radioButtonSplitTime.Checked)
                    {
                        RadioButtonSplitSizeCheckedChanged(sender, e);
                    }
                    else
                    {
                        radioButtonSplitTime.Checked = true;
                    }
                    comboBoxSplitTime.SelectedIndex = 1;
                    break;
                case SplitMode.TimeSpan:
                    if (radioButtonSplitTime.Checked)
                    {
                        RadioButtonSplitSizeCheckedChanged(sender, e);
                    }
                    else
                    {
                        radioButtonSplitTime.Checked = true;
                    }
                    comboBoxSplitTime.SelectedIndex = 2;
                    break;
                case SplitMode.TimeStamps:
                    if (radioButtonSplitTime.Checked)
                    {
                        RadioButtonSplitSizeCheckedChanged(sender, e);
                    }
                    else
                    {
                        radioButtonSplitTime.Checked = true;
                    }
                    comboBoxSplitTime.SelectedIndex = 3;
                    break;
                default:
                    // A mode not listed, such as an entry never configured, only prompts in the
                    // status bar and leaves the radio buttons as they were.
                    Log.WriteStatus("Select split options for this file.");
                    break;
            }

            // Size and time text are restored last, after the mode handlers have run, so the
            // values shown are the entry's own.
            numericUpDownSplitSize.Value = Convert.ToDecimal(dfsSplit[listViewSplit.SelectedIndices[0]].SplitSize);
            textBoxSplitTime.Text = dfsSplit[listViewSplit.SelectedIndices[0]].SplitTimes;
        }

        /// <summary>
        /// The entry is removed from dfsSplit first, while the list view selection still points at
        /// it; the row at the same index goes next, keeping both collections aligned.
        /// </summary>
        private void ToolStripMenuItemSplitLvRemoveClick(object sender, EventArgs e)
        {
            dfsSplit.RemoveAt(listViewSplit.SelectedIndices[0]);
            listViewSplit.Items.RemoveAt(listViewSplit.SelectedIndices[0]);
        }

        /// <summary>
        /// Filters typing in the time box: control keys, space and the ASCII codes 44 to 46 and 48
        /// to 58 (comma, minus, period, digits and colon) pass, and every other character is
        /// swallowed by setting Handled.
        /// </summary>
        private void TextBoxSplitTimeKeyPress(object sender, KeyPressEventArgs e)
        {
            int val = Convert.ToInt32(e.KeyChar);
            if (!Char.IsControl(e.KeyChar) && val != 32
                && !(val >= 48 && val <= 58 || val >= 44 && val <= 46)) e.Handled = true;
        }

        private void TextBoxSplitSaveTextChanged(object sender, EventArgs e)
        {
            // A blank text or a null dfsSplit leaves SavePath unchanged.
            if (dfsSplit != null && !String.IsNullOrWhiteSpace(textBoxSplitSave.Text))
            {
                // Entries with no mode chosen (the enum default) or in TimeIndex mode do not take
                // the text as their SavePath.
                if (dfsSplit[listViewSplit.SelectedIndices[0]].SplMode == default(SplitMode) ||
                    dfsSplit[listViewSplit.SelectedIndices[0]].SplMode == SplitMode.TimeIndex)
                {
                    return;
                }
                dfsSplit[listViewSplit.SelectedIndices[0]].SavePath = textBoxSplitSave.Text;
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler that brings the mode-dependent controls in line with
        /// whichever of the size, chapter and time radio buttons is checked, and stores Size or
        /// Chapter into the selected entry's SplMode; this handler sets no time mode itself.
        /// </summary>
        private void RadioButtonSplitSizeCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSplitSize.Checked)
            {
                dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.Size;
                // Size mode disables the save group and replaces its text with an italic notice,
                // which is display text and not a path.
                groupBoxSplitSave.Enabled = false;
                textBoxSplitSave.Text = "  In this mode mp4box always writes to source directory.";
                textBoxSplitSave.Font = new System.Drawing.Font(textBoxSplitSave.Font, FontStyle.Italic);
                numericUpDownSplitSize.Enabled = true;
            }
            else
            {
                // Any other mode restores the normal font and re-enables the save group; the
                // chapter branch below then replaces the notice text with the stored SavePath.
                textBoxSplitSave.ResetFont();
                groupBoxSplitSave.Enabled = true;
                numericUpDownSplitSize.Enabled = false;
            }
            if (radioButtonSplitChapter.Checked)
            {
                dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.Chapter;
                comboBoxSplitChapter.Enabled = true;
                textBoxSplitSave.ResetFont();
                textBoxSplitSave.Text = dfsSplit[listViewSplit.SelectedIndices[0]].SavePath;
                groupBoxSplitSave.Enabled = true;
            }
            else
            {
                comboBoxSplitChapter.Enabled = false;
            }
            if (radioButtonSplitTime.Checked)
            {
                comboBoxSplitTime.Enabled = true;
                // Time mode hands on to ComboBoxSplitTimeSelectedIndexChanged with the current
                // combo selection.
                ComboBoxSplitTimeSelectedIndexChanged(sender, e);
            }
            else
            {
                // Leaving time mode disables both the method combo and the time text box.
                comboBoxSplitTime.Enabled = false;
                textBoxSplitTime.Enabled = false;
            }
        }

        /// <summary>
        /// Same chapter logic as in the shared handler. CheckedChanged fires both for the button
        /// being checked and for the one losing its check, so the else branch disables the chapter
        /// combo when another mode is chosen.
        /// </summary>
        private void RadioButtonSplitChapterCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSplitChapter.Checked)
            {
                dfsSplit[listViewSplit.SelectedIndices[0]].SplMode = SplitMode.Chapter;
                comboBoxSplitChapter.Enabled = true;
                textBoxSplitSave.ResetFont();
                textBoxSplitSave.Text = dfsSplit[listViewSplit.SelectedIndices[0]].SavePath;
                groupBoxSplitSave.Enabled = true;
            }
            else
            {
                comboBoxSplitChapter.Enabled = false;
            }
        }

        /// <summary>
        /// Time-mode counterpart; it also fires on uncheck and then disables both time controls.
        /// </summary>
        private void RadioButtonSplitTimeCheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSplitTime.Checked)
            {
                comboBoxSplitTime.Enabled = true;
                ComboBoxSplitTimeSelectedIndexChanged(sender, e);
            }
            else
            {
                comboBoxSplitTime.Enabled = false;
                textBoxSplitTime.Enabled = false;
            }
        }

        /// <summary>
        /// The chosen folder goes into textBoxSplitSave, whose TextChanged handler may copy it to
        /// the selected entry's SavePath.
        /// </summary>
        private void LinkLblSplitSaveLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxSplitSave.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Returns false when the checked mode lacks input: size mode with a size of 0, or time
        /// mode with combo index 0 or a blank time text. Chapter mode always passes.
        /// </summary>
        private bool CheckSplitOptions()
        {
            if ((radioButtonSplitSize.Checked && numericUpDownSplitSize.Value == 0) ||
                (radioButtonSplitTime.Checked && (comboBoxSplitTime.SelectedIndex == 0 || String.IsNullOrWhiteSpace(textBoxSplitTime.Text))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts drags only when they carry a file list (FileDrop); other data gets no effect and
        /// is refused.
        /// </summary>
        private void ListViewCatDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.All;
        }

        private void ListViewCatDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The dropped paths arrive as a string array and take the same AddFilesCat path as
                // files from the open dialog.
                AddFilesCat((string[])e.Data.GetData(DataFormats.FileDrop));
            }
        }

        private void LinkLblCatAddLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // FilterIndex is 1-based, so 3 selects the third filter in openDialogFilterCat.
            openFileDialog1.Filter = openDialogFilterCat;
            openFileDialog1.FilterIndex = 3;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                AddFilesCat(openFileDialog1.FileNames);
            }
        }

        /// <summary>
        /// Appends the supported files to dfsCat, rebuilds listViewCat from it, and derives a
        /// default target name when none is set. fi is only a scratch list for this call and is
        /// reset to null at the end.
        /// </summary>
        private void AddFilesCat(string[] files)
        {
            int fileNo = 0;

            fi = new List<FileInfos>();

            if (dfsCat == null)
            {
                dfsCat = new List<DestFileSettings>();
            }

            for (int i = 0; i < files.Length; i++)
            {
                // Each file is probed by FileInfos first; rejected ones are logged and dropped, so
                // dfsCat only receives files with IsSupportedMp4box set.
                fi.Add(new FileInfos(files[i], Mode.Cat));

                if (!fi[fi.Count - 1].IsSupportedMp4box)
                {
                    fi.RemoveAt(fi.Count - 1);
                    Log.WriteLog(String.Format("[Join][File rejected]: \"{0}\"", files[i]), false);
                    Log.WriteStatus(String.Format("[Join] Not supported:  *{0}", Path.GetExtension(files[i])));
                }
                else
                {
                    dfsCat.Add(new DestFileSettings(fi[fi.Count - 1]));
                    Log.WriteLog(String.Format("[Join][File added]: \"{0}\"", files[i]), false);
                }

            }
            // BeginUpdate and EndUpdate suppress repainting while all rows are recreated, numbered
            // from 1 in dfsCat order.
            listViewCat.BeginUpdate();
            listViewCat.Items.Clear();

            for (int i = 0; i < dfsCat.Count; i++)
            {
                listViewCat.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(),
                                                                      dfsCat[i].File,
                                                                      dfsCat[i].Duration }));
            }
            listViewCat.EndUpdate();

            if (dfsCat.Count != 0)
            {
                // The default name is only derived while SaveFileCat is empty, so adding more
                // files keeps a target already chosen or typed.
                if (String.IsNullOrWhiteSpace(SaveFileCat))
                {
                    SaveFileCat = Path.Combine(dfsCat[0].Directory, dfsCat[0].FileNameWithoutExtension + "_merged" + dfsCat[0].Extension);

                    // Names already on disk or already the Target of a queued JobList are skipped
                    // by appending a counter. For a first file dir/a.mp4 the tries are
                    // dir/a_merged.mp4, then dir/a_merged_0.mp4, dir/a_merged_1.mp4 and so on,
                    // since fileNo is post-incremented from 0.
                    while (File.Exists(this.SaveFileCat) ||
                           JobQueue.Exists(j => j.Target == this.SaveFileCat))
                    {
                        this.SaveFileCat = Path.Combine(dfsCat[0].Directory,
                                                        dfsCat[0].FileNameWithoutExtension + "_merged_" + fileNo++ + dfsCat[0].Extension);
                    }
                }

                // Writing the text box can raise TextBoxCatSaveTextChanged, which checks the path
                // against disk and queue; the target is stored on dfsCat[0], the entry whose
                // GenerateCmdlnsCat builds the join.
                textBoxCatSave.Text = SaveFileCat;
                dfsCat[0].SavePath = SaveFileCat;
                groupBoxCatSave.Enabled = true;
            }
            else
            {
                // When every file was rejected and the list is empty, the save group is disabled
                // and its text cleared.
                groupBoxCatSave.Enabled = false;
                textBoxCatSave.Text = String.Empty;
            }
            fi = null;
        }

        /// <summary>
        /// Resets the join tab completely. dfsCat is nulled before the text box is emptied, so the
        /// resulting TextChanged call exits at its null check instead of indexing an empty list.
        /// </summary>
        private void LinkLblCatClearLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            listViewCat.Items.Clear();
            dfsCat = null;
            SaveFileCat = String.Empty;
            textBoxCatSave.ResetForeColor();
            textBoxCatSave.Text = String.Empty;
            groupBoxCatSave.Enabled = false;
            labelCatInfos.Text = String.Empty;
            linkLblCatUp.Enabled = false;
            linkLblCatDown.Enabled = false;
            Log.ClearStatus();
            toolStripProgressBar1.Value = 0;
            errorProvider1.SetError(linkLblCatStart, String.Empty);
        }

        /// <summary>
        /// Builds the join jobs for all listed files in list order and copies only the first job's
        /// quoted tool path followed by its prepared argument to the clipboard. At least two rows
        /// are needed; GenerateCmdlnsCat returning null ends the click without a message.
        /// </summary>
        private void LinkLblCatCopyCommdlnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (listViewCat.Items.Count > 1)
            {
                string[] files = new string[dfsCat.Count];
                for (int i = 0; i < dfsCat.Count; i++) { files[i] = dfsCat[i].File; }

                List<Job> tempJobs = dfsCat[0].GenerateCmdlnsCat(files);
                if (tempJobs == null) return;
                string commands = string.Empty;

                // PrepareArguments must run before FinalArgument is read.
                tempJobs[0].PrepareArguments();
                commands += String.Format("\"{0}\"{1}{2}", tempJobs[0].Tool, tempJobs[0].FinalArgument, Environment.NewLine);
                
                // Clipboard access can throw; the exception is logged with its stack trace and the
                // success message is skipped.
                try
                {
                    Clipboard.SetText(commands, TextDataFormat.UnicodeText);
                }
                catch (Exception exc)
                {
                    Log.WriteLog(exc.Message + Environment.NewLine + exc.StackTrace, false);
                    Log.WriteStatus("Exception occured, see log for Details.");
                    return;
                }

                Log.WriteStatus("Commandlines written to Clipboard.");
                listViewCat.Focus();
            }
            else
            {
                Log.WriteStatus("Nothing to do.");
            }
        }

        /// <summary>
        /// Queues the join as one JobList without running it; at least two rows are needed.
        /// </summary>
        private void LinkLblCatAddToQueueLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (listViewCat.Items.Count > 1)
            {
                string[] files = new string[dfsCat.Count];
                for (int i = 0; i < dfsCat.Count; i++) { files[i] = dfsCat[i].File; }

                List<Job> tempJobs = dfsCat[0].GenerateCmdlnsCat(files);
                if (tempJobs == null) return;

                JobList jl = new JobList(tempJobs);

                // Status is set from the state before adding: OnDisc if the target file exists,
                // overridden by InJobqueue if a queued JobList already has the same Target.
                if (File.Exists(jl.Target)) jl.Status = JobStatus.OnDisc;
                if (JobQueue.Exists(j => j.Target == jl.Target)) jl.Status = JobStatus.InJobqueue;

                JobQueue.Add(jl);
                UpdateJobQueueListview();
                
                Log.WriteStatus("Added to JobQueue.");
                // After adding, the target is in the queue, so the save box is marked pink and the
                // error icon is shown beside the start link, as TextBoxCatSaveTextChanged does for
                // a queued target.
                textBoxCatSave.BackColor = Color.Pink;
                textBoxCatSave.ResetForeColor();
                errorProvider1.SetIconAlignment(linkLblCatStart, ErrorIconAlignment.MiddleLeft);
                errorProvider1.SetIconPadding(linkLblCatStart, 8);
                errorProvider1.SetError(linkLblCatStart, "Already exists as entry in JobQueue!");
                listViewCat.Focus();
            }
            else
            {
                Log.WriteStatus("Nothing to do.");
            }
        }

        /// <summary>
        /// Adds the join to JobQueue and runs it at once on the background worker bw, passing
        /// Mode.Cat as the work argument.
        /// </summary>
        private void LinkLblCatStartLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (listViewCat.Items.Count > 1)
            {
                string[] files = new string[dfsCat.Count];
                for (int i = 0; i < dfsCat.Count; i++) { files[i] = dfsCat[i].File; }


                // All start links are disabled so no other job can be started from the form while
                // this one runs.
                linkLblCreateStartJob.Enabled = false;
                linkLblExtractStart.Enabled = false;
                linkLblJQstartJobs.Enabled = false;
                linkLblJQcancelAfterCurr.Enabled = false;
                linkLblSplitStart.Enabled = false;
                linkLblCatStart.Enabled = false;
                // tempJQStartIndex is taken before Add, so it is the index of the JobList just
                // added. The progress bar gets one step more than the job count and starts at 1;
                // for 2 jobs Maximum is 3 and Value 1.
                tempJQStartIndex = JobQueue.Count;
                JobQueue.Add(new JobList(dfsCat[0].GenerateCmdlnsCat(files)));
                toolStripProgressBar1.Maximum = JobQueue[tempJQStartIndex].CountJobs + 1;
                toolStripProgressBar1.Value = 1;
                JobQueue[tempJQStartIndex].Status = JobStatus.InProgress;
                UpdateJobQueueListview();

                // The log view is switched to the short log for the run, using the same toggle as
                // the log context menu.
                if (!Log.Short)
                {
                    ToolStripMenuItemLogTbToggleClicked(sender, e);
                }

                // The single-run worker handlers are attached here, before RunWorkerAsync starts
                // the work.
                bw.DoWork += new DoWorkEventHandler(bwSingleDoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bwSingleProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwSingleRunWorkerCompleted);
                bw.RunWorkerAsync(Mode.Cat);
                listViewCat.Focus();
            }
            else
            {
                Log.WriteStatus("Nothing to do.");
            }
        }

        /// <summary>
        /// Lets the user pick the target through the save dialog, starting from the current
        /// target's folder and file name when that folder exists.
        /// </summary>
        private void LinkLblCatSaveLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            saveFileDialog1.Filter = saveDialogFilterCat;
            saveFileDialog1.FilterIndex = 1;

            if (!String.IsNullOrWhiteSpace(textBoxCatSave.Text) && Directory.Exists(Path.GetDirectoryName(textBoxCatSave.Text)))
            {
                saveFileDialog1.InitialDirectory = Path.GetDirectoryName(textBoxCatSave.Text);        // if you select a new file, saveFileDialog.InitialDirectory is not changed.
                saveFileDialog1.FileName = Path.GetFileName(textBoxCatSave.Text);
            }
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting the text box raises TextBoxCatSaveTextChanged, which copies the path to
                // dfsCat[0] and checks it.
                SaveFileCat = saveFileDialog1.FileName;
                textBoxCatSave.Text = SaveFileCat;
            }
        }

        /// <summary>
        /// Keeps SaveFileCat and dfsCat[0].SavePath equal to the typed target and flags conflicts.
        /// An existing file on disk is reported and ends the check, so the queue is only checked
        /// for names not found on disk.
        /// </summary>
        private void TextBoxCatSaveTextChanged(object sender, EventArgs e)
        {
            if (dfsCat == null) return;

            SaveFileCat = textBoxCatSave.Text;
            dfsCat[0].SavePath = SaveFileCat;
            if (CheckSaveFileCatExist())
            {
                Log.WriteStatus("Target file already exists, will be overwritten when you continue!");
                return;
            }
            else
            {
                // The status is only cleared while it still shows this handler's own message, so
                // other status text survives.
                if (toolStripStatusLabel1.Text == "Target file already exists, will be overwritten when you continue!")
                {
                    Log.ClearStatus();
                }
            }

            // The loop resets the marking for each non-matching entry and stops at the first match
            // after setting it, so a match anywhere leaves the box pink; with an empty queue the
            // colour and error are left as they were.
            foreach (JobList jl in JobQueue)
            {
                if (SaveFileCat == jl.Target)
                {
                    textBoxCatSave.BackColor = Color.Pink;
                    errorProvider1.SetIconAlignment(linkLblCatStart, ErrorIconAlignment.MiddleLeft);
                    errorProvider1.SetIconPadding(linkLblCatStart, 8);
                    errorProvider1.SetError(linkLblCatStart, "Already exists as entry in JobQueue!");
                    Log.WriteStatus("Target file already exists as entry in JobQueue!");
                    break;
                }
                else
                {
                    textBoxCatSave.ResetBackColor();
                    errorProvider1.SetError(linkLblCatStart, String.Empty);
                    if (toolStripStatusLabel1.Text == "Target file already exists as entry in JobQueue!")
                    {
                        Log.ClearStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the typed target exists as a file, and shows or clears the red text and
        /// the error icon on the start link accordingly.
        /// </summary>
        private bool CheckSaveFileCatExist()
        {
            if (File.Exists(textBoxCatSave.Text))
            {
                textBoxCatSave.ForeColor = Color.Red;
                errorProvider1.SetIconAlignment(linkLblCatStart, ErrorIconAlignment.MiddleLeft);
                errorProvider1.SetIconPadding(linkLblCatStart, 8);
                errorProvider1.SetError(linkLblCatStart, "File already exist on disc!");
                return true;
            }
            else
            {
                textBoxCatSave.ResetForeColor();
                errorProvider1.SetError(linkLblCatStart, String.Empty);
                return false;
            }
        }

        /// <summary>
        /// Moves the selected file one place up in both dfsCat and listViewCat. The up link is only
        /// enabled when the selection is not the first row, so selectedIndex - 1 is at least 0; for
        /// example the row at index 2 is taken out and reinserted at 1.
        /// </summary>
        private void LinkLblCatUpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListViewItem selectedItem = listViewCat.SelectedItems[0];
            int selectedIndex = selectedItem.Index;
            listViewCat.BeginUpdate();

            DestFileSettings dfs = dfsCat[selectedIndex];
            dfsCat.Remove(dfs);               // remove cat-file from dfsCat
            listViewCat.Items.Remove(selectedItem);   // remove cat-file from listViewCat
            dfsCat.Insert(selectedIndex - 1, dfs);  // insert cat-file at target index in dfsCat
            listViewCat.Items.Insert(selectedIndex - 1, selectedItem);   // insert cat-file at target index in listViewCat

            // The first column holds the 1-based position, so all rows are renumbered after the
            // move.
            for (int i = 0; i < listViewCat.Items.Count; i++)
            {
                listViewCat.Items[i].SubItems[0].Text = (i + 1).ToString();
            }

            listViewCat.Focus();
            listViewCat.EndUpdate();
        }

        /// <summary>
        /// Mirror of the up move. The down link is disabled on the last row, so selectedIndex + 1
        /// stays within the list after the removal; with 3 rows, index 1 is reinserted at 2.
        /// </summary>
        private void LinkLblCatDownLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListViewItem selectedItem = listViewCat.SelectedItems[0];
            int selectedIndex = selectedItem.Index;
            listViewCat.BeginUpdate();

            DestFileSettings dfs = dfsCat[selectedIndex];
            dfsCat.Remove(dfs);               // remove cat-file from dfsCat
            listViewCat.Items.Remove(selectedItem);   // remove cat-file from listViewCat
            dfsCat.Insert(selectedIndex + 1, dfs);  // insert cat-file at target index in dfsCat
            listViewCat.Items.Insert(selectedIndex + 1, selectedItem);   // insert cat-file at target index in listViewCat

            for (int i = 0; i < listViewCat.Items.Count; i++)
            {
                listViewCat.Items[i].SubItems[0].Text = (i + 1).ToString();
            }
            listViewCat.Focus();
            listViewCat.EndUpdate();
        }

        /// <summary>
        /// Enables the up and down links according to the selected row's position and shows that
        /// file's info; no selection disables both and clears the label.
        /// </summary>
        private void ListViewCatSelectedIndexChanged(object sender, EventArgs e)
        {
            Log.ClearStatus();
            if (listViewCat.SelectedItems.Count == 0)
            {
                linkLblCatUp.Enabled = false;
                linkLblCatDown.Enabled = false;
                labelCatInfos.Text = null;
                return;
            }

            // A single row is also the last row, so both links end up disabled.
            if (listViewCat.SelectedItems[0] == listViewCat.Items[0] || listViewCat.Items.Count <= 1)
            {
                linkLblCatUp.Enabled = false;
            }
            else
            {
                linkLblCatUp.Enabled = true;
            }
            if (listViewCat.SelectedItems[0] == listViewCat.Items[listViewCat.Items.Count - 1])
            {
                linkLblCatDown.Enabled = false;
            }
            else
            {
                linkLblCatDown.Enabled = true;
            }

            labelCatInfos.Text = dfsCat[listViewCat.SelectedItems[0].Index].FullShortinfo;
        }

        /// <summary>
        /// Removes the selected file from dfsCat, then rebuilds and renumbers every row. Clearing
        /// the rows drops the selection, so the refresh call disables the up and down links.
        /// Removing the last file resets the whole tab.
        /// </summary>
        private void ToolStripMenuItemCatLvRemoveClick(object sender, EventArgs e)
        {
            dfsCat.RemoveAt(listViewCat.SelectedItems[0].Index);
            listViewCat.Items.Clear();
            for (int i = 0; i < dfsCat.Count; i++)
            {
                listViewCat.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(),
                                                                      dfsCat[i].File,
                                                                      dfsCat[i].Duration }));
            }

            ListViewCatSelectedIndexChanged(sender, e);
            if (dfsCat.Count < 1)
            {
                LinkLblCatClearLinkClicked(null, null);
            }
        }

        /// <summary>
        /// One shared contextMenu is refilled on each opening with the item set of the control it
        /// was opened on, chosen by control name. Tree views open it only on top-level nodes and
        /// list views only with a selection; the job queue also stays closed while bw is busy, and
        /// any other control cancels the opening.
        /// </summary>
        private void ContextMenuOpening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip senderCMS = sender as ContextMenuStrip;
            contextMenu.Items.Clear();
            e.Cancel = false;

            switch (senderCMS.SourceControl.Name)
            {
                case "richTextBoxLog":
                    // Workaround as DataSource can't set for MenuStrip Item0
                    if (bw.IsBusy) ToolStripMenuItemsLogTb[0].Enabled = false;
                    else ToolStripMenuItemsLogTb[0].Enabled = true;

                    contextMenu.Items.AddRange(ToolStripMenuItemsLogTb);
                    e.Cancel = false;
                    break;

                case "treeViewCreate":
                    if (treeViewCreate.SelectedNode == null || treeViewCreate.SelectedNode.Level != 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        contextMenu.Items.AddRange(ToolStripMenuItemsCreateTv);
                    }
                    break;

                case "treeViewExtract":
                    if (treeViewExtract.SelectedNode == null || treeViewExtract.SelectedNode.Level != 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        contextMenu.Items.AddRange(ToolStripMenuItemsExtractTv);
                    }
                    break;

                case "linkLblExtractStart":
                    contextMenu.Items.AddRange(ToolStripMenuItemsExtractStartLbl);
                    e.Cancel = false;
                    break;

                case "listViewJobQueue":
                    if (listViewJobQueue.SelectedItems.Count <= 0 || bw.IsBusy)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        contextMenu.Items.AddRange(ToolStripMenuItemsJqLv);
                    }
                    break;

                case "listViewSplit":
                    if (listViewSplit.SelectedItems.Count <= 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        contextMenu.Items.AddRange(ToolStripMenuItemsSplitLv);
                    }
                    break;

                case "listViewCat":
                    if (listViewCat.SelectedItems.Count <= 0)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        contextMenu.Items.AddRange(ToolStripMenuItemsCatLv);
                    }
                    break;

                case "linkLblAbout":
                    contextMenu.Items.AddRange(ToolStripMenuItemsAbout);
                    e.Cancel = false;
                    break;

                default:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// https://msdn.microsoft.com/de-de/library/system.windows.forms.toolstrip.closed(v=vs.110).aspx
        /// </summary>
        private void ContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Closing the menu opened from linkLblExtractStart in any way other than clicking an
            // item, such as Escape or clicking elsewhere, runs the extract-start abort handler;
            // other sources need nothing on close.
            ContextMenuStrip senderCMS = sender as ContextMenuStrip;

            switch (senderCMS.SourceControl.Name)
            {
                case "linkLblExtractStart":
                    if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
                    {
                        ToolStripMenuItemExtractStartLblAbortClick(null, null);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Swaps the log box between the complete and the short log and flips Log.Short; the caret
        /// is then moved to the end and scrolled into view so the newest lines are visible.
        /// </summary>
        private void ToolStripMenuItemLogTbToggleClicked(object sender, EventArgs e)
        {
            richTextBoxLog.Clear();
            if (Log.Short)
            {
                richTextBoxLog.Text = Log.CompleteLog;
                Log.Short = false;
            }
            else
            {
                richTextBoxLog.Text = Log.ShortLog;
                Log.Short = true;
            }
            richTextBoxLog.Select(richTextBoxLog.Text.Length, 0);
            richTextBoxLog.ScrollToCaret();
            richTextBoxLog.Focus();
        }

        // Using mp4box or L-SMASH
        private void CheckBoxCreateMp4boxCheckedChanged(object sender, EventArgs e)
        {
            // Checking the mp4box option unchecks L-SMASH and loads its brand list with PAR
            // enabled; unchecking it while L-SMASH is off checks L-SMASH, so one of the two always
            // stays selected.
            if (checkBoxCreateMp4box.Checked)
            {
                checkBoxCreateLsmash.CheckState = CheckState.Unchecked;
                cbBrandName.Items.Clear();
                cbBrandName.Items.AddRange(new string[] { "Standard", "m4a     (iTunes)", "isom    (BaseMedia)", "mp42   (BaseMedia v2)", "avc1   (JVT)" });
                cbBrandName.SelectedIndex = 0;
                cbPAR.Enabled = true;
                CheckSupportedStreamsTvCreate();
            }
            else if (!checkBoxCreateLsmash.Checked)
            {
                // Mono sets Checked even when it is already true, which would turn the
                // remuxer-OFF state (Indeterminate) into Checked.
                checkBoxCreateLsmash.Checked = true;
            }
        }
        /// <summary>
        /// Checked is true in both the Checked and Indeterminate states, so both count as L-SMASH
        /// on, and the label tells remuxer on from off by CheckState. Unchecking L-SMASH turns the
        /// mp4box option back on.
        /// </summary>
        private void CheckBoxCreateLsmashCheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxCreateLsmash.Checked)
            {
                // Unchecking the mp4box box here re-enters its handler, which finds L-SMASH
                // checked and changes nothing, so the two handlers do not loop.
                checkBoxCreateMp4box.Checked = false;
                checkBoxCreateLsmash.Text = checkBoxCreateLsmash.CheckState == CheckState.Indeterminate
                                          ? "use L-SMASH (remuxer OFF)"
                                          : "use L-SMASH (remuxer ON)";

                cbBrandName.Items.Clear();
                cbBrandName.Items.AddRange(new string[] { "Standard", "m4a     (iTunes)", "m4v     (iTunes)", "3gp", "3g2", "mov" });
                cbBrandName.SelectedIndex = 0;
                cbPAR.Enabled = false;
                CheckSupportedStreamsTvCreate();
            }
            else
            {
                checkBoxCreateMp4box.Checked = true;
                checkBoxCreateLsmash.Text = "use L-SMASH";
            }
        }

        /// <summary>
        /// Showing the menu on the label makes the label its SourceControl, so ContextMenuOpening
        /// fills it with the about items; the menu opens just below the label.
        /// </summary>
        private void LinkLblAboutLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            contextMenu.Show(linkLblAbout, 0, linkLblAbout.Height);
        }

        /// <summary>
        /// Disposes the designer's components container on explicit disposal, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
