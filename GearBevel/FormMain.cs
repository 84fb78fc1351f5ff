/*
 * Main application window that holds the shared state of the gear measuring program:
 * registry-backed options, PC-DMIS connection and run-status flags, the bevel and cylinder gear
 * objects, the child forms and the WinForms controls. The constructor runs in a fixed order.
 * InitRegistrySetting makes sure the Options key exists, fills missing values with defaults and
 * caches every value in regKeys. It returns the parent key, which is kept in keyMain.
 * GetOptionsValue then reads the language so the thread culture is set before InitializeComponent
 * builds the controls. The data folder is created, help is attached and the current Version is
 * written back to the registry.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DockingManagerExtender;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using Microsoft.Win32;
using RalraNor.Gear;
using RalraNor.Gear.SpiralBevelGear.Plot;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;

using HASPSERVLib;
using PCDLRN;
using NJFLib.Controls;

namespace RalraNor.Gear
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 imports from user32: SetWindowPos moves or reorders a window, FindWindow looks a
        /// top-level window up by class name and/or title and returns its handle as an int, and
        /// SetForegroundWindow brings the window with that handle to the front.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowPos")]
        private static extern long SetWindowPos(
            long hWnd, long hWndInsertAfter, long x, long y, long cx, long cy, long wFlagslong);

        [DllImport("user32",EntryPoint="FindWindow")]
        private static extern int FindWindow(string _ClassName,string _WindowName);
        [DllImport("User32.dll",EntryPoint="SetForegroundWindow")]
        public static extern int SetForegroundWindow(int hWnd);    

        /// <summary>
        /// Version is written to the registry Options "Version" value on every start, replacing the
        /// "1.0" default that InitRegistrySetting stores the first time.
        /// </summary>
        public string Product = "PC-DMIS Gear";
        public string Version = "2.1 Release";
        /// <summary>
        /// Chosen in the constructor: "zh-CN" when the registry language is "Chinese", otherwise
        /// the empty string, which CultureInfo treats as the invariant culture.
        /// </summary>
        public string culture = "";
        private string activeFileName = "";
        /// <summary>
        /// Backing field for SchemaNumber, starting at 1; it is separate from the public SCHEMA
        /// field.
        /// </summary>
        private int schmaNo = 1;
        public int SCHEMA = 3;
        private string fileName = "";
        public GearType gearType;
        public int DataSchema = 0;
        public string currentCoordName = "";
        public string currentActiveTipName = "";
        public DataManagerWrapper dataWrapper;
        public HelpProvider helpProviderMain;
        public bool isDebug = false;
        public bool isModGearOK = false;
        public bool isModBevelGearOK = false;
        public long KeyID;
        public int fileType; // 1 - Modified Gear (PCDLrn CAD), 2 - Modified Gear(External CAD)
        // PC-DMIS Objects
        public PCDLRN.Application pcdApplication;
        public DmisMatrix pcdMatrix;
        public Machine pcdMachine;
        public DmisMatrix currentMatrix;
        public int currentHitNum;
        public string DefaultGearPath;

        // PC-DMIS Status
        public bool isPcdmisLoaded; // PC-DMIS EXE Loaded (not logged into PC-DMIS yet)
        public bool isPcdmisLoading; // PC-DMIS EXE Loading (not logged into PC-DMIS yet)
        public bool isPcdmisOnline; // PC-DMIS EXE Online (already logged into PC-DMIS)
        public bool failLoadingPcdmis;
        public bool isExecuting; // PC-DMIS EXE Executing measurement
        public bool bCreateLogFile = true;
        /// <summary>
        /// Plain pass-through to activeFileName with no validation; an empty string is the starting
        /// value.
        /// </summary>
        public string ActiveFileName
        {
            get
            {
                return activeFileName;
            }
            set
            {
                activeFileName = value;
            }
        }
        public int SchemaNumber
        {
            get
            {
                return schmaNo;
            }
            set
            {
                schmaNo = value;
            }
        }
        /// <summary>
        /// The constructor fills this from the cached "LogFileName" registry value, whose default
        /// is GearLog.txt inside the Data folder under the startup path.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return logFileName;
            }
            set
            {
                logFileName = value;
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this is "" until the constructor
        /// assigns the registry value through LogFileName.
        /// </summary>
        private string logFileName = "";

        // PlotServers Status
        public bool isPlotSvrLoading;
        public bool isPlotSvrLoaded;
        public bool isPlotSvrInited;

        // File Status
        public bool isFileOpened;
        public bool isDirty;

        // Manual Master Points
        public bool isManualMasterPointsHit; // marked each points hit in DmisMatrix
        public bool isCalibCmdFromMeasDlg;
        public     bool            isReadoutXYZVisible = false;

        public bool isBusyNow;
        public bool isSuccessful;
        public bool isPcdmisVisible = false;
        public bool isMachineInitedAlign = false; // executing autoinit when PC-DMIS status is online by cmd

        // Configuration File status3
        public int AutoPh9 = 0;
        public int showSDlg = 1;
        public int resetGs = 1;
        public int LoadPrb = 1;
        public int MovPh9 = 1;
        public int RotPh9 = 1;
        public int UsePh9 = 0;
        public int SavPrg = 1;
        public int OWAlign = 1;
        public int DefUsePh9 = 1;
        public int searchOrder = 0; //	Search Order (default = 0, Desired XYZ), ( 0 - Desired XYZ, 1-Nearest )
        public int PrintToPrinter = 1;
        public int PrintToFile = 1;
        public int PrintToFilePDF = 1;
        public string DefProbePath = "";
        public string DefAlignPath = "";
        public string DefProgPath = "";

        //redefine variables for using Point to Point auto measure
        private int PTPAutoMove = 0;
        private double PTPAutoMoveDistance = 0.0;

        // Auto Data Collect
        public PointsMatrix manualMasterPoints;

        private System.Windows.Forms.OpenFileDialog openBevelFileDlg;
        private System.Windows.Forms.ImageList imageListMenu;
        public System.Windows.Forms.ProgressBar pgsBarMain;
        private DockingManagerExtender.DockingManagerExtender dockingManagerExtender1;
        public System.Windows.Forms.TreeView tvwParams;
        private System.Windows.Forms.ImageList imageListTreeView;
        private System.Windows.Forms.SaveFileDialog saveBevelFileDialog;

        public System.Windows.Forms.Panel panelMessage;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitterMessage;
        public System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.PictureBox picLogo;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Timer timerMain;

        // Log File
        public System.IO.FileStream LogFileStream;
        public System.IO.StreamWriter logWriter;

        // Spiral Bevel Gear
        public Measure mesBevel; // Spiral Bevel Gear Measure
        public Analysis evaBevel; // Spiral Bevel Gear Analysis
        /// <summary>
        /// Untyped list, so items are stored as object and must be cast back when read.
        /// </summary>
        public ArrayList bevelGears = new ArrayList();
        public BevelReportServer svrBevelReport;
        /// <summary>
        /// Also untyped; holds tip names as objects.
        /// </summary>
        public ArrayList TipList = new ArrayList(); //used to store the tip names
        // Cylinder Gear
        public RalraNor.Gear.CylinderGear.Lib.CylGear cylinderGear;
        public CYGMeasure mesCylGear;
        public CYGAnalysis evaCylGear;

        // Forms
        public FormNew frmNewFile;
        public FormCYGParamsDef frmCYGParams;
        public FormCYGMeasure frmCYGMeasure;
        public FormCYGEval frmCYGAnalysis;
        public FormCYGAlign frmCYGAlign;
        public FormGearParams frmBVGParams;
        public FormAlignment frmAlignment;
        public FormMeasure frmMeasure;
        public FormAnalysis frmAnalysis;
        public AlignWizard frmAlignWizard;
        public FormFaceRootPar frmFaceRoot;
        private FormReadXYZ frmReadXYZ;

        // Modal Dialog Flags
        public bool isAlignDlgOpened = false;
        public bool isMeasureDlgOpened = false;
        public bool isAnalysisDlgOpened = false;
        public bool isModifyDlgOpened = false;
        public bool isNewFileDlgOpened = false;
        public bool isGoingToRestart = false;

        // Registry Keys
        public Hashtable regKeys;
        /// <summary>
        /// The writable HKCU\Software\WAI\Gear key returned by InitRegistrySetting; GetOptionsValue
        /// and WriteOptionsValue open its Options subkey, so this must be set before either is
        /// called.
        /// </summary>
        public RegistryKey keyMain;
        public System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripButton tsbOpen;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbProbe;
        private System.Windows.Forms.ToolStripButton tsbAlign;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbMeasure;
        private System.Windows.Forms.ToolStripButton tsbAnalyze;
        private System.Windows.Forms.ToolStripButton tsbDefine;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        public MenuStrip menuStripMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        public ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem measureToolStripMenuItem;
        private ToolStripMenuItem measureToolStripMenuItem1;
        private ToolStripMenuItem analyzeToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem mAsterFlankToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem modifyGeometricParametersToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem probeCalibrationToolStripMenuItem;
        private ToolStripMenuItem alignmentCreationToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem dataViewerToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem11;
        private ToolStripMenuItem browseDataFolderToolStripMenuItem;
        private ToolStripMenuItem createLogFileToolStripMenuItem;
        public ToolStripMenuItem parametersTreeWindowToolStripMenuItem;
        public ToolStripMenuItem statusWindowToolStripMenuItem;
        public ToolStripMenuItem statusbarToolStripMenuItem;
        public ToolStripMenuItem toolbarToolStripMenuItem;
        private ToolStripMenuItem contentsAndIndexToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem12;
        private ToolStripMenuItem aboutPCDMISGEARToolStripMenuItem;
        public ToolStripMenuItem englishToolStripMenuItem;
        public ToolStripMenuItem chineseToolStripMenuItem;
        private ToolStripMenuItem germanToolStripMenuItem;
        private ToolStripMenuItem frenchToolStripMenuItem;
        private ToolStripMenuItem italianToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripButton tsbHelp;
        public StatusStrip statusStripMain;
        public ToolStripStatusLabel tssMessage;
        public ToolStripStatusLabel tssPartProgram;
        public ToolStripStatusLabel tssPcdmisVisible;
        public ToolStripStatusLabel tssUnits;
        public ToolStripStatusLabel tssActiveTip;
        private ToolStripStatusLabel tssAlignName;
        public ToolStripStatusLabel tssLabelX;
        public ToolStripStatusLabel tssUpdateX;
        public ToolStripStatusLabel tssLabelY;
        public ToolStripStatusLabel tssUpdateY;
        public ToolStripStatusLabel tssLabelZ;
        public ToolStripStatusLabel tssUpdateZ;
        public ToolStripStatusLabel tssPCDConnected;

        /// <summary>
        /// Opens or creates HKCU\Software\WAI\Gear\Options. Each known option follows the same
        /// pattern: if the value is missing, the default is written to the registry and also added
        /// to regKeys, otherwise the stored value is added as read. regKeys is recreated at the
        /// start, so Hashtable.Add does not meet duplicate keys across calls. It returns the Gear
        /// key, not Options.
        /// </summary>
        private RegistryKey InitRegistrySetting()
        {
            regKeys = new Hashtable();

			RegistryKey rkSoftware = Registry.CurrentUser;
			// Software is opened writable without a null check, because the subkeys below may need
			// to be created.
			RegistryKey rksfwr = rkSoftware.OpenSubKey("Software", true);
			RegistryKey keyWAI2 = rksfwr.OpenSubKey("WAI", true);
			// CreateSubKey returns a writable key, so the later writable opens and SetValue calls
			// work on a key created in this run as well as on an existing one.
			if (keyWAI2 == null) keyWAI2 = rksfwr.CreateSubKey("WAI");
			RegistryKey keyGear2 = keyWAI2.OpenSubKey("Gear", true);
			if (keyGear2 == null) keyGear2 = keyWAI2.CreateSubKey("Gear");
			RegistryKey keyOptions = keyGear2.OpenSubKey("Options", true);
			if ( keyOptions == null ) keyOptions = keyGear2.CreateSubKey("Options");

            // Get Language

            object obj = keyOptions.GetValue("Language");
            // Only "English" and "Chinese" are recognised by the constructor; any other stored
            // text falls back to the invariant culture.
            if (obj == null)
            {
                keyOptions.SetValue("Language", "English");
                regKeys.Add("Language", "English");
            }
            else
            {
                regKeys.Add("Language", obj);
            }

            // Get Version
            obj = keyOptions.GetValue("Version");
            if (obj == null)
            {
                keyOptions.SetValue("Version", "1.0");
                regKeys.Add("Version", "1.0");
            }
            else
            {
                regKeys.Add("Version", obj);
            }
            
            // Get Show PC-DMIS Interface

            obj = keyOptions.GetValue("PCDisVisible");
            if (obj == null)
            {
                // Stored as a bool, which the registry keeps as text; see regKeys for how the
                // cached type changes between runs.
                keyOptions.SetValue("PCDisVisible", false);
                regKeys.Add("PCDisVisible", false);
            }
            else
            {
                regKeys.Add("PCDisVisible", obj);
            }
            
            // Get PreHit Distance

            obj = keyOptions.GetValue("PrehitDistance");
            // Distance and speed defaults are stored as strings, not numbers, so readers must
            // parse them. Parsing with the current thread culture is affected by the language
            // chosen in the constructor.
            if (obj == null)
            {
                keyOptions.SetValue("PrehitDistance", "1.0");
                regKeys.Add("PrehitDistance", "1.0");
            }
            else
            {
                regKeys.Add("PrehitDistance", obj);
            }

            // Get Retract Distance

            obj = keyOptions.GetValue("RetractDistance");
            if (obj == null)
            {
                keyOptions.SetValue("RetractDistance", "1.0");
                regKeys.Add("RetractDistance", "1.0");
            }
            else
            {
                regKeys.Add("RetractDistance", obj);
            }

            // Get Defalut TouchSpeed
            obj = keyOptions.GetValue("TouchSpeed");
            if (obj == null)
            {
                keyOptions.SetValue("TouchSpeed", "2");
                regKeys.Add("TouchSpeed", "2");
            }
            else
            {
                regKeys.Add("TouchSpeed", obj);
            }

            // Get Default Move Speed
            obj = keyOptions.GetValue("MoveSpeed");
            if (obj == null)
            {
                keyOptions.SetValue("MoveSpeed", "50");
                regKeys.Add("MoveSpeed", "50");
            }
            else
            {
                regKeys.Add("MoveSpeed", obj);
            }

            // Get Clear Distance

            obj = keyOptions.GetValue("ClearDistance");
            if (obj == null)
            {
                keyOptions.SetValue("ClearDistance", "10.0");
                regKeys.Add("ClearDistance", "10.0");
            }
            else
            {
                regKeys.Add("ClearDistance", obj);
            }

            // Get Clear Height

            obj = keyOptions.GetValue("ClearHeight");
            if (obj == null)
            {
                keyOptions.SetValue("ClearHeight", "50.0");
                regKeys.Add("ClearHeight", "50.0");
            }
            else
            {
                regKeys.Add("ClearHeight", obj);
            }

            // Get Point Density
            obj = keyOptions.GetValue("PointDensity");
            if (obj == null)
            {
                keyOptions.SetValue("PointDensity", "2");
                regKeys.Add("PointDensity", "2");
            }
            else
            {
                regKeys.Add("PointDensity", obj);
            }

            // Get ScanSpeed

            obj = keyOptions.GetValue("ScanSpeed");
            if (obj == null)
            {
                keyOptions.SetValue("ScanSpeed", "10");
                regKeys.Add("ScanSpeed", "10");
            }
            else
            {
                regKeys.Add("ScanSpeed", obj);
            }

            // Get Configuration Info

            obj = keyOptions.GetValue("ShowSplashWindow");
            if (obj == null)
            {
                // The four Show* window flags and ShowSplashWindow default to true and follow the
                // same bool-then-string pattern as PCDisVisible.
                keyOptions.SetValue("ShowSplashWindow", true);
                regKeys.Add("ShowSplashWindow", true);
            }
            else
            {
                regKeys.Add("ShowSplashWindow", obj);
            }

            obj = keyOptions.GetValue("ShowToolbar");
            if (obj == null)
            {
                keyOptions.SetValue("ShowToolbar", true);
                regKeys.Add("ShowToolbar", true);
            }
            else
            {
                regKeys.Add("ShowToolbar", obj);
            }

            obj = keyOptions.GetValue("ShowStatusbar");
            if (obj == null)
            {
                keyOptions.SetValue("ShowStatusbar", true);
                regKeys.Add("ShowStatusbar", true);
            }
            else
            {
                regKeys.Add("ShowStatusbar", obj);
            }

            obj = keyOptions.GetValue("ShowStatusWindow");
            if (obj == null)
            {
                keyOptions.SetValue("ShowStatusWindow", true);
                regKeys.Add("ShowStatusWindow", true);
            }
            else
            {
                regKeys.Add("ShowStatusWindow", obj);
            }

            obj = keyOptions.GetValue("ShowParametersWindow");
            if (obj == null)
            {
                keyOptions.SetValue("ShowParametersWindow", true);
                regKeys.Add("ShowParametersWindow", true);
            }
            else
            {
                regKeys.Add("ShowParametersWindow", obj);
            }

            // Get Default Gear File Path

            obj = keyOptions.GetValue("DefWorkingFolder");
            if (obj == null)
            {
                // The default is the Data folder under the executable's startup path; the
                // constructor later creates this folder if it does not exist.
                keyOptions.SetValue("DefWorkingFolder", Path.Combine(System.Windows.Forms.Application.StartupPath, "Data"));
                regKeys.Add("DefWorkingFolder", Path.Combine(System.Windows.Forms.Application.StartupPath, "Data"));
            }
            else
            {
                regKeys.Add("DefWorkingFolder", obj);
            }


            // Get Default Log File Name

            obj = keyOptions.GetValue("LogFileName");
            if (obj == null)
            {
                // The default log file sits inside the same Data folder as the default working
                // folder.
                keyOptions.SetValue("LogFileName", Path.Combine(System.Windows.Forms.Application.StartupPath, "Data", "GearLog.txt"));
                regKeys.Add("LogFileName", Path.Combine(System.Windows.Forms.Application.StartupPath, "Data", "GearLog.txt"));
            }
            else
            {
                regKeys.Add("LogFileName", obj);
            }
            // Get Warnning Message Switch
			obj = keyOptions.GetValue("WarnRotPh9");
            if (obj == null)
            {
                // The three Warn* switches are stored as the literal string "True", unlike the
                // bool defaults above, so they are strings on every run.
                keyOptions.SetValue("WarnRotPh9", "True");
                regKeys.Add("WarnRotPh9", "True");
            }
            else
            {
                regKeys.Add("WarnRotPh9", obj);
            }

            obj = keyOptions.GetValue("WarnMovPh9");
            if (obj == null)
            {
                keyOptions.SetValue("WarnMovPh9", "True");
                regKeys.Add("WarnMovPh9", "True");
            }
            else
            {
                regKeys.Add("WarnMovPh9", obj);
            }

            obj = keyOptions.GetValue("WarnLoadProbe");
            if (obj == null)
            {
                keyOptions.SetValue("WarnLoadProbe", "True");
                regKeys.Add("WarnLoadProbe", "True");
            }
            else
            {
                regKeys.Add("WarnLoadProbe", obj);
            }
            // The subkey handles opened above are not kept; only the Gear key is returned and
            // stored by the caller in keyMain.
            return keyGear2;
        }

        /// <summary>
        /// Opens Options read-only under keyMain on each call. It returns null when the Options key
        /// is missing, and also when the named value is absent, because GetValue then yields null.
        /// The stored value must be a string registry value for the cast to succeed.
        /// </summary>
        private string GetOptionsValue(string keyName)
        {
            string val = "";
            RegistryKey keyOptions = keyMain.OpenSubKey("Options");
            if (keyOptions != null)
                val = (string)keyOptions.GetValue(keyName);
            else
                return null;
            return val;
        }

        /// <summary>
        /// Opens Options writable and stores the value as a string. It returns false only when the
        /// Options key does not exist, and then nothing is written.
        /// </summary>
        public bool WriteOptionsValue(string keyName, string keyValue)
        {
            RegistryKey keyOptions = keyMain.OpenSubKey("Options", true);
            if (keyOptions != null)
            {
                keyOptions.SetValue(keyName, keyValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registry setup must run first because keyMain and regKeys are needed by every step that
        /// follows. The culture is set before InitializeComponent so that resource lookups made
        /// while building the controls use the chosen language.
        /// </summary>
        public FormMain()
        {
            keyMain = InitRegistrySetting();

            string language = GetOptionsValue("Language");
            // Example: a stored "Chinese" gives culture "zh-CN"; "English", any other text or a
            // null result from GetOptionsValue gives "", the invariant culture.
            switch (language)
            {
                case "English":
                    culture = "";
                    break;

                case "Chinese":
                    culture = "zh-CN";
                    break;

                default:
                    culture = "";
                    break;
            }

            // CurrentCulture controls number and date formatting on this thread, and
            // CurrentUICulture controls which localized resources a ResourceManager picks.
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // DefWorkingFolder is always present in regKeys after InitRegistrySetting, either as
            // read or as the Data folder default. DirectoryInfo.Create also builds any missing
            // parent folders.
            DefaultGearPath = (string)regKeys["DefWorkingFolder"];
            DirectoryInfo di = new DirectoryInfo(DefaultGearPath);
            if (!di.Exists)
                di.Create();

            // Taken from the cache, so the path is the one read at startup even if the registry
            // changes later.
            LogFileName = (string)regKeys["LogFileName"];

            // Define The CHM File
            helpProviderMain = new HelpProvider();
            // Attaches the help file with its table of contents to this form. The form's help
            // button only appears when both the minimize and maximize boxes are turned off.
            helpProviderMain.HelpNamespace = "PcdmisGear.chm";
            helpProviderMain.SetHelpNavigator(this, HelpNavigator.TableOfContents);
            helpProviderMain.SetShowHelp(this, true);
            this.HelpButton = true;

            // Overwrites the stored version with this build's Version text on each start; the
            // result of the write is ignored.
            WriteOptionsValue("Version", Version);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Standard WinForms dispose pattern: the designer component container is released only on
        /// an explicit dispose, and the base form always gets the call.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
