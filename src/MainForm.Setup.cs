using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MP4.tool
{
    public partial class MainForm : Form
    {
        public static MainForm Mf;

        public MessageLog Log;
        public Proc Proc;

        public string PathMp4box;
        public string PathMkvextract;
        public string PathFlvextract;
        public string PathLsmashMuxer;
        public string PathLsmashRemuxer;
        public string PathTsMuxer;
        public string PathMediaInfoLib;
        public string PathTempMp4tool;

        private List<JobList> JobQueue = new List<JobList>();
        private int tempJQStartIndex, processedcounter, errorcounter, chapterCount;
        private Job tmpJob;
        private string lastProgress, SaveFileCreate, SaveFileCat;
        private bool exiting, toolsMissing;
        // The extract start asks before it overwrites a target, until Continue clears this.
        private bool ExtractConflict = true;

        private List<DestFileSettings> dfs, dfsEx, dfEx, dfsSplit, dfsCat;
        private DestFileSettings df;
        private List<FileInfos> fi;
        private TagForm tagForm;

        private const int TV_FIRST = 0x1100;
        private const int TVM_SETITEM = TV_FIRST + 63;
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        public MainForm()
        {
            Mf = this;
            Log = new MessageLog();
            Proc = new Proc();
            InitializeComponent();

            Log.SendToLog += text => richTextBoxLog.AppendText(text);
            Log.SendToStatus += text => toolStripStatusLabel1.Text = text;
            // Each output line of a running tool reaches the worker's progress as status text.
            Proc.procDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                if (e.Data != null)
                    bw.ReportProgress(-2, e.Data);
            };

            PathMp4box = Path.Combine(Application.StartupPath, "mp4box.exe");
            PathMkvextract = Path.Combine(Application.StartupPath, "mkvextract.exe");
            PathFlvextract = Path.Combine(Application.StartupPath, "flvextractcl.exe");
            PathLsmashMuxer = Path.Combine(Application.StartupPath, "muxer.exe");
            PathLsmashRemuxer = Path.Combine(Application.StartupPath, "remuxer.exe");
            PathTsMuxer = Path.Combine(Application.StartupPath, "tsmuxer.exe");
            PathMediaInfoLib = Path.Combine(Application.StartupPath, "mediainfo.dll");
            PathTempMp4tool = Path.Combine(Path.GetTempPath(), "mp4tool");
            Directory.CreateDirectory(PathTempMp4tool);

            cbLanguage.Items.Add(String.Empty);
            cbLanguage.Items.AddRange(Lang.GetLanguageList(true));
            CheckBoxCreateMp4boxCheckedChanged(this, EventArgs.Empty);

            GetVersionMediaInfo();
            GetVersionMp4box();
            GetVersionLsmash();
            GetVersionMkvextract();
            GetVersionFlvextract();
            GetVersionTsMuxer();
            Log.WriteLog(Log.Separator);
            if (toolsMissing)
                Log.WriteStatus("Some tools are missing, see the log for details.");
        }

        /// <summary>
        /// Hides the check box of a root node, which stands for a file and not for a track.
        /// Where no user32 exists (Mono), the call is absorbed and the box stays.
        /// </summary>
        private void HideCheckBox(TreeView tvw, TreeNode node)
        {
            try
            {
                TVITEM tvi = new TVITEM();
                tvi.hItem = node.Handle;
                tvi.mask = TVIF_STATE;
                tvi.stateMask = TVIS_STATEIMAGEMASK;
                tvi.state = 0;
                SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Empties the temp folder without a word, also from the worker thread; with removeFolder
        /// the folder itself goes too.
        /// </summary>
        private void ClearTemp(bool removeFolder)
        {
            try
            {
                foreach (string file in Directory.GetFiles(PathTempMp4tool))
                    File.Delete(file);
                if (removeFolder)
                    Directory.Delete(PathTempMp4tool, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The shared context menu. ContextMenuOpening picks its items by SourceControl, which
        /// Mono's Show(control, x, y) leaves as it was; this sets it first, as .NET does.
        /// </summary>
        private class SourceContextMenuStrip : ContextMenuStrip
        {
            public SourceContextMenuStrip(IContainer container) : base(container) { }

            public new void Show(Control control, int x, int y)
            {
                MethodInfo setSource = typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.Instance | BindingFlags.NonPublic);
                if (setSource != null)
                    setSource.Invoke(this, new object[] { control });
                base.Show(control, x, y);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            exiting = true;
            if (bw.IsBusy)
            {
                bw.CancelAsync();
                if (tmpJob != null)
                    tmpJob.CancelJob();
            }
            ClearTemp(true);
            base.OnFormClosing(e);
        }
    }
}
