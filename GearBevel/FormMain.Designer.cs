using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	public partial class FormMain : Form
	{
		#region Designer code

		/// <summary>
		/// Controls added later dock first, so keep the Controls.Add order.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.openBevelFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.imageListMenu = new System.Windows.Forms.ImageList(this.components);
            this.pgsBarMain = new System.Windows.Forms.ProgressBar();
            this.dockingManagerExtender1 = new DockingManagerExtender.DockingManagerExtender(this.components);
            this.lblMessage = new System.Windows.Forms.Label();
            this.tvwParams = new System.Windows.Forms.TreeView();
            this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.panelMessage = new System.Windows.Forms.Panel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.tssMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssPartProgram = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssUnits = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssActiveTip = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssAlignName = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelX = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssUpdateX = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelY = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssUpdateY = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelZ = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssUpdateZ = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssPCDConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssPcdmisVisible = new System.Windows.Forms.ToolStripStatusLabel();
            this.collapsibleSplitterMessage = new NJFLib.Controls.CollapsibleSplitter();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDefine = new System.Windows.Forms.ToolStripButton();
            this.tsbMeasure = new System.Windows.Forms.ToolStripButton();
            this.tsbAnalyze = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProbe = new System.Windows.Forms.ToolStripButton();
            this.tsbAlign = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.analyzeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.mAsterFlankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.modifyGeometricParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.probeCalibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignmentCreationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.dataViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browseDataFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parametersTreeWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsAndIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutPCDMISGEARToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveBevelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.timerMain = new System.Windows.Forms.Timer(this.components);
            this.panelMessage.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.tsMain.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // openBevelFileDlg
            // 
            resources.ApplyResources(this.openBevelFileDlg, "openBevelFileDlg");
            // 
            // imageListMenu
            // 
            this.imageListMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMenu.ImageStream")));
            this.imageListMenu.TransparentColor = System.Drawing.Color.Silver;
            this.imageListMenu.Images.SetKeyName(0, "");
            this.imageListMenu.Images.SetKeyName(1, "");
            this.imageListMenu.Images.SetKeyName(2, "");
            this.imageListMenu.Images.SetKeyName(3, "");
            this.imageListMenu.Images.SetKeyName(4, "");
            this.imageListMenu.Images.SetKeyName(5, "");
            this.imageListMenu.Images.SetKeyName(6, "");
            this.imageListMenu.Images.SetKeyName(7, "");
            this.imageListMenu.Images.SetKeyName(8, "");
            this.imageListMenu.Images.SetKeyName(9, "");
            this.imageListMenu.Images.SetKeyName(10, "");
            this.imageListMenu.Images.SetKeyName(11, "");
            this.imageListMenu.Images.SetKeyName(12, "");
            // 
            // pgsBarMain
            // 
            resources.ApplyResources(this.pgsBarMain, "pgsBarMain");
            this.pgsBarMain.Name = "pgsBarMain";
            // 
            // dockingManagerExtender1
            // 
            this.dockingManagerExtender1.AutomaticStatePersistence = true;
            this.dockingManagerExtender1.ContainerControl = this;
            this.dockingManagerExtender1.InnerControl = this.lblMessage;
            this.dockingManagerExtender1.OuterControl = this.lblMessage;
            this.dockingManagerExtender1.PlainTabBorder = true;
            this.dockingManagerExtender1.VisualStyle = Crownwood.Magic.Common.VisualStyle.Plain;
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // tvwParams
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.tvwParams, true);
            this.dockingManagerExtender1.SetCloseButton(this.tvwParams, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.tvwParams, false);
            this.dockingManagerExtender1.SetDockingStyle(this.tvwParams, System.Windows.Forms.DockStyle.Left);
            this.dockingManagerExtender1.SetFullTitle(this.tvwParams, "Parameters");
            this.tvwParams.HideSelection = false;
            this.tvwParams.HotTracking = true;
            this.dockingManagerExtender1.SetIcon(this.tvwParams, ((System.Drawing.Icon)(resources.GetObject("tvwParams.Icon"))));
            resources.ApplyResources(this.tvwParams, "tvwParams");
            this.tvwParams.ImageList = this.imageListTreeView;
            this.tvwParams.ItemHeight = 20;
            this.tvwParams.Name = "tvwParams";
            this.dockingManagerExtender1.SetTabbedMode(this.tvwParams, true);
            this.dockingManagerExtender1.SetTitle(this.tvwParams, "Parameters");
            // 
            // imageListTreeView
            // 
            this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
            this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeView.Images.SetKeyName(0, "");
            this.imageListTreeView.Images.SetKeyName(1, "");
            this.imageListTreeView.Images.SetKeyName(2, "");
            this.imageListTreeView.Images.SetKeyName(3, "");
            this.imageListTreeView.Images.SetKeyName(4, "");
            this.imageListTreeView.Images.SetKeyName(5, "");
            this.imageListTreeView.Images.SetKeyName(6, "");
            this.imageListTreeView.Images.SetKeyName(7, "");
            this.imageListTreeView.Images.SetKeyName(8, "");
            this.imageListTreeView.Images.SetKeyName(9, "");
            this.imageListTreeView.Images.SetKeyName(10, "");
            this.imageListTreeView.Images.SetKeyName(11, "");
            // 
            // panelMessage
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.panelMessage, false);
            this.panelMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dockingManagerExtender1.SetCloseButton(this.panelMessage, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.panelMessage, false);
            this.panelMessage.Controls.Add(this.statusStripMain);
            this.panelMessage.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.panelMessage, "panelMessage");
            this.dockingManagerExtender1.SetDockingStyle(this.panelMessage, System.Windows.Forms.DockStyle.Left);
            this.dockingManagerExtender1.SetFullTitle(this.panelMessage, "panelMessage");
            this.dockingManagerExtender1.SetIcon(this.panelMessage, null);
            this.panelMessage.Name = "panelMessage";
            this.dockingManagerExtender1.SetTabbedMode(this.panelMessage, true);
            this.dockingManagerExtender1.SetTitle(this.panelMessage, "panelMessage");
            // 
            // statusStripMain
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.statusStripMain, false);
            this.dockingManagerExtender1.SetCloseButton(this.statusStripMain, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.statusStripMain, false);
            this.dockingManagerExtender1.SetDockingStyle(this.statusStripMain, System.Windows.Forms.DockStyle.Left);
            resources.ApplyResources(this.statusStripMain, "statusStripMain");
            this.dockingManagerExtender1.SetFullTitle(this.statusStripMain, "statusStripMain");
            this.dockingManagerExtender1.SetIcon(this.statusStripMain, null);
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssMessage,
            this.tssPartProgram,
            this.tssUnits,
            this.tssActiveTip,
            this.tssAlignName,
            this.tssLabelX,
            this.tssUpdateX,
            this.tssLabelY,
            this.tssUpdateY,
            this.tssLabelZ,
            this.tssUpdateZ,
            this.tssPCDConnected,
            this.tssPcdmisVisible});
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.ShowItemToolTips = true;
            this.dockingManagerExtender1.SetTabbedMode(this.statusStripMain, true);
            this.dockingManagerExtender1.SetTitle(this.statusStripMain, "statusStripMain");
            // 
            // tssMessage
            // 
            this.tssMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssMessage.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssMessage.Name = "tssMessage";
            resources.ApplyResources(this.tssMessage, "tssMessage");
            this.tssMessage.Spring = true;
            // 
            // tssPartProgram
            // 
            resources.ApplyResources(this.tssPartProgram, "tssPartProgram");
            this.tssPartProgram.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssPartProgram.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssPartProgram.Name = "tssPartProgram";
            // 
            // tssUnits
            // 
            resources.ApplyResources(this.tssUnits, "tssUnits");
            this.tssUnits.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssUnits.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssUnits.Name = "tssUnits";
            // 
            // tssActiveTip
            // 
            resources.ApplyResources(this.tssActiveTip, "tssActiveTip");
            this.tssActiveTip.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssActiveTip.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssActiveTip.Name = "tssActiveTip";
            // 
            // tssAlignName
            // 
            resources.ApplyResources(this.tssAlignName, "tssAlignName");
            this.tssAlignName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssAlignName.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssAlignName.Name = "tssAlignName";
            // 
            // tssLabelX
            // 
            this.tssLabelX.Name = "tssLabelX";
            resources.ApplyResources(this.tssLabelX, "tssLabelX");
            // 
            // tssUpdateX
            // 
            resources.ApplyResources(this.tssUpdateX, "tssUpdateX");
            this.tssUpdateX.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssUpdateX.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssUpdateX.Name = "tssUpdateX";
            // 
            // tssLabelY
            // 
            this.tssLabelY.Name = "tssLabelY";
            resources.ApplyResources(this.tssLabelY, "tssLabelY");
            // 
            // tssUpdateY
            // 
            resources.ApplyResources(this.tssUpdateY, "tssUpdateY");
            this.tssUpdateY.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssUpdateY.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssUpdateY.Name = "tssUpdateY";
            // 
            // tssLabelZ
            // 
            this.tssLabelZ.Name = "tssLabelZ";
            resources.ApplyResources(this.tssLabelZ, "tssLabelZ");
            // 
            // tssUpdateZ
            // 
            resources.ApplyResources(this.tssUpdateZ, "tssUpdateZ");
            this.tssUpdateZ.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssUpdateZ.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssUpdateZ.Name = "tssUpdateZ";
            // 
            // tssPCDConnected
            // 
            resources.ApplyResources(this.tssPCDConnected, "tssPCDConnected");
            this.tssPCDConnected.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssPCDConnected.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssPCDConnected.Name = "tssPCDConnected";
            // 
            // tssPcdmisVisible
            // 
            resources.ApplyResources(this.tssPcdmisVisible, "tssPcdmisVisible");
            this.tssPcdmisVisible.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssPcdmisVisible.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tssPcdmisVisible.Name = "tssPcdmisVisible";
            this.tssPcdmisVisible.Click += new System.EventHandler(this.tssPcdmisVisible_Click);
            // 
            // collapsibleSplitterMessage
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.collapsibleSplitterMessage, false);
            this.collapsibleSplitterMessage.AnimationDelay = 20;
            this.collapsibleSplitterMessage.AnimationStep = 20;
            this.collapsibleSplitterMessage.BorderStyle3D = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.dockingManagerExtender1.SetCloseButton(this.collapsibleSplitterMessage, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.collapsibleSplitterMessage, false);
            this.collapsibleSplitterMessage.ControlToHide = this.panelMessage;
            resources.ApplyResources(this.collapsibleSplitterMessage, "collapsibleSplitterMessage");
            this.dockingManagerExtender1.SetDockingStyle(this.collapsibleSplitterMessage, System.Windows.Forms.DockStyle.Left);
            this.collapsibleSplitterMessage.ExpandParentForm = false;
            this.dockingManagerExtender1.SetFullTitle(this.collapsibleSplitterMessage, "collapsibleSplitterMessage");
            this.dockingManagerExtender1.SetIcon(this.collapsibleSplitterMessage, null);
            this.collapsibleSplitterMessage.Name = "collapsibleSplitterMessage";
            this.dockingManagerExtender1.SetTabbedMode(this.collapsibleSplitterMessage, true);
            this.collapsibleSplitterMessage.TabStop = false;
            this.dockingManagerExtender1.SetTitle(this.collapsibleSplitterMessage, "collapsibleSplitterMessage");
            this.collapsibleSplitterMessage.UseAnimations = true;
            this.collapsibleSplitterMessage.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // picLogo
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.picLogo, false);
            resources.ApplyResources(this.picLogo, "picLogo");
            this.picLogo.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.picLogo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dockingManagerExtender1.SetCloseButton(this.picLogo, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.picLogo, false);
            this.dockingManagerExtender1.SetDockingStyle(this.picLogo, System.Windows.Forms.DockStyle.Left);
            this.dockingManagerExtender1.SetFullTitle(this.picLogo, "picLogo");
            this.dockingManagerExtender1.SetIcon(this.picLogo, null);
            this.picLogo.Name = "picLogo";
            this.dockingManagerExtender1.SetTabbedMode(this.picLogo, true);
            this.picLogo.TabStop = false;
            this.dockingManagerExtender1.SetTitle(this.picLogo, "picLogo");
            this.picLogo.DoubleClick += new System.EventHandler(this.picLogo_DoubleClick);
            // 
            // tsMain
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.tsMain, false);
            this.dockingManagerExtender1.SetCloseButton(this.tsMain, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.tsMain, false);
            this.dockingManagerExtender1.SetDockingStyle(this.tsMain, System.Windows.Forms.DockStyle.Left);
            resources.ApplyResources(this.tsMain, "tsMain");
            this.dockingManagerExtender1.SetFullTitle(this.tsMain, "tsMain");
            this.dockingManagerExtender1.SetIcon(this.tsMain, null);
            this.tsMain.ImageScalingSize = new System.Drawing.Size(55, 45);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.tsbSave,
            this.toolStripSeparator1,
            this.tsbDefine,
            this.tsbMeasure,
            this.tsbAnalyze,
            this.toolStripSeparator2,
            this.tsbProbe,
            this.tsbAlign,
            this.toolStripSeparator4,
            this.tsbHelp});
            this.tsMain.Name = "tsMain";
            this.dockingManagerExtender1.SetTabbedMode(this.tsMain, true);
            this.dockingManagerExtender1.SetTitle(this.tsMain, "tsMain");
            // 
            // tsbNew
            // 
            this.tsbNew.Name = "tsbNew";
            resources.ApplyResources(this.tsbNew, "tsbNew");
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tsbOpen
            // 
            this.tsbOpen.Name = "tsbOpen";
            resources.ApplyResources(this.tsbOpen, "tsbOpen");
            this.tsbOpen.Click += new System.EventHandler(this.tsbOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.Name = "tsbSave";
            resources.ApplyResources(this.tsbSave, "tsbSave");
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbDefine
            // 
            this.tsbDefine.Name = "tsbDefine";
            resources.ApplyResources(this.tsbDefine, "tsbDefine");
            this.tsbDefine.Click += new System.EventHandler(this.tsbDefine_Click);
            // 
            // tsbMeasure
            // 
            this.tsbMeasure.Name = "tsbMeasure";
            resources.ApplyResources(this.tsbMeasure, "tsbMeasure");
            this.tsbMeasure.Click += new System.EventHandler(this.tsbMeasure_Click);
            // 
            // tsbAnalyze
            // 
            this.tsbAnalyze.Name = "tsbAnalyze";
            resources.ApplyResources(this.tsbAnalyze, "tsbAnalyze");
            this.tsbAnalyze.Click += new System.EventHandler(this.tsbAnalyze_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbProbe
            // 
            this.tsbProbe.Name = "tsbProbe";
            resources.ApplyResources(this.tsbProbe, "tsbProbe");
            this.tsbProbe.Click += new System.EventHandler(this.tsbProbe_Click);
            // 
            // tsbAlign
            // 
            this.tsbAlign.Name = "tsbAlign";
            resources.ApplyResources(this.tsbAlign, "tsbAlign");
            this.tsbAlign.Click += new System.EventHandler(this.tsbAlign_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsbHelp
            // 
            this.tsbHelp.Name = "tsbHelp";
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click_1);
            // 
            // menuStripMain
            // 
            this.dockingManagerExtender1.SetADockingEnable(this.menuStripMain, false);
            this.dockingManagerExtender1.SetCloseButton(this.menuStripMain, false);
            this.dockingManagerExtender1.SetCloseOnHide(this.menuStripMain, false);
            this.dockingManagerExtender1.SetDockingStyle(this.menuStripMain, System.Windows.Forms.DockStyle.Left);
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.dockingManagerExtender1.SetFullTitle(this.menuStripMain, "menuStripMain");
            this.menuStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.dockingManagerExtender1.SetIcon(this.menuStripMain, null);
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.measureToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStripMain.Name = "menuStripMain";
            this.dockingManagerExtender1.SetTabbedMode(this.menuStripMain, true);
            this.dockingManagerExtender1.SetTitle(this.menuStripMain, "menuStripMain");
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.languageToolStripMenuItem,
            this.toolStripMenuItem5,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.chineseToolStripMenuItem,
            this.germanToolStripMenuItem,
            this.frenchToolStripMenuItem,
            this.italianToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // chineseToolStripMenuItem
            // 
            this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
            resources.ApplyResources(this.chineseToolStripMenuItem, "chineseToolStripMenuItem");
            this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            resources.ApplyResources(this.germanToolStripMenuItem, "germanToolStripMenuItem");
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.germanToolStripMenuItem_Click);
            // 
            // frenchToolStripMenuItem
            // 
            this.frenchToolStripMenuItem.Name = "frenchToolStripMenuItem";
            resources.ApplyResources(this.frenchToolStripMenuItem, "frenchToolStripMenuItem");
            // 
            // italianToolStripMenuItem
            // 
            this.italianToolStripMenuItem.Name = "italianToolStripMenuItem";
            resources.ApplyResources(this.italianToolStripMenuItem, "italianToolStripMenuItem");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // measureToolStripMenuItem
            // 
            this.measureToolStripMenuItem.Checked = true;
            this.measureToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.measureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.measureToolStripMenuItem1,
            this.analyzeToolStripMenuItem,
            this.toolStripMenuItem7,
            this.mAsterFlankToolStripMenuItem,
            this.toolStripMenuItem8,
            this.modifyGeometricParametersToolStripMenuItem,
            this.toolStripMenuItem9,
            this.probeCalibrationToolStripMenuItem,
            this.alignmentCreationToolStripMenuItem,
            this.toolStripMenuItem10,
            this.dataViewerToolStripMenuItem,
            this.browseDataFolderToolStripMenuItem,
            this.createLogFileToolStripMenuItem,
            this.toolStripMenuItem2,
            this.optionsToolStripMenuItem,
            this.toolStripMenuItem11,
            this.testToolStripMenuItem});
            this.measureToolStripMenuItem.Name = "measureToolStripMenuItem";
            resources.ApplyResources(this.measureToolStripMenuItem, "measureToolStripMenuItem");
            // 
            // measureToolStripMenuItem1
            // 
            resources.ApplyResources(this.measureToolStripMenuItem1, "measureToolStripMenuItem1");
            this.measureToolStripMenuItem1.Name = "measureToolStripMenuItem1";
            this.measureToolStripMenuItem1.Click += new System.EventHandler(this.measureToolStripMenuItem1_Click);
            // 
            // analyzeToolStripMenuItem
            // 
            resources.ApplyResources(this.analyzeToolStripMenuItem, "analyzeToolStripMenuItem");
            this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
            this.analyzeToolStripMenuItem.Click += new System.EventHandler(this.analyzeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // mAsterFlankToolStripMenuItem
            // 
            this.mAsterFlankToolStripMenuItem.Name = "mAsterFlankToolStripMenuItem";
            resources.ApplyResources(this.mAsterFlankToolStripMenuItem, "mAsterFlankToolStripMenuItem");
            this.mAsterFlankToolStripMenuItem.Click += new System.EventHandler(this.mAsterFlankToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // modifyGeometricParametersToolStripMenuItem
            // 
            resources.ApplyResources(this.modifyGeometricParametersToolStripMenuItem, "modifyGeometricParametersToolStripMenuItem");
            this.modifyGeometricParametersToolStripMenuItem.Name = "modifyGeometricParametersToolStripMenuItem";
            this.modifyGeometricParametersToolStripMenuItem.Click += new System.EventHandler(this.modifyGeometricParametersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // probeCalibrationToolStripMenuItem
            // 
            resources.ApplyResources(this.probeCalibrationToolStripMenuItem, "probeCalibrationToolStripMenuItem");
            this.probeCalibrationToolStripMenuItem.Name = "probeCalibrationToolStripMenuItem";
            this.probeCalibrationToolStripMenuItem.Click += new System.EventHandler(this.probeCalibrationToolStripMenuItem_Click);
            // 
            // alignmentCreationToolStripMenuItem
            // 
            resources.ApplyResources(this.alignmentCreationToolStripMenuItem, "alignmentCreationToolStripMenuItem");
            this.alignmentCreationToolStripMenuItem.Name = "alignmentCreationToolStripMenuItem";
            this.alignmentCreationToolStripMenuItem.Click += new System.EventHandler(this.alignmentCreationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // dataViewerToolStripMenuItem
            // 
            this.dataViewerToolStripMenuItem.Name = "dataViewerToolStripMenuItem";
            resources.ApplyResources(this.dataViewerToolStripMenuItem, "dataViewerToolStripMenuItem");
            this.dataViewerToolStripMenuItem.Click += new System.EventHandler(this.dataViewerToolStripMenuItem_Click);
            // 
            // browseDataFolderToolStripMenuItem
            // 
            this.browseDataFolderToolStripMenuItem.Name = "browseDataFolderToolStripMenuItem";
            resources.ApplyResources(this.browseDataFolderToolStripMenuItem, "browseDataFolderToolStripMenuItem");
            this.browseDataFolderToolStripMenuItem.Click += new System.EventHandler(this.browseDataFolderToolStripMenuItem_Click);
            // 
            // createLogFileToolStripMenuItem
            // 
            this.createLogFileToolStripMenuItem.Checked = true;
            this.createLogFileToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.createLogFileToolStripMenuItem.Name = "createLogFileToolStripMenuItem";
            resources.ApplyResources(this.createLogFileToolStripMenuItem, "createLogFileToolStripMenuItem");
            this.createLogFileToolStripMenuItem.Click += new System.EventHandler(this.createLogFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            resources.ApplyResources(this.testToolStripMenuItem, "testToolStripMenuItem");
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.parametersTreeWindowToolStripMenuItem,
            this.statusWindowToolStripMenuItem,
            this.statusbarToolStripMenuItem,
            this.toolbarToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // parametersTreeWindowToolStripMenuItem
            // 
            this.parametersTreeWindowToolStripMenuItem.Checked = true;
            this.parametersTreeWindowToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.parametersTreeWindowToolStripMenuItem.Name = "parametersTreeWindowToolStripMenuItem";
            resources.ApplyResources(this.parametersTreeWindowToolStripMenuItem, "parametersTreeWindowToolStripMenuItem");
            this.parametersTreeWindowToolStripMenuItem.Click += new System.EventHandler(this.parametersTreeWindowToolStripMenuItem_Click);
            // 
            // statusWindowToolStripMenuItem
            // 
            this.statusWindowToolStripMenuItem.Checked = true;
            this.statusWindowToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusWindowToolStripMenuItem.Name = "statusWindowToolStripMenuItem";
            resources.ApplyResources(this.statusWindowToolStripMenuItem, "statusWindowToolStripMenuItem");
            this.statusWindowToolStripMenuItem.Click += new System.EventHandler(this.statusWindowToolStripMenuItem_Click);
            // 
            // statusbarToolStripMenuItem
            // 
            this.statusbarToolStripMenuItem.Checked = true;
            this.statusbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusbarToolStripMenuItem.Name = "statusbarToolStripMenuItem";
            resources.ApplyResources(this.statusbarToolStripMenuItem, "statusbarToolStripMenuItem");
            this.statusbarToolStripMenuItem.Click += new System.EventHandler(this.statusbarToolStripMenuItem_Click);
            // 
            // toolbarToolStripMenuItem
            // 
            this.toolbarToolStripMenuItem.Checked = true;
            this.toolbarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarToolStripMenuItem.Name = "toolbarToolStripMenuItem";
            resources.ApplyResources(this.toolbarToolStripMenuItem, "toolbarToolStripMenuItem");
            this.toolbarToolStripMenuItem.Click += new System.EventHandler(this.toolbarToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsAndIndexToolStripMenuItem,
            this.toolStripMenuItem12,
            this.aboutPCDMISGEARToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsAndIndexToolStripMenuItem
            // 
            resources.ApplyResources(this.contentsAndIndexToolStripMenuItem, "contentsAndIndexToolStripMenuItem");
            this.contentsAndIndexToolStripMenuItem.Name = "contentsAndIndexToolStripMenuItem";
            this.contentsAndIndexToolStripMenuItem.Click += new System.EventHandler(this.contentsAndIndexToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // aboutPCDMISGEARToolStripMenuItem
            // 
            this.aboutPCDMISGEARToolStripMenuItem.Name = "aboutPCDMISGEARToolStripMenuItem";
            resources.ApplyResources(this.aboutPCDMISGEARToolStripMenuItem, "aboutPCDMISGEARToolStripMenuItem");
            this.aboutPCDMISGEARToolStripMenuItem.Click += new System.EventHandler(this.aboutPCDMISGEARToolStripMenuItem_Click);
            // 
            // saveBevelFileDialog
            // 
            resources.ApplyResources(this.saveBevelFileDialog, "saveBevelFileDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // timerMain
            // 
            this.timerMain.Enabled = true;
            this.timerMain.Tick += new System.EventHandler(this.timerMain_Tick);
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.collapsibleSplitterMessage);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.tvwParams);
            this.Controls.Add(this.pgsBarMain);
            this.HelpButton = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "FormMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closed += new System.EventHandler(this.FormMain_Closed);
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
