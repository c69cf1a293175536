using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    /// <summary>
    /// The program's main window, running its own message loop on a thread of its own, as the
    /// program runs it; and media made with ffmpeg for the tests.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public MainForm Form;
        // What the form's thread threw; the program would show it in an exception dialog.
        public readonly System.Collections.Generic.List<Exception> Errors = new System.Collections.Generic.List<Exception>();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mp4gui-tests-" + Process.GetCurrentProcess().Id);

        public AppFixture()
        {
            Directory.CreateDirectory(Dir);
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
                Form = new MainForm();
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(60000), "the main window did not open");
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
            Directory.Delete(Dir, true);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>Calls a member of the form (private ones too) on the form's thread.</summary>
        public object Call(string method, params object[] args)
        {
            MethodInfo m = typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Ui(() => m.Invoke(Form, args));
        }

        public T Field<T>(string name)
        {
            FieldInfo f = typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Ui(() => (T)f.GetValue(Form));
        }

        /// <summary>Makes a file in the test folder with ffmpeg: the arguments before the output name.</summary>
        public string Media(string name, string ffmpegArgs)
        {
            string path = Path.Combine(Dir, name);
            if (!File.Exists(path))
            {
                Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y " + ffmpegArgs + " \"" + path + "\"") { UseShellExecute = false });
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            return path;
        }

        /// <summary>An H.264 and AAC (language eng) file of 4 s, a key frame each 0.4 s.</summary>
        public string Mp4(string name = "av.mp4")
        {
            return Media(name, "-f lavfi -i testsrc=size=160x120:rate=25:duration=4 -f lavfi -i sine=duration=4 -c:v libx264 -g 10 -c:a aac -metadata:s:a language=eng");
        }

        /// <summary>
        /// Queues the jobs as one entry of an emptied queue and runs it as the program does, through
        /// the queue's start link and worker.
        /// </summary>
        public JobList Run(System.Collections.Generic.List<Job> jobs)
        {
            JobList entry = new JobList(jobs);
            System.Collections.Generic.List<JobList> queue = Field<System.Collections.Generic.List<JobList>>("JobQueue");
            Ui(() => { queue.Clear(); queue.Add(entry); });
            Call("UpdateJobQueueListview");
            RunQueue();
            return entry;
        }

        /// <summary>The file's tracks of one kind, as the program's inspection sees them.</summary>
        public System.Collections.Generic.List<Track> Tracks(string file, StreamType kind, Mode mode = Mode.Mux)
        {
            return new FileInfos(file, mode).Tr.FindAll(t => t.streamType == kind);
        }

        /// <summary>Settings of a new file holding the given tracks, as Create builds them.</summary>
        public DestFileSettings Target(string savePath, params Track[] tracks)
        {
            DestFileSettings df = new DestFileSettings(null);
            df.Ts = new System.Collections.Generic.List<Track>(tracks);
            df.SavePath = savePath;
            return df;
        }

        /// <summary>Starts the job queue with its own handler and waits for the worker to finish.</summary>
        public void RunQueue()
        {
            Call("LinkLblJQstartJobsLinkClicked", null, null);
            WaitIdle();
        }

        public void WaitIdle()
        {
            System.ComponentModel.BackgroundWorker bw = Field<System.ComponentModel.BackgroundWorker>("bw");
            for (int i = 0; i < 1200 && Ui(() => bw.IsBusy); i++)
                Thread.Sleep(100);
            Ui(() => Application.DoEvents());
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
