using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    /// <summary>The job queue's start and cancel links, the Split tab's handlers, and the Create and Extract trees under Mono.</summary>
    [Collection("app")]
    public class QueueAndSplitTests
    {
        private readonly AppFixture app;

        public QueueAndSplitTests(AppFixture app)
        {
            this.app = app;
            app.Errors.Clear();
        }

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
            List<JobList> queue = app.Field<List<JobList>>("JobQueue");
            app.Ui(() => { queue.Clear(); queue.AddRange(entries); });
            app.Call("UpdateJobQueueListview");
            return queue;
        }

        [Fact]
        public void QueueRunsOnlyWaitingEntriesInOrder()
        {
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "queued.mp4"), app.Tracks(app.Mp4(), StreamType.Video)[0]);
            JobList first = new JobList(df.GenerateCmdlinesMuxMp4box());
            JobList onDisc = Sleep("0", "on-disc");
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
            List<JobList> queue = Queue(Sleep("2", "current"), Sleep("0", "next"));
            app.Call("LinkLblJQstartJobsLinkClicked", null, null);
            Thread.Sleep(500);
            app.Call("LinkLblJQcancelAfterCurrLinkClicked", null, null);
            Thread.Sleep(300);
            string shown = app.Ui(() => app.Field<ListView>("listViewJobQueue").Items[0].SubItems[3].Text);
            app.WaitIdle();

            Assert.Equal("Cancelation pending", shown);
            Assert.Empty(app.Errors);
            Assert.Equal(JobStatus.Done, queue[0].Status);
            Assert.Equal(JobStatus.Waiting, queue[1].Status);
        }

        [Fact]
        public void CancelNowEndsTheRunningToolAsCanceled()
        {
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
            app.Ui(() => app.Field<TabControl>("tabControl1").SelectedIndex = 2);
            app.Call("LinkLblSplitClearLinkClicked", null, null);
            app.Call("AddFilesSplit", new object[] { new[] { new Mp4BoxTests(app).Chaptered(), app.Mp4() } });
        }

        private void Select(int index)
        {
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
            app.Ui(() => file.Checked = true);

            Assert.False(app.Ui(() => file.Checked));
        }

        [Fact]
        public void SplitChapterChoiceStaysWhenAnotherFileIsSelected()
        {
            AddSplitFiles();
            Select(0);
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
            app.Ui(() => app.Field<RadioButton>("radioButtonSplitTime").Checked = true);
            app.Ui(() => app.Field<ComboBox>("comboBoxSplitTime").SelectedIndex = 2);
            app.Call("LinkLblSplitStartLinkClicked", null, null);

            Assert.Equal("Please check the split settings for incorrect values.", app.Ui(() => app.Field<ToolStripStatusLabel>("toolStripStatusLabel1").Text));
        }
    }
}
