/*
 * Describes one run of an external tool through the Proc taken from MainForm.Mf. A caller sets
 * Tool, Arguments and Target, calls PrepareArguments to build FinalArgument, then calls StartJob;
 * skipping PrepareArguments leaves FinalArgument null. StartJob sets up the process, runs
 * PrecedingTask, starts the process, copies the exit code and error text, then runs FollowingTask.
 */
using System;

namespace MP4.tool
{

    public class Job
        {
        private Proc pr;
        private MainForm mf;

        public delegate void SubTask();
        public string Tool
        {
            get;
            set;
        }
        public string Arguments
        {
            get;
            set;
        }
        public string FinalArgument
        {
            get;
            private set;
        }
        public string Target
        {
            get;
            set;
        }
        public string TempFile
        {
            get;
            set;
        }
        public string ProcessStdErr
        {
            get;
            private set;
        }
        public int ProcessExitCode
        {
            get;
            private set;
        }
        public bool Canceled
        {
            get;
            private set;
        }
        public SplitMode SplMode
        {
            get;
            set;
        }
        public SubTask FollowingTask
        {
            get;
            set;
        }
        public SubTask PrecedingTask
        {
            get;
            set;
        }
        public string FTaskTempFile
        {
            get;
            set;
        }
        public string PTaskTempFile
        {
            get;
            set;
        }

        public Job()
        {
            mf = MainForm.Mf;
            pr = mf.Proc;
        }

        public void PrepareArguments()
        {
            // Arguments ending in -new or -o get the quoted Target appended, e.g. -i a.mp4 -o with
            // Target out.mp4 gives -i a.mp4 -o "out.mp4"; other arguments pass unchanged. A null
            // Arguments throws here.
            if (Arguments.EndsWith("-new") || Arguments.EndsWith("-o"))
                FinalArgument = string.Format("{0} \"{1}\"", Arguments, Target);
            else
                FinalArgument = Arguments;
        }

        public void StartJob(bool readStdErr)
        {
            // Cleared on each run so a job restarted after cancellation is not still reported as
            // canceled.
            Canceled = false;
            pr.SetupProcess(Tool, FinalArgument);

            if (PrecedingTask != null)
                PrecedingTask();

            if (readStdErr)
                pr.StartProcessBeginErr();
            else
                pr.StartProcessBeginOut();

            // Read after the start call returns, so FollowingTask can use ProcessExitCode and
            // ProcessStdErr.
            ProcessExitCode = pr.ExitCode;
            ProcessStdErr = pr.StdError;

            if (FollowingTask != null)
                FollowingTask();
        }

        public void CancelJob()
        {
            Canceled = true;
            pr.CancelProcess();
        }
    }
}
