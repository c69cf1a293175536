/*
 * Runs an external program without a window and captures its redirected output. SetupProcess must
 * be called before each Start method, because it creates the Process they use and resets StdOut
 * and StdError. Each Start method reads one stream to its end synchronously and reads the other
 * asynchronously, so neither pipe can fill up and stall the child. It then waits for exit, stores
 * ExitCode and closes the process. The BeginOut and BeginErr variants forward the asynchronous
 * lines to procDataReceived subscribers.
 */
using System;
using System.Diagnostics;

namespace MP4.tool
{
    public class Proc
    {
        public event DataReceivedEventHandler procDataReceived;
        private Process process;

        public int ExitCode { get; private set; }
        public string StdOut { get; private set; }
        public string StdError { get; private set; }

        public Proc()
        {
        }

        public void SetupProcess(string fileName, string arguments)
        {
            this.process = new Process();
            this.StdOut = string.Empty;
            this.StdError = string.Empty;

            this.process.StartInfo.FileName = fileName;
            this.process.StartInfo.Arguments = arguments;

            this.process.StartInfo.RedirectStandardOutput = true;
            this.process.StartInfo.RedirectStandardError = true;

            // Stream redirection needs UseShellExecute false. CreateNoWindow keeps a console
            // window from appearing.
            this.process.StartInfo.UseShellExecute = false;
            this.process.StartInfo.CreateNoWindow = true;
        }

        public void StartProcessStdOut()
        {
            this.process.Start();
            // Reads to the end before WaitForExit so the child can drain its output instead of
            // blocking on a full pipe. The error stream is drained alongside for the same reason.
            this.process.BeginErrorReadLine();
            this.StdOut = this.process.StandardOutput.ReadToEnd();
            this.process.WaitForExit();
            this.ExitCode = this.process.ExitCode;
            this.process.Close();
        }

        public void StartProcessStdErr()
        {
            this.process.Start();
            // No handler is attached, so stdout is drained and discarded, and StdOut stays empty.
            this.process.BeginOutputReadLine();
            this.StdError = this.process.StandardError.ReadToEnd();
            this.process.WaitForExit();
            this.ExitCode = this.process.ExitCode;
            this.process.Close();
        }

        public void StartProcessBeginOut()
        {
            // The handler must be attached before Start and BeginOutputReadLine, or early lines
            // would reach no subscriber.
            this.process.OutputDataReceived += this.procDataReceived;

            this.process.Start();
            this.process.BeginOutputReadLine();

            // read all standard error
            this.StdError = this.process.StandardError.ReadToEnd();

            this.process.WaitForExit();
            this.ExitCode = this.process.ExitCode;

            // Stops asynchronous reading before Close so no more events are raised for this
            // process.
            this.process.CancelOutputRead();
            this.process.Close();
        }

        public void StartProcessBeginErr()
        {
            this.process.ErrorDataReceived += this.procDataReceived;

            this.process.Start();
            this.process.BeginErrorReadLine();

            // read all standard output
            this.StdOut = this.process.StandardOutput.ReadToEnd();

            this.process.WaitForExit();
            this.ExitCode = this.process.ExitCode;

            this.process.CancelErrorRead();
            this.process.Close();
        }

        public void CancelProcess()
        {
            try
            {
                // Exceptions are swallowed, for example when the process has already exited or no
                // asynchronous output read is running.
                this.process.Kill();
                this.process.CancelOutputRead();
            }
            catch (Exception) { }
        }
    }
}
