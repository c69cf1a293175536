using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MP4.tool
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.linkLblMuxMp4 = new LinkLabel();
            this.linkLblDemuxMp4 = new LinkLabel();
            this.linkLblDemuxAudioRaw = new LinkLabel();
            this.linkLblDemuxAudioMp4 = new LinkLabel();
            this.linkLblAbout = new LinkLabel();
            this.tabControl1 = new TabControl();
            this.tabPageCreate = new TabPage();
            this.tabPageExtract = new TabPage();
            this.tabPageSplit = new TabPage();
            this.tabPageCat = new TabPage();
            this.tabPageJobQueue = new TabPage();
            this.tabPageLog = new TabPage();
            this.lblWelcomeCreate = new Label();
            this.treeViewCreate = new TreeView();
            this.linkLblCreateAdd = new LinkLabel();
            this.linkLblCreateClear = new LinkLabel();
            this.linkLblCreateUp = new LinkLabel();
            this.linkLblCreateDown = new LinkLabel();
            this.linkLblCreateExpand = new LinkLabel();
            this.linkLblCreateCollapse = new LinkLabel();
            this.groupBoxCreateSettings = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.cbLanguage = new ComboBox();
            this.textBoxDelay = new TextBox();
            this.textBoxTrackName = new TextBox();
            this.cbPAR = new ComboBox();
            this.cbFPS = new ComboBox();
            this.checkBoxCreateIsHeAac = new CheckBox();
            this.groupBoxCreateFileSettings = new GroupBox();
            this.checkBoxCreateMp4box = new CheckBox();
            this.checkBoxCreateLsmash = new CheckBox();
            this.label6 = new Label();
            this.cbBrandName = new ComboBox();
            this.linkLblCreateTags = new LinkLabel();
            this.label7 = new Label();
            this.textBoxCopyRight = new TextBox();
            this.label8 = new Label();
            this.textBoxCmdlnOptions = new TextBox();
            this.groupBoxCreateSave = new GroupBox();
            this.textBoxSaveFileCreate = new TextBox();
            this.linkLblCreateSave = new LinkLabel();
            this.linkLblCreateStartJob = new LinkLabel();
            this.linkLblCreateAddToQueue = new LinkLabel();
            this.linkLblCreateCopyCmdln = new LinkLabel();
            this.lblWelcomeExtract = new Label();
            this.treeViewExtract = new TreeView();
            this.linkLblExtractAdd = new LinkLabel();
            this.linkLblExtractClear = new LinkLabel();
            this.linkLblExtractExpand = new LinkLabel();
            this.linkLblExtractCollapse = new LinkLabel();
            this.groupBoxExtractSettings = new GroupBox();
            this.radioButtonExRaw = new RadioButton();
            this.radioButtonExAvi = new RadioButton();
            this.radioButtonExSingle = new RadioButton();
            this.radioButtonExSrt = new RadioButton();
            this.radioButtonExTtxt = new RadioButton();
            this.groupBoxExtractSave = new GroupBox();
            this.textBoxExtractSavePath = new TextBox();
            this.linkLblExtractSave = new LinkLabel();
            this.panelExtractStart = new Panel();
            this.linkLblExtractStart = new LinkLabel();
            this.linkLblExtractAddToQueue = new LinkLabel();
            this.linkLblExtractCopyCommandline = new LinkLabel();
            this.listViewSplit = new ListView();
            this.linkLblSplitAdd = new LinkLabel();
            this.linkLblSplitClear = new LinkLabel();
            this.groupBoxSplitSettings = new GroupBox();
            this.radioButtonSplitSize = new RadioButton();
            this.numericUpDownSplitSize = new NumericUpDown();
            this.radioButtonSplitChapter = new RadioButton();
            this.comboBoxSplitChapter = new ComboBox();
            this.radioButtonSplitTime = new RadioButton();
            this.comboBoxSplitTime = new ComboBox();
            this.textBoxSplitTime = new TextBox();
            this.groupBoxSplitSave = new GroupBox();
            this.textBoxSplitSave = new TextBox();
            this.linkLblSplitSave = new LinkLabel();
            this.linkLblSplitStart = new LinkLabel();
            this.linkLblSplitAddToQueue = new LinkLabel();
            this.linkLblSplitCopyCommandline = new LinkLabel();
            this.listViewCat = new ListView();
            this.linkLblCatAdd = new LinkLabel();
            this.linkLblCatClear = new LinkLabel();
            this.linkLblCatUp = new LinkLabel();
            this.linkLblCatDown = new LinkLabel();
            this.labelCatInfos = new Label();
            this.groupBoxCatSave = new GroupBox();
            this.textBoxCatSave = new TextBox();
            this.linkLblCatSave = new LinkLabel();
            this.linkLblCatStart = new LinkLabel();
            this.linkLblCatAddToQueue = new LinkLabel();
            this.linkLblCatCopyCommdln = new LinkLabel();
            this.listViewJobQueue = new ListView();
            this.linkLblJQstartJobs = new LinkLabel();
            this.linkLblJQcancelNow = new LinkLabel();
            this.linkLblJQcancelAfterCurr = new LinkLabel();
            this.linkLblJQclear = new LinkLabel();
            this.richTextBoxLog = new RichTextBox();
            this.statusStrip1 = new StatusStrip();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripProgressBar1 = new ToolStripProgressBar();
            this.contextMenu = new SourceContextMenuStrip(this.components);
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.bw = new BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tabPageCreate.SuspendLayout();
            this.tabPageExtract.SuspendLayout();
            this.tabPageSplit.SuspendLayout();
            this.tabPageCat.SuspendLayout();
            this.tabPageJobQueue.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            this.groupBoxCreateSettings.SuspendLayout();
            this.groupBoxCreateFileSettings.SuspendLayout();
            this.groupBoxCreateSave.SuspendLayout();
            this.groupBoxExtractSettings.SuspendLayout();
            this.groupBoxExtractSave.SuspendLayout();
            this.panelExtractStart.SuspendLayout();
            this.groupBoxSplitSettings.SuspendLayout();
            this.groupBoxSplitSave.SuspendLayout();
            this.groupBoxCatSave.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownSplitSize)).BeginInit();
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLblMuxMp4
            // 
            this.linkLblMuxMp4.AutoSize = true;
            this.linkLblMuxMp4.Location = new Point(8, 6);
            this.linkLblMuxMp4.AllowDrop = true;
            this.linkLblMuxMp4.Text = "Mux all to MP4";
            this.linkLblMuxMp4.Name = "linkLblMuxMp4";
            this.linkLblMuxMp4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblMuxMp4LinkClicked);
            this.linkLblMuxMp4.DragEnter += new DragEventHandler(this.LinkLblMuxMp4DragEnter);
            this.linkLblMuxMp4.DragDrop += new DragEventHandler(this.LinkLblMuxMp4DragDrop);
            // 
            // linkLblDemuxMp4
            // 
            this.linkLblDemuxMp4.AutoSize = true;
            this.linkLblDemuxMp4.Location = new Point(158, 6);
            this.linkLblDemuxMp4.AllowDrop = true;
            this.linkLblDemuxMp4.Text = "Extract all tracks";
            this.linkLblDemuxMp4.Name = "linkLblDemuxMp4";
            this.linkLblDemuxMp4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblDemuxMp4LinkClicked);
            this.linkLblDemuxMp4.DragEnter += new DragEventHandler(this.LinkLblDemuxMp4DragEnter);
            this.linkLblDemuxMp4.DragDrop += new DragEventHandler(this.LinkLblDemuxMp4DragDrop);
            // 
            // linkLblDemuxAudioRaw
            // 
            this.linkLblDemuxAudioRaw.AutoSize = true;
            this.linkLblDemuxAudioRaw.Location = new Point(308, 6);
            this.linkLblDemuxAudioRaw.AllowDrop = true;
            this.linkLblDemuxAudioRaw.Text = "Extract audio (raw)";
            this.linkLblDemuxAudioRaw.Name = "linkLblDemuxAudioRaw";
            this.linkLblDemuxAudioRaw.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblDemuxAudioRawLinkClicked);
            this.linkLblDemuxAudioRaw.DragEnter += new DragEventHandler(this.LinkLblDemuxAudioRawDragEnter);
            this.linkLblDemuxAudioRaw.DragDrop += new DragEventHandler(this.LinkLblDemuxAudioRawDragDrop);
            // 
            // linkLblDemuxAudioMp4
            // 
            this.linkLblDemuxAudioMp4.AutoSize = true;
            this.linkLblDemuxAudioMp4.Location = new Point(458, 6);
            this.linkLblDemuxAudioMp4.AllowDrop = true;
            this.linkLblDemuxAudioMp4.Text = "Extract audio (.m4a)";
            this.linkLblDemuxAudioMp4.Name = "linkLblDemuxAudioMp4";
            this.linkLblDemuxAudioMp4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblDemuxAudioMp4LinkClicked);
            this.linkLblDemuxAudioMp4.DragEnter += new DragEventHandler(this.LinkLblDemuxAudioMp4DragEnter);
            this.linkLblDemuxAudioMp4.DragDrop += new DragEventHandler(this.LinkLblDemuxAudioMp4DragDrop);
            // 
            // linkLblAbout
            // 
            this.linkLblAbout.AutoSize = true;
            this.linkLblAbout.Location = new Point(830, 6);
            this.linkLblAbout.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblAbout.Text = "About";
            this.linkLblAbout.Name = "linkLblAbout";
            this.linkLblAbout.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblAboutLinkClicked);
            // 
            // tabControl1
            // 
            this.tabControl1.AllowDrop = true;
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tabControl1.Location = new Point(4, 26);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(872, 570);
            this.tabControl1.Controls.Add(this.tabPageCreate);
            this.tabControl1.Controls.Add(this.tabPageExtract);
            this.tabControl1.Controls.Add(this.tabPageSplit);
            this.tabControl1.Controls.Add(this.tabPageCat);
            this.tabControl1.Controls.Add(this.tabPageJobQueue);
            this.tabControl1.Controls.Add(this.tabPageLog);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.DragEnter += new DragEventHandler(this.TabControl1DragEnter);
            // 
            // tabPageCreate
            // 
            this.tabPageCreate.AllowDrop = true;
            this.tabPageCreate.Padding = new Padding(3);
            this.tabPageCreate.Size = new Size(864, 544);
            this.tabPageCreate.Text = "Create";
            this.tabPageCreate.UseVisualStyleBackColor = true;
            this.tabPageCreate.Controls.Add(this.lblWelcomeCreate);
            this.tabPageCreate.Controls.Add(this.treeViewCreate);
            this.tabPageCreate.Controls.Add(this.linkLblCreateAdd);
            this.tabPageCreate.Controls.Add(this.linkLblCreateClear);
            this.tabPageCreate.Controls.Add(this.linkLblCreateUp);
            this.tabPageCreate.Controls.Add(this.linkLblCreateDown);
            this.tabPageCreate.Controls.Add(this.linkLblCreateExpand);
            this.tabPageCreate.Controls.Add(this.linkLblCreateCollapse);
            this.tabPageCreate.Controls.Add(this.groupBoxCreateSettings);
            this.tabPageCreate.Controls.Add(this.groupBoxCreateFileSettings);
            this.tabPageCreate.Controls.Add(this.groupBoxCreateSave);
            this.tabPageCreate.Name = "tabPageCreate";
            this.tabPageCreate.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // tabPageExtract
            // 
            this.tabPageExtract.AllowDrop = true;
            this.tabPageExtract.Padding = new Padding(3);
            this.tabPageExtract.Size = new Size(864, 544);
            this.tabPageExtract.Text = "Extract";
            this.tabPageExtract.UseVisualStyleBackColor = true;
            this.tabPageExtract.Controls.Add(this.lblWelcomeExtract);
            this.tabPageExtract.Controls.Add(this.treeViewExtract);
            this.tabPageExtract.Controls.Add(this.linkLblExtractAdd);
            this.tabPageExtract.Controls.Add(this.linkLblExtractClear);
            this.tabPageExtract.Controls.Add(this.linkLblExtractExpand);
            this.tabPageExtract.Controls.Add(this.linkLblExtractCollapse);
            this.tabPageExtract.Controls.Add(this.groupBoxExtractSettings);
            this.tabPageExtract.Controls.Add(this.groupBoxExtractSave);
            this.tabPageExtract.Controls.Add(this.panelExtractStart);
            this.tabPageExtract.Name = "tabPageExtract";
            this.tabPageExtract.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // tabPageSplit
            // 
            this.tabPageSplit.AllowDrop = true;
            this.tabPageSplit.Padding = new Padding(3);
            this.tabPageSplit.Size = new Size(864, 544);
            this.tabPageSplit.Text = "Split";
            this.tabPageSplit.UseVisualStyleBackColor = true;
            this.tabPageSplit.Controls.Add(this.listViewSplit);
            this.tabPageSplit.Controls.Add(this.linkLblSplitAdd);
            this.tabPageSplit.Controls.Add(this.linkLblSplitClear);
            this.tabPageSplit.Controls.Add(this.groupBoxSplitSettings);
            this.tabPageSplit.Controls.Add(this.groupBoxSplitSave);
            this.tabPageSplit.Controls.Add(this.linkLblSplitStart);
            this.tabPageSplit.Controls.Add(this.linkLblSplitAddToQueue);
            this.tabPageSplit.Controls.Add(this.linkLblSplitCopyCommandline);
            this.tabPageSplit.Name = "tabPageSplit";
            this.tabPageSplit.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // tabPageCat
            // 
            this.tabPageCat.AllowDrop = true;
            this.tabPageCat.Padding = new Padding(3);
            this.tabPageCat.Size = new Size(864, 544);
            this.tabPageCat.Text = "Join";
            this.tabPageCat.UseVisualStyleBackColor = true;
            this.tabPageCat.Controls.Add(this.listViewCat);
            this.tabPageCat.Controls.Add(this.linkLblCatAdd);
            this.tabPageCat.Controls.Add(this.linkLblCatClear);
            this.tabPageCat.Controls.Add(this.linkLblCatUp);
            this.tabPageCat.Controls.Add(this.linkLblCatDown);
            this.tabPageCat.Controls.Add(this.labelCatInfos);
            this.tabPageCat.Controls.Add(this.groupBoxCatSave);
            this.tabPageCat.Controls.Add(this.linkLblCatStart);
            this.tabPageCat.Controls.Add(this.linkLblCatAddToQueue);
            this.tabPageCat.Controls.Add(this.linkLblCatCopyCommdln);
            this.tabPageCat.Name = "tabPageCat";
            this.tabPageCat.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // tabPageJobQueue
            // 
            this.tabPageJobQueue.AllowDrop = true;
            this.tabPageJobQueue.Padding = new Padding(3);
            this.tabPageJobQueue.Size = new Size(864, 544);
            this.tabPageJobQueue.Text = "Job queue";
            this.tabPageJobQueue.UseVisualStyleBackColor = true;
            this.tabPageJobQueue.Controls.Add(this.listViewJobQueue);
            this.tabPageJobQueue.Controls.Add(this.linkLblJQstartJobs);
            this.tabPageJobQueue.Controls.Add(this.linkLblJQcancelNow);
            this.tabPageJobQueue.Controls.Add(this.linkLblJQcancelAfterCurr);
            this.tabPageJobQueue.Controls.Add(this.linkLblJQclear);
            this.tabPageJobQueue.Name = "tabPageJobQueue";
            this.tabPageJobQueue.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // tabPageLog
            // 
            this.tabPageLog.AllowDrop = true;
            this.tabPageLog.Padding = new Padding(3);
            this.tabPageLog.Size = new Size(864, 544);
            this.tabPageLog.Text = "Log";
            this.tabPageLog.UseVisualStyleBackColor = true;
            this.tabPageLog.Controls.Add(this.richTextBoxLog);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.DragEnter += new DragEventHandler(this.TabPagesDragEnter);
            // 
            // lblWelcomeCreate
            // 
            this.lblWelcomeCreate.AutoSize = true;
            this.lblWelcomeCreate.BackColor = SystemColors.Window;
            this.lblWelcomeCreate.Location = new Point(20, 20);
            this.lblWelcomeCreate.Text = "Drop files here or use \"Add files\" to choose the tracks to mux into a new MP4.";
            this.lblWelcomeCreate.Name = "lblWelcomeCreate";
            // 
            // treeViewCreate
            // 
            this.treeViewCreate.AllowDrop = true;
            this.treeViewCreate.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.treeViewCreate.CheckBoxes = true;
            this.treeViewCreate.ContextMenuStrip = this.contextMenu;
            this.treeViewCreate.HideSelection = false;
            this.treeViewCreate.Location = new Point(6, 6);
            this.treeViewCreate.ShowNodeToolTips = true;
            this.treeViewCreate.Size = new Size(560, 300);
            this.treeViewCreate.Name = "treeViewCreate";
            this.treeViewCreate.AfterSelect += new TreeViewEventHandler(this.TreeViewCreateAfterSelect);
            this.treeViewCreate.BeforeCheck += new TreeViewCancelEventHandler(this.TreeViewCreateBeforeCheck);
            this.treeViewCreate.AfterCheck += new TreeViewEventHandler(this.TreeViewCreateAfterCheck);
            this.treeViewCreate.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.TreeViewCreateNodeMouseClick);
            this.treeViewCreate.DragEnter += new DragEventHandler(this.TreeViewCreateDragEnter);
            this.treeViewCreate.DragDrop += new DragEventHandler(this.TreeViewCreateDragDrop);
            // 
            // linkLblCreateAdd
            // 
            this.linkLblCreateAdd.AutoSize = true;
            this.linkLblCreateAdd.Location = new Point(576, 6);
            this.linkLblCreateAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateAdd.Text = "Add files";
            this.linkLblCreateAdd.Name = "linkLblCreateAdd";
            this.linkLblCreateAdd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateAddLinkClicked);
            // 
            // linkLblCreateClear
            // 
            this.linkLblCreateClear.AutoSize = true;
            this.linkLblCreateClear.Location = new Point(576, 26);
            this.linkLblCreateClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateClear.Text = "Clear";
            this.linkLblCreateClear.Name = "linkLblCreateClear";
            this.linkLblCreateClear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateClearLinkClicked);
            // 
            // linkLblCreateUp
            // 
            this.linkLblCreateUp.AutoSize = true;
            this.linkLblCreateUp.Location = new Point(576, 46);
            this.linkLblCreateUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateUp.Text = "Move up";
            this.linkLblCreateUp.Enabled = false;
            this.linkLblCreateUp.Name = "linkLblCreateUp";
            this.linkLblCreateUp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateUpLinkClicked);
            // 
            // linkLblCreateDown
            // 
            this.linkLblCreateDown.AutoSize = true;
            this.linkLblCreateDown.Location = new Point(576, 66);
            this.linkLblCreateDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateDown.Text = "Move down";
            this.linkLblCreateDown.Enabled = false;
            this.linkLblCreateDown.Name = "linkLblCreateDown";
            this.linkLblCreateDown.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateDownLinkClicked);
            // 
            // linkLblCreateExpand
            // 
            this.linkLblCreateExpand.AutoSize = true;
            this.linkLblCreateExpand.Location = new Point(576, 86);
            this.linkLblCreateExpand.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateExpand.Text = "Expand all";
            this.linkLblCreateExpand.Name = "linkLblCreateExpand";
            this.linkLblCreateExpand.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateExpandLinkClicked);
            // 
            // linkLblCreateCollapse
            // 
            this.linkLblCreateCollapse.AutoSize = true;
            this.linkLblCreateCollapse.Location = new Point(576, 106);
            this.linkLblCreateCollapse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCreateCollapse.Text = "Collapse all";
            this.linkLblCreateCollapse.Name = "linkLblCreateCollapse";
            this.linkLblCreateCollapse.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateCollapseLinkClicked);
            // 
            // groupBoxCreateSettings
            // 
            this.groupBoxCreateSettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBoxCreateSettings.Enabled = false;
            this.groupBoxCreateSettings.Location = new Point(576, 130);
            this.groupBoxCreateSettings.Size = new Size(280, 176);
            this.groupBoxCreateSettings.Text = "Track settings";
            this.groupBoxCreateSettings.Controls.Add(this.label1);
            this.groupBoxCreateSettings.Controls.Add(this.label2);
            this.groupBoxCreateSettings.Controls.Add(this.label3);
            this.groupBoxCreateSettings.Controls.Add(this.label4);
            this.groupBoxCreateSettings.Controls.Add(this.label5);
            this.groupBoxCreateSettings.Controls.Add(this.cbLanguage);
            this.groupBoxCreateSettings.Controls.Add(this.textBoxDelay);
            this.groupBoxCreateSettings.Controls.Add(this.textBoxTrackName);
            this.groupBoxCreateSettings.Controls.Add(this.cbPAR);
            this.groupBoxCreateSettings.Controls.Add(this.cbFPS);
            this.groupBoxCreateSettings.Controls.Add(this.checkBoxCreateIsHeAac);
            this.groupBoxCreateSettings.Name = "groupBoxCreateSettings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 22);
            this.label1.Text = "Language";
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 48);
            this.label2.Text = "Delay (ms)";
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 74);
            this.label3.Text = "Name";
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(8, 100);
            this.label4.Text = "PAR";
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(8, 126);
            this.label5.Text = "FPS";
            this.label5.Name = "label5";
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLanguage.Location = new Point(80, 19);
            this.cbLanguage.Size = new Size(190, 21);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.SelectionChangeCommitted += new System.EventHandler(this.CbLanguageSelectionChangeCommitted);
            // 
            // textBoxDelay
            // 
            this.textBoxDelay.Location = new Point(80, 45);
            this.textBoxDelay.Size = new Size(80, 20);
            this.textBoxDelay.Name = "textBoxDelay";
            this.textBoxDelay.KeyPress += new KeyPressEventHandler(this.TextBoxDelayKeyPress);
            this.textBoxDelay.TextChanged += new System.EventHandler(this.TextBoxDelayTextChanged);
            // 
            // textBoxTrackName
            // 
            this.textBoxTrackName.Location = new Point(80, 71);
            this.textBoxTrackName.Size = new Size(190, 20);
            this.textBoxTrackName.Name = "textBoxTrackName";
            this.textBoxTrackName.TextChanged += new System.EventHandler(this.TextBoxTrackNameTextChanged);
            // 
            // cbPAR
            // 
            this.cbPAR.Items.AddRange(new System.Object[] {
            "", "1:1", "12:11      (PAL 4:3)", "10:11      (NTSC 4:3)", "16:11      (PAL 16:9)", "40:33      (NTSC 16:9)"});
            this.cbPAR.Location = new Point(80, 97);
            this.cbPAR.Size = new Size(190, 21);
            this.cbPAR.Name = "cbPAR";
            this.cbPAR.KeyPress += new KeyPressEventHandler(this.CbPARKeyPress);
            this.cbPAR.SelectionChangeCommitted += new System.EventHandler(this.CbPARSelectionChangeCommitted);
            this.cbPAR.TextUpdate += new System.EventHandler(this.CbPARTextUpdate);
            // 
            // cbFPS
            // 
            this.cbFPS.Items.AddRange(new System.Object[] {
            "", "23.976", "24", "25", "29.97", "30", "50", "59.94", "60"});
            this.cbFPS.Location = new Point(80, 123);
            this.cbFPS.Size = new Size(100, 21);
            this.cbFPS.Name = "cbFPS";
            this.cbFPS.KeyPress += new KeyPressEventHandler(this.CbFPSKeyPress);
            this.cbFPS.SelectionChangeCommitted += new System.EventHandler(this.CbFPSSelectionChangeCommitted);
            this.cbFPS.TextUpdate += new System.EventHandler(this.CbFPSTextUpdate);
            // 
            // checkBoxCreateIsHeAac
            // 
            this.checkBoxCreateIsHeAac.AutoSize = true;
            this.checkBoxCreateIsHeAac.Location = new Point(80, 150);
            this.checkBoxCreateIsHeAac.Text = "HE-AAC (SBR)";
            this.checkBoxCreateIsHeAac.Name = "checkBoxCreateIsHeAac";
            this.checkBoxCreateIsHeAac.CheckedChanged += new System.EventHandler(this.CheckBoxCreateIsHeAacCheckedChanged);
            // 
            // groupBoxCreateFileSettings
            // 
            this.groupBoxCreateFileSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxCreateFileSettings.Enabled = false;
            this.groupBoxCreateFileSettings.Location = new Point(6, 312);
            this.groupBoxCreateFileSettings.Size = new Size(850, 104);
            this.groupBoxCreateFileSettings.Text = "File settings";
            this.groupBoxCreateFileSettings.Controls.Add(this.checkBoxCreateMp4box);
            this.groupBoxCreateFileSettings.Controls.Add(this.checkBoxCreateLsmash);
            this.groupBoxCreateFileSettings.Controls.Add(this.label6);
            this.groupBoxCreateFileSettings.Controls.Add(this.cbBrandName);
            this.groupBoxCreateFileSettings.Controls.Add(this.linkLblCreateTags);
            this.groupBoxCreateFileSettings.Controls.Add(this.label7);
            this.groupBoxCreateFileSettings.Controls.Add(this.textBoxCopyRight);
            this.groupBoxCreateFileSettings.Controls.Add(this.label8);
            this.groupBoxCreateFileSettings.Controls.Add(this.textBoxCmdlnOptions);
            this.groupBoxCreateFileSettings.Name = "groupBoxCreateFileSettings";
            // 
            // checkBoxCreateMp4box
            // 
            this.checkBoxCreateMp4box.AutoSize = true;
            this.checkBoxCreateMp4box.Checked = true;
            this.checkBoxCreateMp4box.CheckState = CheckState.Checked;
            this.checkBoxCreateMp4box.Location = new Point(10, 20);
            this.checkBoxCreateMp4box.Text = "use MP4Box";
            this.checkBoxCreateMp4box.Name = "checkBoxCreateMp4box";
            this.checkBoxCreateMp4box.CheckedChanged += new System.EventHandler(this.CheckBoxCreateMp4boxCheckedChanged);
            // 
            // checkBoxCreateLsmash
            // 
            this.checkBoxCreateLsmash.AutoSize = true;
            this.checkBoxCreateLsmash.Location = new Point(120, 20);
            this.checkBoxCreateLsmash.Text = "use L-SMASH";
            this.checkBoxCreateLsmash.ThreeState = true;
            this.checkBoxCreateLsmash.Name = "checkBoxCreateLsmash";
            this.checkBoxCreateLsmash.CheckStateChanged += new System.EventHandler(this.CheckBoxCreateLsmashCheckStateChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(340, 22);
            this.label6.Text = "Brand";
            this.label6.Name = "label6";
            // 
            // cbBrandName
            // 
            this.cbBrandName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBrandName.Location = new Point(400, 18);
            this.cbBrandName.Size = new Size(180, 21);
            this.cbBrandName.Name = "cbBrandName";
            this.cbBrandName.SelectionChangeCommitted += new System.EventHandler(this.CbBrandNameSelectionChangeCommitted);
            // 
            // linkLblCreateTags
            // 
            this.linkLblCreateTags.AutoSize = true;
            this.linkLblCreateTags.Location = new Point(600, 22);
            this.linkLblCreateTags.Text = "Tags...";
            this.linkLblCreateTags.Name = "linkLblCreateTags";
            this.linkLblCreateTags.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateTagsLinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(10, 50);
            this.label7.Text = "Copyright";
            this.label7.Name = "label7";
            // 
            // textBoxCopyRight
            // 
            this.textBoxCopyRight.Location = new Point(120, 47);
            this.textBoxCopyRight.Size = new Size(460, 20);
            this.textBoxCopyRight.Name = "textBoxCopyRight";
            this.textBoxCopyRight.TextChanged += new System.EventHandler(this.TextBoxCopyRightTextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(10, 76);
            this.label8.Text = "Extra options";
            this.label8.Name = "label8";
            // 
            // textBoxCmdlnOptions
            // 
            this.textBoxCmdlnOptions.Location = new Point(120, 73);
            this.textBoxCmdlnOptions.Size = new Size(460, 20);
            this.textBoxCmdlnOptions.Name = "textBoxCmdlnOptions";
            this.textBoxCmdlnOptions.TextChanged += new System.EventHandler(this.TextBoxCmdlnOptionsTextChanged);
            // 
            // groupBoxCreateSave
            // 
            this.groupBoxCreateSave.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxCreateSave.Enabled = false;
            this.groupBoxCreateSave.Location = new Point(6, 422);
            this.groupBoxCreateSave.Size = new Size(850, 80);
            this.groupBoxCreateSave.Text = "Target";
            this.groupBoxCreateSave.Controls.Add(this.textBoxSaveFileCreate);
            this.groupBoxCreateSave.Controls.Add(this.linkLblCreateSave);
            this.groupBoxCreateSave.Controls.Add(this.linkLblCreateStartJob);
            this.groupBoxCreateSave.Controls.Add(this.linkLblCreateAddToQueue);
            this.groupBoxCreateSave.Controls.Add(this.linkLblCreateCopyCmdln);
            this.groupBoxCreateSave.Name = "groupBoxCreateSave";
            // 
            // textBoxSaveFileCreate
            // 
            this.textBoxSaveFileCreate.Location = new Point(10, 20);
            this.textBoxSaveFileCreate.Size = new Size(740, 20);
            this.textBoxSaveFileCreate.Name = "textBoxSaveFileCreate";
            this.textBoxSaveFileCreate.TextChanged += new System.EventHandler(this.TextBoxSaveFileCreateTextChanged);
            // 
            // linkLblCreateSave
            // 
            this.linkLblCreateSave.AutoSize = true;
            this.linkLblCreateSave.Location = new Point(760, 23);
            this.linkLblCreateSave.Text = "Browse...";
            this.linkLblCreateSave.Name = "linkLblCreateSave";
            this.linkLblCreateSave.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateSaveLinkClicked);
            // 
            // linkLblCreateStartJob
            // 
            this.linkLblCreateStartJob.AutoSize = true;
            this.linkLblCreateStartJob.Location = new Point(10, 52);
            this.linkLblCreateStartJob.Text = "Start";
            this.linkLblCreateStartJob.Name = "linkLblCreateStartJob";
            this.linkLblCreateStartJob.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateStartJobLinkClicked);
            // 
            // linkLblCreateAddToQueue
            // 
            this.linkLblCreateAddToQueue.AutoSize = true;
            this.linkLblCreateAddToQueue.Location = new Point(90, 52);
            this.linkLblCreateAddToQueue.Text = "Add to queue";
            this.linkLblCreateAddToQueue.Name = "linkLblCreateAddToQueue";
            this.linkLblCreateAddToQueue.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateAddToQueueLinkClicked);
            // 
            // linkLblCreateCopyCmdln
            // 
            this.linkLblCreateCopyCmdln.AutoSize = true;
            this.linkLblCreateCopyCmdln.Location = new Point(200, 52);
            this.linkLblCreateCopyCmdln.Text = "Copy command lines";
            this.linkLblCreateCopyCmdln.Name = "linkLblCreateCopyCmdln";
            this.linkLblCreateCopyCmdln.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCreateCopyCmdlnLinkClicked);
            // 
            // lblWelcomeExtract
            // 
            this.lblWelcomeExtract.AutoSize = true;
            this.lblWelcomeExtract.BackColor = SystemColors.Window;
            this.lblWelcomeExtract.Location = new Point(20, 20);
            this.lblWelcomeExtract.Text = "Drop files here or use \"Add files\" to choose the tracks to extract.";
            this.lblWelcomeExtract.Name = "lblWelcomeExtract";
            // 
            // treeViewExtract
            // 
            this.treeViewExtract.AllowDrop = true;
            this.treeViewExtract.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.treeViewExtract.CheckBoxes = true;
            this.treeViewExtract.ContextMenuStrip = this.contextMenu;
            this.treeViewExtract.HideSelection = false;
            this.treeViewExtract.Location = new Point(6, 6);
            this.treeViewExtract.Size = new Size(560, 400);
            this.treeViewExtract.Name = "treeViewExtract";
            this.treeViewExtract.AfterSelect += new TreeViewEventHandler(this.TreeViewExtractAfterSelect);
            this.treeViewExtract.AfterCheck += new TreeViewEventHandler(this.TreeViewExtractAfterCheck);
            this.treeViewExtract.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.TreeViewExtractNodeMouseClick);
            this.treeViewExtract.DragEnter += new DragEventHandler(this.TreeViewExtractDragEnter);
            this.treeViewExtract.DragDrop += new DragEventHandler(this.TreeViewExtractDragDrop);
            // 
            // linkLblExtractAdd
            // 
            this.linkLblExtractAdd.AutoSize = true;
            this.linkLblExtractAdd.Location = new Point(576, 6);
            this.linkLblExtractAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblExtractAdd.Text = "Add files";
            this.linkLblExtractAdd.Name = "linkLblExtractAdd";
            this.linkLblExtractAdd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractAddLinkClicked);
            // 
            // linkLblExtractClear
            // 
            this.linkLblExtractClear.AutoSize = true;
            this.linkLblExtractClear.Location = new Point(576, 26);
            this.linkLblExtractClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblExtractClear.Text = "Clear";
            this.linkLblExtractClear.Name = "linkLblExtractClear";
            this.linkLblExtractClear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractClearLinkClicked);
            // 
            // linkLblExtractExpand
            // 
            this.linkLblExtractExpand.AutoSize = true;
            this.linkLblExtractExpand.Location = new Point(576, 46);
            this.linkLblExtractExpand.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblExtractExpand.Text = "Expand all";
            this.linkLblExtractExpand.Name = "linkLblExtractExpand";
            this.linkLblExtractExpand.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractExpandLinkClicked);
            // 
            // linkLblExtractCollapse
            // 
            this.linkLblExtractCollapse.AutoSize = true;
            this.linkLblExtractCollapse.Location = new Point(576, 66);
            this.linkLblExtractCollapse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblExtractCollapse.Text = "Collapse all";
            this.linkLblExtractCollapse.Name = "linkLblExtractCollapse";
            this.linkLblExtractCollapse.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractCollapseLinkClicked);
            // 
            // groupBoxExtractSettings
            // 
            this.groupBoxExtractSettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBoxExtractSettings.Enabled = false;
            this.groupBoxExtractSettings.Location = new Point(576, 100);
            this.groupBoxExtractSettings.Size = new Size(280, 150);
            this.groupBoxExtractSettings.Text = "Extract as";
            this.groupBoxExtractSettings.Controls.Add(this.radioButtonExRaw);
            this.groupBoxExtractSettings.Controls.Add(this.radioButtonExAvi);
            this.groupBoxExtractSettings.Controls.Add(this.radioButtonExSingle);
            this.groupBoxExtractSettings.Controls.Add(this.radioButtonExSrt);
            this.groupBoxExtractSettings.Controls.Add(this.radioButtonExTtxt);
            this.groupBoxExtractSettings.Name = "groupBoxExtractSettings";
            // 
            // radioButtonExRaw
            // 
            this.radioButtonExRaw.AutoSize = true;
            this.radioButtonExRaw.Location = new Point(12, 20);
            this.radioButtonExRaw.Text = "Raw stream";
            this.radioButtonExRaw.Name = "radioButtonExRaw";
            this.radioButtonExRaw.CheckedChanged += new System.EventHandler(this.RadioButtonExRawCheckedChanged);
            // 
            // radioButtonExAvi
            // 
            this.radioButtonExAvi.AutoSize = true;
            this.radioButtonExAvi.Location = new Point(12, 44);
            this.radioButtonExAvi.Text = "AVI";
            this.radioButtonExAvi.Name = "radioButtonExAvi";
            this.radioButtonExAvi.CheckedChanged += new System.EventHandler(this.RadioButtonExAviCheckedChanged);
            // 
            // radioButtonExSingle
            // 
            this.radioButtonExSingle.AutoSize = true;
            this.radioButtonExSingle.Location = new Point(12, 68);
            this.radioButtonExSingle.Text = "Single track MP4";
            this.radioButtonExSingle.Name = "radioButtonExSingle";
            this.radioButtonExSingle.CheckedChanged += new System.EventHandler(this.RadioButtonExSingleCheckedChanged);
            // 
            // radioButtonExSrt
            // 
            this.radioButtonExSrt.AutoSize = true;
            this.radioButtonExSrt.Location = new Point(12, 92);
            this.radioButtonExSrt.Text = "SRT subtitles";
            this.radioButtonExSrt.Name = "radioButtonExSrt";
            this.radioButtonExSrt.CheckedChanged += new System.EventHandler(this.RadioButtonExSrtCheckedChanged);
            // 
            // radioButtonExTtxt
            // 
            this.radioButtonExTtxt.AutoSize = true;
            this.radioButtonExTtxt.Location = new Point(12, 116);
            this.radioButtonExTtxt.Text = "TTXT subtitles";
            this.radioButtonExTtxt.Name = "radioButtonExTtxt";
            this.radioButtonExTtxt.CheckedChanged += new System.EventHandler(this.RadioButtonExTtxtCheckedChanged);
            // 
            // groupBoxExtractSave
            // 
            this.groupBoxExtractSave.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxExtractSave.Enabled = false;
            this.groupBoxExtractSave.Location = new Point(6, 412);
            this.groupBoxExtractSave.Size = new Size(850, 52);
            this.groupBoxExtractSave.Text = "Save to folder";
            this.groupBoxExtractSave.Controls.Add(this.textBoxExtractSavePath);
            this.groupBoxExtractSave.Controls.Add(this.linkLblExtractSave);
            this.groupBoxExtractSave.Name = "groupBoxExtractSave";
            // 
            // textBoxExtractSavePath
            // 
            this.textBoxExtractSavePath.Location = new Point(10, 20);
            this.textBoxExtractSavePath.Size = new Size(740, 20);
            this.textBoxExtractSavePath.Name = "textBoxExtractSavePath";
            this.textBoxExtractSavePath.TextChanged += new System.EventHandler(this.TextBoxExtractSavePathTextChanged);
            // 
            // linkLblExtractSave
            // 
            this.linkLblExtractSave.AutoSize = true;
            this.linkLblExtractSave.Location = new Point(760, 23);
            this.linkLblExtractSave.Text = "Browse...";
            this.linkLblExtractSave.Name = "linkLblExtractSave";
            this.linkLblExtractSave.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractSaveLinkClicked);
            // 
            // panelExtractStart
            // 
            this.panelExtractStart.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.panelExtractStart.Location = new Point(6, 468);
            this.panelExtractStart.Size = new Size(500, 30);
            this.panelExtractStart.Controls.Add(this.linkLblExtractStart);
            this.panelExtractStart.Controls.Add(this.linkLblExtractAddToQueue);
            this.panelExtractStart.Controls.Add(this.linkLblExtractCopyCommandline);
            this.panelExtractStart.Name = "panelExtractStart";
            // 
            // linkLblExtractStart
            // 
            this.linkLblExtractStart.AutoSize = true;
            this.linkLblExtractStart.Location = new Point(10, 6);
            this.linkLblExtractStart.Text = "Start";
            this.linkLblExtractStart.Name = "linkLblExtractStart";
            this.linkLblExtractStart.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractStartLinkClicked);
            // 
            // linkLblExtractAddToQueue
            // 
            this.linkLblExtractAddToQueue.AutoSize = true;
            this.linkLblExtractAddToQueue.Location = new Point(90, 6);
            this.linkLblExtractAddToQueue.Text = "Add to queue";
            this.linkLblExtractAddToQueue.Name = "linkLblExtractAddToQueue";
            this.linkLblExtractAddToQueue.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractAddToQueueLinkClicked);
            // 
            // linkLblExtractCopyCommandline
            // 
            this.linkLblExtractCopyCommandline.AutoSize = true;
            this.linkLblExtractCopyCommandline.Location = new Point(200, 6);
            this.linkLblExtractCopyCommandline.Text = "Copy command lines";
            this.linkLblExtractCopyCommandline.Name = "linkLblExtractCopyCommandline";
            this.linkLblExtractCopyCommandline.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblExtractCopyCommandlineLinkClicked);
            // 
            // listViewSplit
            // 
            this.listViewSplit.AllowDrop = true;
            this.listViewSplit.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listViewSplit.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1, this.columnHeader6, this.columnHeader7});
            this.listViewSplit.ContextMenuStrip = this.contextMenu;
            this.listViewSplit.FullRowSelect = true;
            this.listViewSplit.HideSelection = false;
            this.listViewSplit.Location = new Point(6, 6);
            this.listViewSplit.MultiSelect = false;
            this.listViewSplit.Size = new Size(740, 220);
            this.listViewSplit.UseCompatibleStateImageBehavior = false;
            this.listViewSplit.View = View.Details;
            this.listViewSplit.Name = "listViewSplit";
            this.listViewSplit.SelectedIndexChanged += new System.EventHandler(this.ListViewSplitSelectedIndexChanged);
            this.listViewSplit.DragEnter += new DragEventHandler(this.ListViewSplitDragEnter);
            this.listViewSplit.DragDrop += new DragEventHandler(this.ListViewSplitDragDrop);
            // 
            // linkLblSplitAdd
            // 
            this.linkLblSplitAdd.AutoSize = true;
            this.linkLblSplitAdd.Location = new Point(756, 6);
            this.linkLblSplitAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblSplitAdd.Text = "Add files";
            this.linkLblSplitAdd.Name = "linkLblSplitAdd";
            this.linkLblSplitAdd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitAddLinkClicked);
            // 
            // linkLblSplitClear
            // 
            this.linkLblSplitClear.AutoSize = true;
            this.linkLblSplitClear.Location = new Point(756, 26);
            this.linkLblSplitClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblSplitClear.Text = "Clear";
            this.linkLblSplitClear.Name = "linkLblSplitClear";
            this.linkLblSplitClear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitClearLinkClicked);
            // 
            // groupBoxSplitSettings
            // 
            this.groupBoxSplitSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxSplitSettings.Enabled = false;
            this.groupBoxSplitSettings.Location = new Point(6, 232);
            this.groupBoxSplitSettings.Size = new Size(850, 112);
            this.groupBoxSplitSettings.Text = "Split settings";
            this.groupBoxSplitSettings.Controls.Add(this.radioButtonSplitSize);
            this.groupBoxSplitSettings.Controls.Add(this.numericUpDownSplitSize);
            this.groupBoxSplitSettings.Controls.Add(this.radioButtonSplitChapter);
            this.groupBoxSplitSettings.Controls.Add(this.comboBoxSplitChapter);
            this.groupBoxSplitSettings.Controls.Add(this.radioButtonSplitTime);
            this.groupBoxSplitSettings.Controls.Add(this.comboBoxSplitTime);
            this.groupBoxSplitSettings.Controls.Add(this.textBoxSplitTime);
            this.groupBoxSplitSettings.Name = "groupBoxSplitSettings";
            // 
            // radioButtonSplitSize
            // 
            this.radioButtonSplitSize.AutoSize = true;
            this.radioButtonSplitSize.Location = new Point(12, 20);
            this.radioButtonSplitSize.Text = "by size (MB)";
            this.radioButtonSplitSize.Name = "radioButtonSplitSize";
            this.radioButtonSplitSize.CheckedChanged += new System.EventHandler(this.RadioButtonSplitSizeCheckedChanged);
            // 
            // numericUpDownSplitSize
            // 
            this.numericUpDownSplitSize.Location = new Point(140, 18);
            this.numericUpDownSplitSize.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownSplitSize.Size = new Size(100, 20);
            this.numericUpDownSplitSize.Name = "numericUpDownSplitSize";
            this.numericUpDownSplitSize.ValueChanged += new System.EventHandler(this.NumericUpDownSplitSizeValueChanged);
            // 
            // radioButtonSplitChapter
            // 
            this.radioButtonSplitChapter.AutoSize = true;
            this.radioButtonSplitChapter.Location = new Point(12, 48);
            this.radioButtonSplitChapter.Text = "by chapter";
            this.radioButtonSplitChapter.Name = "radioButtonSplitChapter";
            this.radioButtonSplitChapter.CheckedChanged += new System.EventHandler(this.RadioButtonSplitChapterCheckedChanged);
            // 
            // comboBoxSplitChapter
            // 
            this.comboBoxSplitChapter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSplitChapter.Location = new Point(140, 46);
            this.comboBoxSplitChapter.Size = new Size(400, 21);
            this.comboBoxSplitChapter.Name = "comboBoxSplitChapter";
            this.comboBoxSplitChapter.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSplitChapterSelectedIndexChanged);
            // 
            // radioButtonSplitTime
            // 
            this.radioButtonSplitTime.AutoSize = true;
            this.radioButtonSplitTime.Location = new Point(12, 78);
            this.radioButtonSplitTime.Text = "by time";
            this.radioButtonSplitTime.Name = "radioButtonSplitTime";
            this.radioButtonSplitTime.CheckedChanged += new System.EventHandler(this.RadioButtonSplitTimeCheckedChanged);
            // 
            // comboBoxSplitTime
            // 
            this.comboBoxSplitTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSplitTime.Items.AddRange(new System.Object[] {
            "Choose option...", "Time index (parts of the same length)", "Time spans", "Timestamps"});
            this.comboBoxSplitTime.Location = new Point(140, 76);
            this.comboBoxSplitTime.Size = new Size(240, 21);
            this.comboBoxSplitTime.Name = "comboBoxSplitTime";
            this.comboBoxSplitTime.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSplitTimeSelectedIndexChanged);
            // 
            // textBoxSplitTime
            // 
            this.textBoxSplitTime.Enabled = false;
            this.textBoxSplitTime.Location = new Point(390, 76);
            this.textBoxSplitTime.Size = new Size(450, 20);
            this.textBoxSplitTime.Name = "textBoxSplitTime";
            this.textBoxSplitTime.KeyPress += new KeyPressEventHandler(this.TextBoxSplitTimeKeyPress);
            this.textBoxSplitTime.TextChanged += new System.EventHandler(this.TextBoxSplitTimeTextChanged);
            // 
            // groupBoxSplitSave
            // 
            this.groupBoxSplitSave.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxSplitSave.Enabled = false;
            this.groupBoxSplitSave.Location = new Point(6, 350);
            this.groupBoxSplitSave.Size = new Size(850, 52);
            this.groupBoxSplitSave.Text = "Save to folder";
            this.groupBoxSplitSave.Controls.Add(this.textBoxSplitSave);
            this.groupBoxSplitSave.Controls.Add(this.linkLblSplitSave);
            this.groupBoxSplitSave.Name = "groupBoxSplitSave";
            // 
            // textBoxSplitSave
            // 
            this.textBoxSplitSave.Location = new Point(10, 20);
            this.textBoxSplitSave.Size = new Size(740, 20);
            this.textBoxSplitSave.Name = "textBoxSplitSave";
            this.textBoxSplitSave.TextChanged += new System.EventHandler(this.TextBoxSplitSaveTextChanged);
            // 
            // linkLblSplitSave
            // 
            this.linkLblSplitSave.AutoSize = true;
            this.linkLblSplitSave.Location = new Point(760, 23);
            this.linkLblSplitSave.Text = "Browse...";
            this.linkLblSplitSave.Name = "linkLblSplitSave";
            this.linkLblSplitSave.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitSaveLinkClicked);
            // 
            // linkLblSplitStart
            // 
            this.linkLblSplitStart.AutoSize = true;
            this.linkLblSplitStart.Location = new Point(16, 412);
            this.linkLblSplitStart.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblSplitStart.Text = "Start";
            this.linkLblSplitStart.Name = "linkLblSplitStart";
            this.linkLblSplitStart.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitStartLinkClicked);
            // 
            // linkLblSplitAddToQueue
            // 
            this.linkLblSplitAddToQueue.AutoSize = true;
            this.linkLblSplitAddToQueue.Location = new Point(96, 412);
            this.linkLblSplitAddToQueue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblSplitAddToQueue.Text = "Add to queue";
            this.linkLblSplitAddToQueue.Name = "linkLblSplitAddToQueue";
            this.linkLblSplitAddToQueue.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitAddToQueueLinkClicked);
            // 
            // linkLblSplitCopyCommandline
            // 
            this.linkLblSplitCopyCommandline.AutoSize = true;
            this.linkLblSplitCopyCommandline.Location = new Point(206, 412);
            this.linkLblSplitCopyCommandline.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblSplitCopyCommandline.Text = "Copy command lines";
            this.linkLblSplitCopyCommandline.Name = "linkLblSplitCopyCommandline";
            this.linkLblSplitCopyCommandline.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblSplitCopyCommandlineLinkClicked);
            // 
            // listViewCat
            // 
            this.listViewCat.AllowDrop = true;
            this.listViewCat.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listViewCat.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader8, this.columnHeader9, this.columnHeader10});
            this.listViewCat.ContextMenuStrip = this.contextMenu;
            this.listViewCat.FullRowSelect = true;
            this.listViewCat.HideSelection = false;
            this.listViewCat.Location = new Point(6, 6);
            this.listViewCat.MultiSelect = false;
            this.listViewCat.Size = new Size(740, 260);
            this.listViewCat.UseCompatibleStateImageBehavior = false;
            this.listViewCat.View = View.Details;
            this.listViewCat.Name = "listViewCat";
            this.listViewCat.SelectedIndexChanged += new System.EventHandler(this.ListViewCatSelectedIndexChanged);
            this.listViewCat.DragEnter += new DragEventHandler(this.ListViewCatDragEnter);
            this.listViewCat.DragDrop += new DragEventHandler(this.ListViewCatDragDrop);
            // 
            // linkLblCatAdd
            // 
            this.linkLblCatAdd.AutoSize = true;
            this.linkLblCatAdd.Location = new Point(756, 6);
            this.linkLblCatAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCatAdd.Text = "Add files";
            this.linkLblCatAdd.Name = "linkLblCatAdd";
            this.linkLblCatAdd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatAddLinkClicked);
            // 
            // linkLblCatClear
            // 
            this.linkLblCatClear.AutoSize = true;
            this.linkLblCatClear.Location = new Point(756, 26);
            this.linkLblCatClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCatClear.Text = "Clear";
            this.linkLblCatClear.Name = "linkLblCatClear";
            this.linkLblCatClear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatClearLinkClicked);
            // 
            // linkLblCatUp
            // 
            this.linkLblCatUp.AutoSize = true;
            this.linkLblCatUp.Location = new Point(756, 46);
            this.linkLblCatUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCatUp.Text = "Move up";
            this.linkLblCatUp.Enabled = false;
            this.linkLblCatUp.Name = "linkLblCatUp";
            this.linkLblCatUp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatUpLinkClicked);
            // 
            // linkLblCatDown
            // 
            this.linkLblCatDown.AutoSize = true;
            this.linkLblCatDown.Location = new Point(756, 66);
            this.linkLblCatDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkLblCatDown.Text = "Move down";
            this.linkLblCatDown.Enabled = false;
            this.linkLblCatDown.Name = "linkLblCatDown";
            this.linkLblCatDown.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatDownLinkClicked);
            // 
            // labelCatInfos
            // 
            this.labelCatInfos.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.labelCatInfos.Location = new Point(6, 272);
            this.labelCatInfos.Size = new Size(740, 70);
            this.labelCatInfos.Name = "labelCatInfos";
            // 
            // groupBoxCatSave
            // 
            this.groupBoxCatSave.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxCatSave.Enabled = false;
            this.groupBoxCatSave.Location = new Point(6, 350);
            this.groupBoxCatSave.Size = new Size(850, 52);
            this.groupBoxCatSave.Text = "Target";
            this.groupBoxCatSave.Controls.Add(this.textBoxCatSave);
            this.groupBoxCatSave.Controls.Add(this.linkLblCatSave);
            this.groupBoxCatSave.Name = "groupBoxCatSave";
            // 
            // textBoxCatSave
            // 
            this.textBoxCatSave.Location = new Point(10, 20);
            this.textBoxCatSave.Size = new Size(740, 20);
            this.textBoxCatSave.Name = "textBoxCatSave";
            this.textBoxCatSave.TextChanged += new System.EventHandler(this.TextBoxCatSaveTextChanged);
            // 
            // linkLblCatSave
            // 
            this.linkLblCatSave.AutoSize = true;
            this.linkLblCatSave.Location = new Point(760, 23);
            this.linkLblCatSave.Text = "Browse...";
            this.linkLblCatSave.Name = "linkLblCatSave";
            this.linkLblCatSave.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatSaveLinkClicked);
            // 
            // linkLblCatStart
            // 
            this.linkLblCatStart.AutoSize = true;
            this.linkLblCatStart.Location = new Point(16, 412);
            this.linkLblCatStart.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblCatStart.Text = "Start";
            this.linkLblCatStart.Name = "linkLblCatStart";
            this.linkLblCatStart.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatStartLinkClicked);
            // 
            // linkLblCatAddToQueue
            // 
            this.linkLblCatAddToQueue.AutoSize = true;
            this.linkLblCatAddToQueue.Location = new Point(96, 412);
            this.linkLblCatAddToQueue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblCatAddToQueue.Text = "Add to queue";
            this.linkLblCatAddToQueue.Name = "linkLblCatAddToQueue";
            this.linkLblCatAddToQueue.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatAddToQueueLinkClicked);
            // 
            // linkLblCatCopyCommdln
            // 
            this.linkLblCatCopyCommdln.AutoSize = true;
            this.linkLblCatCopyCommdln.Location = new Point(206, 412);
            this.linkLblCatCopyCommdln.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblCatCopyCommdln.Text = "Copy command line";
            this.linkLblCatCopyCommdln.Name = "linkLblCatCopyCommdln";
            this.linkLblCatCopyCommdln.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblCatCopyCommdlnLinkClicked);
            // 
            // listViewJobQueue
            // 
            this.listViewJobQueue.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listViewJobQueue.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5});
            this.listViewJobQueue.ContextMenuStrip = this.contextMenu;
            this.listViewJobQueue.FullRowSelect = true;
            this.listViewJobQueue.HideSelection = false;
            this.listViewJobQueue.Location = new Point(6, 6);
            this.listViewJobQueue.Size = new Size(850, 500);
            this.listViewJobQueue.UseCompatibleStateImageBehavior = false;
            this.listViewJobQueue.View = View.Details;
            this.listViewJobQueue.Name = "listViewJobQueue";
            // 
            // linkLblJQstartJobs
            // 
            this.linkLblJQstartJobs.AutoSize = true;
            this.linkLblJQstartJobs.Location = new Point(16, 516);
            this.linkLblJQstartJobs.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblJQstartJobs.Text = "Start";
            this.linkLblJQstartJobs.Name = "linkLblJQstartJobs";
            this.linkLblJQstartJobs.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblJQstartJobsLinkClicked);
            // 
            // linkLblJQcancelNow
            // 
            this.linkLblJQcancelNow.AutoSize = true;
            this.linkLblJQcancelNow.Location = new Point(96, 516);
            this.linkLblJQcancelNow.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblJQcancelNow.Text = "Cancel now";
            this.linkLblJQcancelNow.Name = "linkLblJQcancelNow";
            this.linkLblJQcancelNow.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblJQcancelNowLinkClicked);
            // 
            // linkLblJQcancelAfterCurr
            // 
            this.linkLblJQcancelAfterCurr.AutoSize = true;
            this.linkLblJQcancelAfterCurr.Location = new Point(196, 516);
            this.linkLblJQcancelAfterCurr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblJQcancelAfterCurr.Text = "Cancel after current job";
            this.linkLblJQcancelAfterCurr.Name = "linkLblJQcancelAfterCurr";
            this.linkLblJQcancelAfterCurr.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblJQcancelAfterCurrLinkClicked);
            // 
            // linkLblJQclear
            // 
            this.linkLblJQclear.AutoSize = true;
            this.linkLblJQclear.Location = new Point(376, 516);
            this.linkLblJQclear.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.linkLblJQclear.Text = "Clear";
            this.linkLblJQclear.Name = "linkLblJQclear";
            this.linkLblJQclear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLblJQclearLinkClicked);
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.ContextMenuStrip = this.contextMenu;
            this.richTextBoxLog.Dock = DockStyle.Fill;
            this.richTextBoxLog.Font = new Font("Monospace", 8.25F);
            this.richTextBoxLog.ReadOnly = true;
            this.richTextBoxLog.WordWrap = false;
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.LinkClicked += new LinkClickedEventHandler(this.RichTextBox1LinkClicked);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1, this.toolStripProgressBar1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 440;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Duration";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Size";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "#";
            this.columnHeader8.Width = 40;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "File";
            this.columnHeader9.Width = 520;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Duration";
            this.columnHeader10.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Target";
            this.columnHeader2.Width = 520;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Jobs";
            this.columnHeader3.Width = 60;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Active";
            this.columnHeader4.Width = 60;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Status";
            this.columnHeader5.Width = 180;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new Size(200, 16);
            this.toolStripProgressBar1.Step = 1;
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Opening += new CancelEventHandler(this.ContextMenuOpening);
            this.contextMenu.Closed += new ToolStripDropDownClosedEventHandler(this.ContextMenuClosed);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            // 
            // menus of contextMenu
            // 
            this.ToolStripMenuItemsLogTb = new ToolStripItem[] {
                new ToolStripMenuItem("Clear log", null, this.ToolStripMenuItemLogTbClearClick),
                new ToolStripMenuItem("Show full / short log", null, this.ToolStripMenuItemLogTbToggleClicked),
                new ToolStripMenuItem("Copy", null, this.ToolStripMenuItemLogTbCopyClick),
                new ToolStripMenuItem("Save log...", null, this.ToolStripMenuItemLogTbSaveClick)};
            this.ToolStripMenuItemsCreateTv = new ToolStripItem[] {
                new ToolStripMenuItem("Remove file", null, this.ToolStripMenuItemCreateTvRemoveClick)};
            this.ToolStripMenuItemsExtractTv = new ToolStripItem[] {
                new ToolStripMenuItem("Remove file", null, this.ToolStripMenuItemExtractTvRemoveClick)};
            this.ToolStripMenuItemsExtractStartLbl = new ToolStripItem[] {
                new ToolStripLabel("Target file already exists:"),
                new ToolStripLabel(),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Continue (overwrite)", null, this.ToolStripMenuItemExtractStartLblContinueClick),
                new ToolStripMenuItem("Abort", null, this.ToolStripMenuItemExtractStartLblAbortClick)};
            this.ToolStripMenuItemsJqLv = new ToolStripItem[] {
                new ToolStripMenuItem("Remove", null, this.ToolStripMenuItemJqLvRemoveClick),
                new ToolStripMenuItem("Reset to \"Waiting\"", null, this.ToolStripMenuItemJqLvResetClick)};
            this.ToolStripMenuItemsSplitLv = new ToolStripItem[] {
                new ToolStripMenuItem("Remove file", null, this.ToolStripMenuItemSplitLvRemoveClick)};
            this.ToolStripMenuItemsCatLv = new ToolStripItem[] {
                new ToolStripMenuItem("Remove file", null, this.ToolStripMenuItemCatLvRemoveClick)};
            this.ToolStripMenuItemsAbout = new ToolStripItem[] {
                new ToolStripLabel(Application.ProductName + " " + Application.ProductVersion)};
            // 
            // dialog filters
            // 
            this.openDialogFilterCreate = "MP4 (*.mp4;*.m4a;*.m4v)|*.mp4;*.m4a;*.m4v|3GP (*.3gp;*.3g2)|*.3gp;*.3g2|QuickTime (*.mov)|*.mov|Matroska (*.mkv;*.mka;*.webm)|*.mkv;*.mka;*.webm|AVI (*.avi)|*.avi|MPEG-PS (*.mpg;*.mpeg;*.vob)|*.mpg;*.mpeg;*.vob|MPEG-TS (*.ts;*.mts;*.m2ts;*.m2t)|*.ts;*.mts;*.m2ts;*.m2t|Flash Video (*.flv)|*.flv|Ogg (*.ogg;*.ogv;*.ogm)|*.ogg;*.ogv;*.ogm|AVC (*.264;*.h264)|*.264;*.h264|HEVC (*.265;*.h265;*.hvc;*.hevc)|*.265;*.h265;*.hvc;*.hevc|MPEG Video (*.m1v;*.m2v;*.mpv)|*.m1v;*.m2v;*.mpv|VC-1 (*.vc1)|*.vc1|AAC (*.aac)|*.aac|MPEG Audio (*.mp2;*.mp3;*.mpa)|*.mp2;*.mp3;*.mpa|AC-3, DTS (*.ac3;*.dts)|*.ac3;*.dts|Subtitles (*.srt;*.idx;*.ttxt)|*.srt;*.idx;*.ttxt|Chapters (*.txt;*.chap)|*.txt;*.chap|All files (*.*)|*.*|All supported files|*.mp4;*.m4a;*.m4v;*.3gp;*.3g2;*.mov;*.mkv;*.mka;*.webm;*.avi;*.mpg;*.mpeg;*.vob;*.ts;*.mts;*.m2ts;*.m2t;*.flv;*.ogg;*.ogv;*.ogm;*.264;*.h264;*.265;*.h265;*.hvc;*.hevc;*.m1v;*.m2v;*.mpv;*.vc1;*.aac;*.mp2;*.mp3;*.mpa;*.ac3;*.dts;*.srt;*.idx;*.ttxt;*.txt;*.chap";
            this.openDialogFilterExtract = "MP4 (*.mp4;*.m4a;*.3gp;*.3g2;*.mov)|*.mp4;*.m4a;*.3gp;*.3g2;*.mov|MPEG-TS (*.ts;*.mts;*.m2ts;*.m2t)|*.ts;*.mts;*.m2ts;*.m2t|AVI, Matroska, FLV (*.avi;*.mkv;*.mka;*.webm;*.flv)|*.avi;*.mkv;*.mka;*.webm;*.flv|Subtitles (*.srt;*.ttxt)|*.srt;*.ttxt|All files (*.*)|*.*|All supported files|*.mp4;*.m4a;*.3gp;*.3g2;*.mov;*.ts;*.mts;*.m2ts;*.m2t;*.avi;*.mkv;*.mka;*.webm;*.flv;*.srt;*.ttxt";
            this.openDialogFilterSplit = "MP4 (*.mp4;*.m4a;*.3gp;*.3g2;*.mov)|*.mp4;*.m4a;*.3gp;*.3g2;*.mov|All files (*.*)|*.*|All supported files|*.mp4;*.m4a;*.3gp;*.3g2;*.mov";
            this.openDialogFilterCat = this.openDialogFilterSplit;
            this.saveDialogFilterCreate = "MP4 (*.mp4)|*.mp4|MP4 audio (*.m4a)|*.m4a|MP4 video (*.m4v)|*.m4v|All files (*.*)|*.*";
            this.saveDialogFilterCat = "MP4 (*.mp4)|*.mp4|All files (*.*)|*.*";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(880, 622);
            this.Controls.Add(this.linkLblMuxMp4);
            this.Controls.Add(this.linkLblDemuxMp4);
            this.Controls.Add(this.linkLblDemuxAudioRaw);
            this.Controls.Add(this.linkLblDemuxAudioMp4);
            this.Controls.Add(this.linkLblAbout);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new Size(800, 560);
            this.Name = "MainForm";
            this.Text = "MP4 tool";
            this.SizeChanged += new System.EventHandler(this.MainFormSizeChanged);
            this.tabControl1.ResumeLayout(false);
            this.tabPageCreate.ResumeLayout(false);
            this.tabPageCreate.PerformLayout();
            this.tabPageExtract.ResumeLayout(false);
            this.tabPageExtract.PerformLayout();
            this.tabPageSplit.ResumeLayout(false);
            this.tabPageSplit.PerformLayout();
            this.tabPageCat.ResumeLayout(false);
            this.tabPageCat.PerformLayout();
            this.tabPageJobQueue.ResumeLayout(false);
            this.tabPageJobQueue.PerformLayout();
            this.tabPageLog.ResumeLayout(false);
            this.tabPageLog.PerformLayout();
            this.groupBoxCreateSettings.ResumeLayout(false);
            this.groupBoxCreateSettings.PerformLayout();
            this.groupBoxCreateFileSettings.ResumeLayout(false);
            this.groupBoxCreateFileSettings.PerformLayout();
            this.groupBoxCreateSave.ResumeLayout(false);
            this.groupBoxCreateSave.PerformLayout();
            this.groupBoxExtractSettings.ResumeLayout(false);
            this.groupBoxExtractSettings.PerformLayout();
            this.groupBoxExtractSave.ResumeLayout(false);
            this.groupBoxExtractSave.PerformLayout();
            this.panelExtractStart.ResumeLayout(false);
            this.panelExtractStart.PerformLayout();
            this.groupBoxSplitSettings.ResumeLayout(false);
            this.groupBoxSplitSettings.PerformLayout();
            this.groupBoxSplitSave.ResumeLayout(false);
            this.groupBoxSplitSave.PerformLayout();
            this.groupBoxCatSave.ResumeLayout(false);
            this.groupBoxCatSave.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownSplitSize)).EndInit();
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private LinkLabel linkLblMuxMp4;
        private LinkLabel linkLblDemuxMp4;
        private LinkLabel linkLblDemuxAudioRaw;
        private LinkLabel linkLblDemuxAudioMp4;
        private LinkLabel linkLblAbout;
        private TabControl tabControl1;
        private TabPage tabPageCreate;
        private TabPage tabPageExtract;
        private TabPage tabPageSplit;
        private TabPage tabPageCat;
        private TabPage tabPageJobQueue;
        private TabPage tabPageLog;
        private Label lblWelcomeCreate;
        private TreeView treeViewCreate;
        private LinkLabel linkLblCreateAdd;
        private LinkLabel linkLblCreateClear;
        private LinkLabel linkLblCreateUp;
        private LinkLabel linkLblCreateDown;
        private LinkLabel linkLblCreateExpand;
        private LinkLabel linkLblCreateCollapse;
        private GroupBox groupBoxCreateSettings;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private ComboBox cbLanguage;
        private TextBox textBoxDelay;
        private TextBox textBoxTrackName;
        private ComboBox cbPAR;
        private ComboBox cbFPS;
        private CheckBox checkBoxCreateIsHeAac;
        private GroupBox groupBoxCreateFileSettings;
        private CheckBox checkBoxCreateMp4box;
        private CheckBox checkBoxCreateLsmash;
        private Label label6;
        private ComboBox cbBrandName;
        private LinkLabel linkLblCreateTags;
        private Label label7;
        private TextBox textBoxCopyRight;
        private Label label8;
        private TextBox textBoxCmdlnOptions;
        private GroupBox groupBoxCreateSave;
        private TextBox textBoxSaveFileCreate;
        private LinkLabel linkLblCreateSave;
        private LinkLabel linkLblCreateStartJob;
        private LinkLabel linkLblCreateAddToQueue;
        private LinkLabel linkLblCreateCopyCmdln;
        private Label lblWelcomeExtract;
        private TreeView treeViewExtract;
        private LinkLabel linkLblExtractAdd;
        private LinkLabel linkLblExtractClear;
        private LinkLabel linkLblExtractExpand;
        private LinkLabel linkLblExtractCollapse;
        private GroupBox groupBoxExtractSettings;
        private RadioButton radioButtonExRaw;
        private RadioButton radioButtonExAvi;
        private RadioButton radioButtonExSingle;
        private RadioButton radioButtonExSrt;
        private RadioButton radioButtonExTtxt;
        private GroupBox groupBoxExtractSave;
        private TextBox textBoxExtractSavePath;
        private LinkLabel linkLblExtractSave;
        private Panel panelExtractStart;
        private LinkLabel linkLblExtractStart;
        private LinkLabel linkLblExtractAddToQueue;
        private LinkLabel linkLblExtractCopyCommandline;
        private ListView listViewSplit;
        private LinkLabel linkLblSplitAdd;
        private LinkLabel linkLblSplitClear;
        private GroupBox groupBoxSplitSettings;
        private RadioButton radioButtonSplitSize;
        private NumericUpDown numericUpDownSplitSize;
        private RadioButton radioButtonSplitChapter;
        private ComboBox comboBoxSplitChapter;
        private RadioButton radioButtonSplitTime;
        private ComboBox comboBoxSplitTime;
        private TextBox textBoxSplitTime;
        private GroupBox groupBoxSplitSave;
        private TextBox textBoxSplitSave;
        private LinkLabel linkLblSplitSave;
        private LinkLabel linkLblSplitStart;
        private LinkLabel linkLblSplitAddToQueue;
        private LinkLabel linkLblSplitCopyCommandline;
        private ListView listViewCat;
        private LinkLabel linkLblCatAdd;
        private LinkLabel linkLblCatClear;
        private LinkLabel linkLblCatUp;
        private LinkLabel linkLblCatDown;
        private Label labelCatInfos;
        private GroupBox groupBoxCatSave;
        private TextBox textBoxCatSave;
        private LinkLabel linkLblCatSave;
        private LinkLabel linkLblCatStart;
        private LinkLabel linkLblCatAddToQueue;
        private LinkLabel linkLblCatCopyCommdln;
        private ListView listViewJobQueue;
        private LinkLabel linkLblJQstartJobs;
        private LinkLabel linkLblJQcancelNow;
        private LinkLabel linkLblJQcancelAfterCurr;
        private LinkLabel linkLblJQclear;
        private RichTextBox richTextBoxLog;
        private StatusStrip statusStrip1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        private ErrorProvider errorProvider1;
        private ToolTip toolTip1;
        private SourceContextMenuStrip contextMenu;
        private BackgroundWorker bw;
        private ToolStripItem[] ToolStripMenuItemsLogTb;
        private ToolStripItem[] ToolStripMenuItemsCreateTv;
        private ToolStripItem[] ToolStripMenuItemsExtractTv;
        private ToolStripItem[] ToolStripMenuItemsExtractStartLbl;
        private ToolStripItem[] ToolStripMenuItemsJqLv;
        private ToolStripItem[] ToolStripMenuItemsSplitLv;
        private ToolStripItem[] ToolStripMenuItemsCatLv;
        private ToolStripItem[] ToolStripMenuItemsAbout;
        private string openDialogFilterCreate;
        private string openDialogFilterExtract;
        private string openDialogFilterSplit;
        private string openDialogFilterCat;
        private string saveDialogFilterCreate;
        private string saveDialogFilterCat;
    }
}
