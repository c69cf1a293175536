/*
 * Tests the main form by calling its private handlers through the shared fixture and reading its
 * controls and fields by name. They then check job statuses, control text, tree check states and
 * the errors the fixture collected. Every test in the "app" collection shares one form, so its
 * state carries over from test to test, and many tests clear the tab they use before adding files.
 * Queue tests fill the form's own JobQueue list with sleep jobs or a real mux job. The cancel
 * tests rely on fixed pauses between starting the queue and clicking a cancel link.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    /// <summary>The job queue's start and cancel links, the Split tab's handlers, the Create and Extract trees, the save links and dragging onto the tabs.</summary>
    [Collection("app")]
    public class QueueAndSplitTests
    {
        /// <summary>
        /// Shared with every test in the "app" collection, so the form, its queue and its trees
        /// keep whatever earlier tests left in them.
        /// </summary>
        private readonly AppFixture app;

        public QueueAndSplitTests(AppFixture app)
        {
            this.app = app;
            // Clearing here means a later Assert.Empty on Errors sees only errors raised during
            // the current test.
            app.Errors.Clear();
        }

        /// <summary>
        /// Builds a one-job list that runs the sleep tool for the given number of seconds, with its
        /// target placed in the fixture directory.
        /// </summary>
        private JobList Sleep(string seconds, string target)
        {
            Job job = new Job();
            job.Tool = "sleep";
            job.Arguments = " " + seconds;
            job.Target = Path.Combine(app.Dir, target);
            return new JobList(new List<Job> { job });
        }

        private List<JobList> Queue(params JobList[] entries)
        {
            // This is the form's own list, so refilling it changes what the start link runs; the
            // list view is refreshed afterwards so it shows the new entries.
            List<JobList> queue = app.Field<List<JobList>>("JobQueue");
            app.Ui(() => { queue.Clear(); queue.AddRange(entries); });
            app.Call("UpdateJobQueueListview");
            return queue;
        }

        [Fact]
        public void QueueRunsOnlyWaitingEntriesInOrder()
        {
            // The first entry muxes the first video track of the test MP4 into queued.mp4, so a
            // finished run leaves a real file to check.
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "queued.mp4"), app.Tracks(app.Mp4(), StreamType.Video)[0]);
            JobList first = new JobList(df.GenerateCmdlinesMuxMp4box());
            JobList onDisc = Sleep("0", "on-disc");
            // Marked OnDisc before queueing; after the run it must keep that status and have no
            // active job, while the entries on both sides of it reach Done.
            onDisc.Status = JobStatus.OnDisc;
            JobList last = Sleep("0", "last");
            Queue(first, onDisc, last);

            app.RunQueue();
            Assert.Equal(new[] { JobStatus.Done, JobStatus.OnDisc, JobStatus.Done }, new[] { first.Status, onDisc.Status, last.Status });
            Assert.True(File.Exists(df.SavePath));
            Assert.Equal(0, onDisc.CountJobActive);
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void CancelAfterCurrentFinishesTheEntryAndLeavesTheRestWaiting()
        {
            // The first entry sleeps 2 s. The cancel click comes at about 0.5 s and the read at
            // about 0.8 s, so column 3 is read while that entry is still running and must show the
            // pending text.
            List<JobList> queue = Queue(Sleep("2", "current"), Sleep("0", "next"));
            app.Call("LinkLblJQstartJobsLinkClicked", null, null);
            Thread.Sleep(500);
            app.Call("LinkLblJQcancelAfterCurrLinkClicked", null, null);
            Thread.Sleep(300);
            string shown = app.Ui(() => app.Field<ListView>("listViewJobQueue").Items[0].SubItems[3].Text);
            // Waiting for the queue to go idle lets the first entry finish as Done; the second
            // entry must never start and stays Waiting.
            app.WaitIdle();

            Assert.Equal("Cancelation pending", shown);
            Assert.Empty(app.Errors);
            Assert.Equal(JobStatus.Done, queue[0].Status);
            Assert.Equal(JobStatus.Waiting, queue[1].Status);
        }

        [Fact]
        public void CancelNowEndsTheRunningToolAsCanceled()
        {
            // A 30 s sleep far outlasts the 500 ms pause, so only the cancel-now link can end it
            // before WaitIdle returns.
            List<JobList> queue = Queue(Sleep("30", "long"));
            app.Call("LinkLblJQstartJobsLinkClicked", null, null);
            Thread.Sleep(500);
            app.Call("LinkLblJQcancelNowLinkClicked", null, null);
            app.WaitIdle();

            Assert.Equal(JobStatus.Canceled, queue[0].Status);
            Assert.Contains("[Cancelation requested]: Process terminated.", app.Ui(() => app.Form.Log.CompleteLog));
        }

        private void AddSplitFiles()
        {
            // Index 2 is the Split tab. It is cleared before adding files, so index 0 is the
            // chaptered file and index 1 is the plain MP4.
            app.Ui(() => app.Field<TabControl>("tabControl1").SelectedIndex = 2);
            app.Call("LinkLblSplitClearLinkClicked", null, null);
            // The string array is wrapped in an object array so that it reaches the handler as one
            // argument.
            app.Call("AddFilesSplit", new object[] { new[] { new Mp4BoxTests(app).Chaptered(), app.Mp4() } });
        }

        private void Select(int index)
        {
            // An index of -1 leaves the list with nothing selected.
            app.Ui(() =>
            {
                ListView list = app.Field<ListView>("listViewSplit");
                list.SelectedIndices.Clear();
                if (index >= 0)
                    list.Items[index].Selected = true;
            });
        }

        [Fact]
        public void SplitClearAfterSettingsThrowsNothing()
        {
            AddSplitFiles();
            Select(0);
            // The size, time and chapter settings change while file 0 is selected, and the file is
            // deselected before the clear, which must raise no error and empty the list.
            app.Ui(() =>
            {
                app.Field<NumericUpDown>("numericUpDownSplitSize").Value = 50;
                app.Field<TextBox>("textBoxSplitTime").Text = "10";
                app.Field<ComboBox>("comboBoxSplitChapter").SelectedIndex = 1;
            });
            Select(-1);
            app.Call("LinkLblSplitClearLinkClicked", null, null);

            Assert.Empty(app.Errors);
            Assert.Empty(app.Field<ListView>("listViewSplit").Items);
        }

        [Fact]
        public void ExtractClearAfterSelectingATrackThrowsNothing()
        {
            app.Call("AddFilesExtract", new object[] { new[] { app.Mp4() } });
            // Selects the second child of the first file node, so the clear runs while a track
            // node is selected.
            app.Ui(() => { TreeView tree = app.Field<TreeView>("treeViewExtract"); tree.SelectedNode = tree.Nodes[0].Nodes[1]; });
            app.Call("LinkLblExtractClearLinkClicked", null, null);

            Assert.Empty(app.Field<TreeView>("treeViewExtract").Nodes);
        }

        [Fact]
        public void CreateFileNodeTakesNoCheck()
        {
            app.Call("LinkLblCreateClearLinkClicked", null, null);
            app.Call("AddFilesCreate", new object[] { new[] { app.Mp4() } });
            TreeNode file = app.Ui(() => app.Field<TreeView>("treeViewCreate").Nodes[0]);
            // Checking a file node is attempted here; the test expects it to read unchecked
            // afterwards.
            app.Ui(() => file.Checked = true);

            Assert.False(app.Ui(() => file.Checked));
        }

        private TreeNode Chapter(int file)
        {
            // Finds the child node titled "Menu" under the file at that index; First throws if
            // that file has no such node.
            return app.Field<TreeView>("treeViewCreate").Nodes[file].Nodes.Cast<TreeNode>().First(n => n.Text == "Menu");
        }

        [Fact]
        public void ChapterCanBeCheckedAgainAfterFilesAreAddedOrRemoved()
        {
            string chaptered = new Mp4BoxTests(app).Chaptered();
            app.Call("LinkLblCreateClearLinkClicked", null, null);
            // The same chaptered file is added twice, giving two file nodes, and the chapter under
            // the second must still accept a check after the first is checked.
            app.Call("AddFilesCreate", new object[] { new[] { chaptered } });
            app.Ui(() => Chapter(0).Checked = true);
            app.Call("AddFilesCreate", new object[] { new[] { chaptered } });
            app.Ui(() => Chapter(1).Checked = true);
            Assert.True(app.Ui(() => Chapter(1).Checked));

            app.Ui(() => { TreeView tree = app.Field<TreeView>("treeViewCreate"); tree.SelectedNode = tree.Nodes[1]; });
            // Removes the second file through the context-menu handler; the chapter under the
            // first file must then take a check again.
            app.Call("ToolStripMenuItemCreateTvRemoveClick", null, null);
            app.Ui(() => Chapter(0).Checked = true);
            Assert.True(app.Ui(() => Chapter(0).Checked));
        }

        [Fact]
        public void DragOntoATabHeaderSelectsItAndBesideThemKeepsTheTab()
        {
            TabControl tabs = app.Field<TabControl>("tabControl1");
            app.Ui(() => tabs.SelectedIndex = 0);
            // One point lies 5 px inside the Split tab's header, 10 px from the top, and the other
            // is 5 px from the control's right edge at the same height, where the test expects no
            // header.
            Point splitHeader = app.Ui(() => tabs.PointToScreen(new Point(tabs.GetTabRect(2).X + 5, 10)));
            Point besideHeaders = app.Ui(() => tabs.PointToScreen(new Point(tabs.Width - 5, 10)));
            // Both drags expect index 2: the first selects Split from tab 0, and the second leaves
            // that selection as it is.
            foreach (Point p in new[] { splitHeader, besideHeaders })
            {
                app.Call("TabControl1DragEnter", tabs, new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None));
                Assert.Equal(2, app.Ui(() => tabs.SelectedIndex));
            }
        }

        [Fact]
        public void SaveLinksOpenTheirDialogsWhenTheBoxIsEmpty()
        {
            // All three boxes are cleared first so that each save link finds its box empty.
            app.Call("LinkLblCreateClearLinkClicked", null, null);
            app.Call("LinkLblExtractClearLinkClicked", null, null);
            app.Call("LinkLblCatClearLinkClicked", null, null);
            foreach (string link in new[] { "LinkLblCreateSaveLinkClicked", "LinkLblExtractSaveLinkClicked", "LinkLblCatSaveLinkClicked" })
            {
                int dialogs = 0;
                System.Windows.Forms.Timer close = null;
                app.Ui(() =>
                {
                    // Every 500 ms the timer closes each open form other than the main form and
                    // counts it; a count of zero after the link call means no dialog appeared.
                    close = new System.Windows.Forms.Timer { Interval = 500 };
                    close.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != app.Form).ToList())
                        {
                            dialogs++;
                            f.Close();
                        }
                    };
                    close.Start();
                });
                app.Call(link, null, null);
                // Disposed on the same Ui helper that created it, before the next link gets a
                // fresh timer.
                app.Ui(() => close.Dispose());
                Assert.True(dialogs > 0, link + " opened no dialog");
            }
        }

        [Fact]
        public void SplitChapterChoiceStaysWhenAnotherFileIsSelected()
        {
            AddSplitFiles();
            Select(0);
            // Chapter mode with entry 2 is set on file 0, then file 1 and file 0 are selected in
            // turn; both the stored settings and the combo box must still hold 2.
            app.Ui(() => app.Field<RadioButton>("radioButtonSplitChapter").Checked = true);
            app.Ui(() => app.Field<ComboBox>("comboBoxSplitChapter").SelectedIndex = 2);
            Select(1);
            Select(0);

            Assert.Equal(2, app.Field<List<DestFileSettings>>("dfsSplit")[0].SelectedChapterIndex);
            Assert.Equal(2, app.Ui(() => app.Field<ComboBox>("comboBoxSplitChapter").SelectedIndex));
        }

        [Fact]
        public void SplitStartWithoutTimesAsksToCheckTheSettings()
        {
            AddSplitFiles();
            Select(1);
            // Time mode with combo entry 2 is chosen on the plain MP4 without typing any times, so
            // the start link must put the check-settings message in the status bar.
            app.Ui(() => app.Field<RadioButton>("radioButtonSplitTime").Checked = true);
            app.Ui(() => app.Field<ComboBox>("comboBoxSplitTime").SelectedIndex = 2);
            app.Call("LinkLblSplitStartLinkClicked", null, null);

            Assert.Equal("Please check the split settings for incorrect values.", app.Ui(() => app.Field<ToolStripStatusLabel>("toolStripStatusLabel1").Text));
        }
    }
}
