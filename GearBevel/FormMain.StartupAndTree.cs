/*
 * Starts the program and fills the parameters tree of the main form. Main reads or creates the
 * Options key under HKCU\Software\WAI\Gear, may show a splash form, and checks two license modules
 * through the HaspServer COM object while pumping window messages. It quits if neither module is
 * enabled or another process with the same name is running; only then does it run the form.
 * FormMain_Load applies the saved view settings in regKeys to menus and panels, resets the tree
 * and starts the log. The tree holds up to three root nodes in the order gear, measurement,
 * evaluation, and the ClearTree overloads remove a root by position, so UpdateItemsTree must add
 * them in that order.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using System.Reflection;

using PCDLRN;
using HASPSERVLib;

using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;
using DockingManagerExtender;
using MODGEARHXFILELib;
using NJFLib.Controls;

namespace RalraNor.Gear
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point, run in a single-threaded apartment as Windows Forms needs. The order of
        /// steps matters: options and splash first, then the license checks, then the instance
        /// check, and only then Application.Run, which raises Load on the form.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            RegistryKey regHKCU = Registry.CurrentUser;
            // OpenSubKey with true asks for write access, so missing child keys can be created
            // below it. Each level is opened and, if it comes back null, created, so the path
            // Software\WAI\Gear\Options exists after these steps even on a first run.
            RegistryKey regSW = regHKCU.OpenSubKey("Software", true);
            RegistryKey regWAI = regSW.OpenSubKey("WAI", true);
            if (regWAI == null)
            {
                regWAI = regSW.CreateSubKey("WAI");
            }
            RegistryKey regKEY = regWAI.OpenSubKey("Gear", true);
            if (regKEY == null)
            {
                regKEY = regWAI.CreateSubKey("Gear");
            }
            RegistryKey regValues = regKEY.OpenSubKey("Options", true);
            if (regValues == null)
            {
                regValues = regKEY.CreateSubKey("Options");
            }
            // A missing value is written as true and read back. SetValue stores a bool as its
            // text, so the value read back is the string "True".
            object objSplash = regValues.GetValue("ShowSplashWindow");
            if (objSplash == null)
            {
                regValues.SetValue("ShowSplashWindow", true);
                objSplash = regValues.GetValue("ShowSplashWindow");
            }
            // Only the exact text "True" turns on the splash; any other text, such as "False" or
            // "1", leaves formSplash null.
            string strSplashValue = objSplash.ToString();
            // Resource names such as "PortlockError" are looked up in the Gear.strings resources
            // of this assembly; GetString returns null for a name that is not there.
            ResourceManager resourceManager = new ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());
            FormSplash formSplash = null;
            if (strSplashValue == "True")
            {
                formSplash = new FormSplash();
                formSplash.Show();
            }

            // The splash stays shown but is no longer held above other windows.
            if (formSplash != null)
            {
                formSplash.TopMost = false;
            }
            // The form is created before the checks so that the worker thread can write its flags
            // into it.
            FormMain formMain = new FormMain();

            // isSuccessful is the handshake between the two threads: it is reset here and set to
            // true by CheckOptionsInKey once both module checks are done.
            formMain.isSuccessful = false;
            // Check hardward lock by multi-threading
            ThreadStart threadStart = new ThreadStart(formMain.CheckOptionsInKey);
            // The checks run on a separate thread while this loop keeps calling DoEvents, so the
            // splash keeps painting and answering messages until the flag flips; the loop has no
            // time limit and ends once CheckOptionsInKey sets the flag.
            Thread childThread = new Thread(threadStart);
            childThread.Start();

            while (!formMain.isSuccessful)
            {
                System.Windows.Forms.Application.DoEvents();
            }


            // The splash is closed only if it was created above.
            if (strSplashValue == "True" && formSplash != null)
            {
                formSplash.Close();
            }



            // Module numbers passed to IsPortLockOK; the same two numbers are used in
            // CheckOptionsInKey.
            int moduleMain = 61;
            int moduleBevel = 80;

            // The flags are checked again on this thread, and these results replace the ones the
            // worker thread stored, so they are what the test below and the form see.
            formMain.isModGearOK = IsPortLockOK(moduleMain);
            formMain.isModBevelGearOK = IsPortLockOK(moduleBevel);

            // Startup goes on if at least one module is enabled. For example, 61 enabled and 80
            // not gives true || false, so the message is skipped. With both disabled the message
            // box is shown and Main returns without running the form.
            if (!(formMain.isModGearOK || formMain.isModBevelGearOK))
            {
                MessageBox.Show(resourceManager.GetString("PortlockError"), "Portlock", MessageBoxButtons.OK);
                return;
            }

            // Debug mode is on when any argument equals "/d" exactly. The match is case-sensitive,
            // so "/D" does not count, and the argument's position among the others doesn't matter.
            bool isDebug = false;
            for (int n = 0; n < args.Length; n++)
            {
                if (args[n] == "/d")
                {
                    isDebug = true;
                }
            }


            // The instance check comes after the license checks, so a second copy still runs both
            // lock queries before it quits.
            if (IsProcessStartedUp())
            {
                MessageBox.Show("A previous instance of PC-DMIS BEVEL GEAR is running, please close it and try again.", "Instance", MessageBoxButtons.OK);
                return;
            }

            // isDebug is set before Run so that the form's Load handler and later code can read
            // it.
            formMain.isDebug = isDebug;
            System.Windows.Forms.Application.Run(formMain);

        }

        /// <summary>
        /// Reports whether more than one process named "GearBevel" is running. The list includes
        /// this process when its name matches, so a count of 2 (this one plus one earlier) gives
        /// true and a count of 1 gives false.
        /// </summary>
        static private bool IsProcessStartedUp()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("GearBevel");

            //begin counter the main gear..
            int GearThreads = processes.Length;
            //counter done.
            if (GearThreads > 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Asks the HaspServer COM object whether feature number module is enabled, and returns
        /// true only when IsFeatureEnabled returns exactly 1. If the COM class cannot be created,
        /// any exception from the constructor is caught and the result is false. status is passed
        /// in as 0.
        /// </summary>
        static private bool IsPortLockOK(int module)
        {
            HaspServer svr = null;

            try
            {
                svr = new HaspServerClass();
            }
            catch
            {
                // No valid server installed on this machine...
                return false;
            }

            int status = 0;

            // Any return value other than 1, including 0 or a negative code, counts as not
            // enabled.
            if (svr.IsFeatureEnabled(module, status) != 1)
            {
                // Not enabled!
                return false;
            }
            // all else succeeded, so the subscription feature is available.
            return true;
        }

        /// <summary>
        /// Worker-thread body started from Main. It stores the results of both module checks in
        /// isModGearOK and isModBevelGearOK and sets isSuccessful last, because that flag is the
        /// signal the waiting loop in Main polls; setting it earlier would let Main go on before
        /// the flags are written.
        /// </summary>
        private void CheckOptionsInKey()
        {
            int moduleMain = 61;
            int moduleBevel = 80;

            isModGearOK = IsPortLockOK(moduleMain);
            isModBevelGearOK = IsPortLockOK(moduleBevel);

            isSuccessful = true;
        }

        /// <summary>
        /// Returns the id of the attached key as reported by the HaspServer object. It also returns
        /// 0 when the COM class cannot be created.
        /// </summary>
        private long GetKeyID()
        {
            long keyID;
            HaspServer svr = null;

            try
            {
                svr = new HaspServerClass();
            }
            catch
            {
                // No valid server installed on this machine...
                return 0;
            }

            keyID = svr.GetKeyID();

            return keyID;
        }



        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Load handler, run by Application.Run before the form is first shown. It sets the window
        /// title and starts timerMain. It shows the culture and each stored view option in its menu
        /// item's check mark and in the matching control. It then rebuilds the tree and, when
        /// logging is on, starts a fresh log file.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            ResourceManager rm = new ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());
            // The title is Product, then " v", then Version, so with a Version of 2.1 the caption
            // ends in " v2.1".
            Product = "PC-DMIS GEAR";


            Text = Product + " v" + Version;
            // FormReadXYZ gets this form as its constructor argument.
            frmReadXYZ = new FormReadXYZ(this);
            timerMain.Start();
            // Only "zh-CN" checks the Chinese menu item; any other culture text, including an
            // empty one, falls to the English item. The two items are set opposite to each other,
            // so exactly one is checked.
            string cultureTxt = culture;
            switch (cultureTxt)
            {
                case "zh-CN":
                    chineseToolStripMenuItem.Checked = true;
                    englishToolStripMenuItem.Checked = false;
                    break;
                default:
                    englishToolStripMenuItem.Checked = true;
                    chineseToolStripMenuItem.Checked = false;
                    break;
            }

            // Each stored option is turned to text and compared with "True"; any other text counts
            // as off. The menu check mark and the visibility of the matching control are set
            // together so the menu shows the current state.
            if (regKeys["ShowParametersWindow"].ToString() == "True")
            {
                parametersTreeWindowToolStripMenuItem.Checked = true;
                // ShowAllContents and HideAllContents act on every content of the docking manager,
                // not only the parameters tree.
                dockingManagerExtender1.DockingManager.ShowAllContents();
            }
            else
            {
                parametersTreeWindowToolStripMenuItem.Checked = false;
                dockingManagerExtender1.DockingManager.HideAllContents();
            }

            if (regKeys["ShowToolbar"].ToString() == "True")
            {
                toolbarToolStripMenuItem.Checked = true;
                tsMain.Visible = true;
            }
            else
            {
                toolbarToolStripMenuItem.Checked = false;
                tsMain.Visible = false;
            }

            if (regKeys["ShowStatusbar"].ToString() == "True")
            {
                statusbarToolStripMenuItem.Checked = true;
                statusStripMain.Visible = true;
            }
            else
            {
                statusbarToolStripMenuItem.Checked = false;
                statusStripMain.Visible = false;
            }

            // The status window needs both the collapsible splitter and panelMessage to be shown
            // or hidden together.
            if (regKeys["ShowStatusWindow"].ToString() == "True")
            {
                statusWindowToolStripMenuItem.Checked = true;
                this.collapsibleSplitterMessage.Show();
                panelMessage.Visible = true;
            }
            else
            {
                statusWindowToolStripMenuItem.Checked = false;
                this.collapsibleSplitterMessage.Hide();
                panelMessage.Visible = false;
            }

            // isPcdmisVisible keeps the stored setting for later code, and the status strip label
            // gets the matching localized text.
            if (regKeys["PCDisVisible"].ToString() == "True")
            {
                tssPcdmisVisible.Text = rm.GetString("PCDVISIBLE");
                isPcdmisVisible = true;
            }
            else
            {
                tssPcdmisVisible.Text = rm.GetString("PCDINVISIBLE");
                isPcdmisVisible = false;
            }


            // The tree is emptied before InitItemsTree runs so that its nodes are not added after
            // leftovers from earlier content.
            ClearTree();
            InitItemsTree();

            // When logging is enabled, an older log is deleted first, so each start begins a new
            // file. The writer is created only if none exists yet.
            if (bCreateLogFile)
            {
                if (File.Exists(LogFileName))
                {
                    File.Delete(LogFileName);
                }

                if (logWriter == null)
                {
                    logWriter = new StreamWriter(LogFileName);
                    // AutoFlush writes each line straight through, so the log keeps what was
                    // written even if the program stops without closing the writer.
                    logWriter.AutoFlush = true;
                }
                // The first line records Version and the local time from DateTime.Now.
                logWriter.WriteLine("Startup PC-DMIS Gear {0} ...  {1}", Version, DateTime.Now.ToString());
            }



        }

        /// <summary>
        /// Removes every root node, whichever gear type the tree was built for.
        /// </summary>
        public void ClearTree()
        {
            tvwParams.Nodes.Clear();
        }
        /// <summary>
        /// Removes the root at index 0, which is the gear node when the tree was built by
        /// UpdateItemsTree. The overload is picked by the argument's type, but the node removed is
        /// chosen by position alone. Nothing happens on an empty tree.
        /// </summary>
        public void ClearTree(BevelGear bvGear)
        {
            if (tvwParams.Nodes.Count > 0)
            {
                tvwParams.Nodes.RemoveAt(0);
            }
        }
        /// <summary>
        /// Works like the BevelGear overload: the cylinder gear root is expected at index 0, and an
        /// empty tree is left as it is.
        /// </summary>
        public void ClearTree(CylGear cylGear)
        {
            if (tvwParams.Nodes.Count > 0)
            {
                tvwParams.Nodes.RemoveAt(0);
            }
        }
        /// <summary>
        /// Removes the root at index 1, the measurement node in the gear, measurement, evaluation
        /// order; it needs at least two roots. Removal shifts later roots down. With roots Gear,
        /// Meas, Eval, calling the BevelGear overload first leaves Meas, Eval, and this overload
        /// would then remove Eval.
        /// </summary>
        public void ClearTree(Measure mesBVGear)
        {
            if (tvwParams.Nodes.Count > 1)
            {
                tvwParams.Nodes.RemoveAt(1);
            }
        }
        /// <summary>
        /// Removes the root at index 2, the evaluation node, and does nothing when fewer than three
        /// roots exist.
        /// </summary>
        public void ClearTree(Analysis evaBVGear)
        {
            if (tvwParams.Nodes.Count > 2)
            {
                tvwParams.Nodes.RemoveAt(2);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the current gear type. Gear, measurement and evaluation
        /// objects are added in that order so their roots land at indexes 0, 1 and 2, the positions
        /// the ClearTree overloads remove. A null object is skipped, which moves the later roots up
        /// by one. If gearType matches neither case, the tree is left empty.
        /// </summary>
        public void UpdateItemsTree()
        {
            ClearTree();

            if (gearType == GearType.SpiralBevelGear)
            {
                // For spiral bevel gears only the first entry of bevelGears is shown. With an
                // empty list, the label-only skeleton from AddItemsToTree() is used instead, and
                // mesBevel and evaBevel are not added.
                if (bevelGears.Count > 0)
                {
                    // The cast expects the entry to be a BevelGear; a null entry passes the cast
                    // and is skipped by the test below.
                    BevelGear bvGear = (BevelGear)bevelGears[0];

                    if (bvGear != null)
                    {
                        AddItemsToTree(bvGear, false);
                    }
                    if (mesBevel != null)
                    {
                        AddItemsToTree(mesBevel, false);
                    }
                    if (evaBevel != null)
                    {
                        AddItemsToTree(evaBevel, false);
                    }
                }
                else
                {
                    AddItemsToTree();
                }
            }

            // This is a separate test, not an else; gearType holds one value, so at most one of
            // the two branches runs.
            if (gearType == GearType.CylindricalGear)
            {

                // Cylindrical gears use the single objects cylinderGear, mesCylGear and evaCylGear
                // rather than a list.
                if (cylinderGear != null)
                {
                    AddItemsToTree(cylinderGear, false);
                }
                if (mesCylGear != null)
                {
                    AddItemsToTree(mesCylGear);
                }
                // AddItemsToTree(CYGAnalysis) reads mesCylGear as well as evaCylGear, so it needs
                // both to be set.
                if (evaCylGear != null)
                {
                    AddItemsToTree(evaCylGear);
                }
            }

        }

        /// <summary>
        /// Builds a skeleton of the three roots with labels only and no values, used when there is
        /// no bevel gear to show. Gear has Name and GearType entries ending in " : " plus
        /// GeometryParameters; Measurement has Parameters and Features; Evaluate has
        /// PlotInformation and Features.
        /// </summary>
        public void AddItemsToTree()
        {
            // A new ResourceManager over Gear.strings is made on each call. GetString returns null
            // for a missing name, and concatenating null leaves just the " : " suffix.
            ResourceManager rm = new ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());
            TreeNode treeNodeGearRv, treeNodeMeasRv, treeNodeEvalRv, treeNodex;
            // Node image numbers below are indexes into imageListTreeView, which is attached here
            // before any node is added.
            tvwParams.ImageList = imageListTreeView;

            string strItem = "";

            ///////////////////////////////////////////////////////////////////////////
            /// Gear
            strItem = rm.GetString("Gear");
            treeNodeGearRv = new TreeNode(strItem);
            treeNodeGearRv.ExpandAll();
            // ImageIndex and SelectedImageIndex get the same value so the icon does not change
            // when the node is selected.
            treeNodeGearRv.ImageIndex = 1;
            treeNodeGearRv.SelectedImageIndex = 1;

            strItem = rm.GetString("Name");
            treeNodex = new TreeNode(strItem + " : ");
            treeNodeGearRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("GearType");
            treeNodex = new TreeNode(strItem + " : ");
            treeNodex.ImageIndex = 7;
            treeNodex.SelectedImageIndex = 7;
            treeNodeGearRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("GeometryParameters");
            treeNodex = new TreeNode(strItem);
            treeNodex.ImageIndex = 10;
            treeNodex.SelectedImageIndex = 10;
            treeNodeGearRv.Nodes.Add(treeNodex);

            // Roots are added in the order gear, measurement, evaluation, the positions the
            // ClearTree overloads rely on.
            tvwParams.Nodes.Add(treeNodeGearRv);


            ///////////////////////////////////////////////////////////////////////////
            /// Measure
            strItem = rm.GetString("Measurement");
            treeNodeMeasRv = new TreeNode(strItem);
            treeNodeMeasRv.ExpandAll();
            treeNodeMeasRv.ImageIndex = 2;
            treeNodeMeasRv.SelectedImageIndex = 2;

            strItem = rm.GetString("Parameters");
            treeNodex = new TreeNode(strItem);
            treeNodex.ImageIndex = 8;
            treeNodex.SelectedImageIndex = 8;
            treeNodeMeasRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("Features");
            treeNodex = new TreeNode(strItem);
            treeNodex.ImageIndex = 11;
            treeNodex.SelectedImageIndex = 11;
            treeNodeMeasRv.Nodes.Add(treeNodex);

            tvwParams.Nodes.Add(treeNodeMeasRv);

            ///////////////////////////////////////////////////////////////////////////
            /// Evalate
            strItem = rm.GetString("Evaluate");
            treeNodeEvalRv = new TreeNode(strItem);
            treeNodeEvalRv.ExpandAll();
            treeNodeEvalRv.ImageIndex = 3;
            treeNodeEvalRv.SelectedImageIndex = 3;

            strItem = rm.GetString("PlotInformation");
            treeNodex = new TreeNode(strItem);
            treeNodex.ImageIndex = 9;
            treeNodex.SelectedImageIndex = 9;
            treeNodeEvalRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("Features");
            treeNodex = new TreeNode(strItem);
            treeNodex.ImageIndex = 11;
            treeNodex.SelectedImageIndex = 11;
            treeNodeEvalRv.Nodes.Add(treeNodex);

            tvwParams.Nodes.Add(treeNodeEvalRv);
        }

        /// <summary>
        /// Builds the Evaluate root for a cylindrical gear. It has a PlotInformation node with six
        /// "label : value" entries, then a Features node with Pitch_Runout (twelve entries),
        /// Profile (eight) and Helix_Lead (eight). Values come from the fields mesCylGear, whose
        /// pitch, profile and helix features hold the EvaParams, and evaCylGear, whose plotInfo
        /// fills the plot entries.
        /// </summary>
        public void AddItemsToTree(CYGAnalysis evalGear)
        {
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            TreeNode treeNodeEvalRv, treeNodePlotRv, treeNodex, treeNodey;
            string strItem = "";
            // mesCylGear and its measFeatures must be non-null here. These three references are
            // taken once and used for all feature entries below.
            CYGPitch pt = mesCylGear.measFeatures.featPitch;
            CYGProfile pr = mesCylGear.measFeatures.featProfile;
            CYGHelix he = mesCylGear.measFeatures.featHelix; ;
            // evaCylGear and its plotInfo must be non-null, since every plot entry reads a member
            // of pi.
            PlotInformation pi = evaCylGear.plotInfo;


            tvwParams.ImageList = imageListTreeView;

            ///////////////////////////////////////////////////////////////////////////
            /// Evalate
            strItem = rm.GetString("Evaluate");
            treeNodeEvalRv = new TreeNode(strItem);
            treeNodeEvalRv.ExpandAll();
            treeNodeEvalRv.ImageIndex = 3;
            treeNodeEvalRv.SelectedImageIndex = 3;

            strItem = rm.GetString("PlotInformation");
            treeNodePlotRv = new TreeNode(strItem);
            treeNodePlotRv.ImageIndex = 9;
            treeNodePlotRv.SelectedImageIndex = 9;

            treeNodePlotRv.ExpandAll();

            strItem = rm.GetString("ProgramNumber");
            // Each entry is the localized label, " : ", and the value as text; for example, a
            // ProgramNo of 12 shows as the label followed by " : 12".
            treeNodex = new TreeNode(strItem + " : " + pi.ProgramNo.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("SerialNumber");
            treeNodex = new TreeNode(strItem + " : " + pi.SerialNumber.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("Inspector");
            treeNodex = new TreeNode(strItem + " : " + pi.Inspector.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("MachineID");
            treeNodex = new TreeNode(strItem + " : " + pi.MachineID.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("DrawingNo");
            treeNodex = new TreeNode(strItem + " : " + pi.DrawingNo.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("PartMachNo");
            // The PartMachNo label is paired with pi.PartNumber.
            treeNodex = new TreeNode(strItem + " : " + pi.PartNumber.ToString());
            treeNodePlotRv.Nodes.Add(treeNodex);

            // The plot node is attached before the variable is reused for the Features node below,
            // so it stays in the tree.
            treeNodeEvalRv.Nodes.Add(treeNodePlotRv);


            strItem = rm.GetString("Features");
            treeNodePlotRv = new TreeNode(strItem);
            treeNodePlotRv.ImageIndex = 11;
            treeNodePlotRv.SelectedImageIndex = 11;

            treeNodePlotRv.ExpandAll();

            strItem = rm.GetString("Pitch_Runout");
            // Each feature group is a node whose entries are added to it before the group itself
            // is attached to Features.
            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("PlotMagnificationforPitcErrors");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.PlotMagnPitch.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("PlotMagnificationforRunout");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.PlotMagnRunout.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofCumulativePitchError");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.TolCumPitchError.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceforIndividualPitchError");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.TolIndPitchError.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceforAdjacentPitchError");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.TolAdjPitchError.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceforRunout");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.TolRunout.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("BallSize");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.BallSize.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MinimumDimensionoverBalls");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.MinOverBall.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MaximumDimensionoverBalls");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.MaxOverBall.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToothSpaceThicknessNominal");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.ThickNom.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToothSpaceThicknessMinimum");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.ThickMin.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToothSpaceThicknessMaximum");
            treeNodey = new TreeNode(strItem + " : " + pt.EvaParams.ThickMax.ToString());
            treeNodex.Nodes.Add(treeNodey);

            treeNodePlotRv.Nodes.Add(treeNodex);


            strItem = rm.GetString("Profile");

            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("StartofEvaluationRange");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.StartEvalRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("EndofEvaluationRange");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.EndEvalRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MagnificationofDeviations");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.MagnDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MagnificationofRange");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.MagnRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofProfileAngleDev");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.TolAngleDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofTotalProfileDev");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.TolTotalDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofProfileFormDev");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.TolFormDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofProfileError");
            treeNodey = new TreeNode(strItem + " : " + pr.EvaParams.TolProfError.ToString());
            treeNodex.Nodes.Add(treeNodey);

            // The Profile group is attached to Features after its eight entries.
            treeNodePlotRv.Nodes.Add(treeNodex);



            strItem = rm.GetString("Helix_Lead");
            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("StartofEvaluationRange");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.StartEvalRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("EndofEvaluationRange");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.EndEvalRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MagnificationofDeviations");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.MagnDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("MagnificationofRange");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.MagnRange.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofHelixAngleDev");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.TolAngleDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofTotalHelixDev");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.TolTotalDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofHelixFormDev");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.TolFormDev.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ToleranceofLeadError");
            treeNodey = new TreeNode(strItem + " : " + he.EvaParams.TolHelixError.ToString());
            treeNodex.Nodes.Add(treeNodey);

            treeNodePlotRv.Nodes.Add(treeNodex);

            // Features goes under Evaluate only after all three groups are in it. Evaluate then
            // becomes the last root; after the gear and measurement roots it sits at index 2.
            treeNodeEvalRv.Nodes.Add(treeNodePlotRv);
            tvwParams.Nodes.Add(treeNodeEvalRv);

        }

        /// <summary>
        /// Builds the Measurement root for a cylindrical gear from mesGear. It has a Parameters
        /// node with the probe, speed, distance, scan and boundary settings. It then has a Features
        /// node with Pitch_Runout, Profile, Helix_Lead and a TipRootCircle group that nests
        /// TipCircle and RootCircle one level deeper.
        /// </summary>
        public void AddItemsToTree(CYGMeasure mesGear)
        {
            ResourceManager rm = new ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());


            tvwParams.ImageList = imageListTreeView;

            TreeNode treeNodeMeasRv, treeNodePrmrRv, treeNodex, treeNodey, treeNodez;
            string strItem = "";

            /// Measure
            strItem = rm.GetString("Measurement");
            treeNodeMeasRv = new TreeNode(strItem);
            treeNodeMeasRv.ExpandAll();
            treeNodeMeasRv.ImageIndex = 2;
            treeNodeMeasRv.SelectedImageIndex = 2;

            strItem = rm.GetString("Parameters");
            treeNodePrmrRv = new TreeNode(strItem);
            treeNodePrmrRv.ImageIndex = 8;
            treeNodePrmrRv.SelectedImageIndex = 8;

            strItem = rm.GetString("PartProgramFile");
            // File entries show the stored text as is. PartProgramFile, AlignFileName and
            // ProbeFile get their own image indexes, while later entries set none and use the
            // tree's default image.
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.PartProgramFile);
            treeNodex.ImageIndex = 6;
            treeNodex.SelectedImageIndex = 6;
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("AlignmentFile");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.AlignFileName);
            treeNodex.ImageIndex = 5;
            treeNodex.SelectedImageIndex = 5;
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ProbeFile");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.ProbeFile);
            treeNodex.ImageIndex = 4;
            treeNodex.SelectedImageIndex = 4;
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("UseMultipleTips");
            // Yes/no entries end the label with "? " and print the bool as "True" or "False". This
            // one prints the negation of UserSingleOneTip, so a value of false shows "True".
            treeNodex = new TreeNode(strItem + "? " + ((!mesGear.measParams.UserSingleOneTip)).ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("AAngle");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.AAngle.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("IsAnalogProbe");
            treeNodex = new TreeNode(strItem + "? " + mesGear.measParams.UseAnalogProbe.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ProbeHasWrist");
            treeNodex = new TreeNode(strItem + "? " + mesGear.measParams.ProbeHasWrist.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("TouchSpeed");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.TouchSpeed.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("MoveSpeed");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.MoveSpeed.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("PrehitDistance");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.PrehitDist.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("RetractDistance");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.RetractDist.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ClearanceDistance");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.ClearanceDistance.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ClearanceHeight");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.ClearanceHeight.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("FlyMode");
            // FlyMode and AutoEvalData use " ? " with a space before the mark, unlike the other
            // yes/no entries.
            treeNodex = new TreeNode(strItem + " ? " + mesGear.measParams.FlyMode.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ScanType");
            string strTemp1 = rm.GetString("AnalogScan");
            string strTemp2 = rm.GetString("TouchTrigger");
            // Shows the AnalogScan label when IsAnalogScan is true and the TouchTrigger label
            // otherwise; both strings are looked up whichever is used.
            treeNodex = new TreeNode(strItem + " : " + (mesGear.measParams.IsAnalogScan ? strTemp1 : strTemp2));
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("PointDensityProfile");
            // Scan density and speed come from the profile and helix features, not from
            // measParams, though they are listed under Parameters.
            treeNodex = new TreeNode(strItem + " : " + mesGear.measFeatures.featProfile.ScanDensity.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ScanSpeedProfile");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measFeatures.featProfile.ScanSpeed.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("PointDensityHelix");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measFeatures.featHelix.ScanDensity.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ScanSpeedHelix");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measFeatures.featHelix.ScanSpeed.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("ExecutionMode");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.ExecuteMode.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("BoundaryType");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.TypeOfBoundary.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("CrossingNumber");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.CrossingNumber.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("BoundaryRadius");
            treeNodex = new TreeNode(strItem + " : " + mesGear.measParams.BoundaryRadius.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            strItem = rm.GetString("AutoEvalData");
            treeNodex = new TreeNode(strItem + " ? " + mesGear.measParams.AutoEvaluate.ToString());
            treeNodePrmrRv.Nodes.Add(treeNodex);

            // Parameters is attached before the variable is reused for the Features node.
            treeNodeMeasRv.Nodes.Add(treeNodePrmrRv);


            /// Features
            strItem = rm.GetString("Features");
            treeNodePrmrRv = new TreeNode(strItem);
            treeNodePrmrRv.ImageIndex = 11;
            treeNodePrmrRv.SelectedImageIndex = 11;
            treeNodePrmrRv.ExpandAll();

            strItem = rm.GetString("Pitch_Runout");
            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("PitchMeasDiam");
            // Feature entries use " :  " with two spaces after the colon, unlike the " : " of the
            // parameter entries.
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featPitch.MeasDiameter.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("PitchMeasZCoord");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featPitch.MeasZCoord.ToString());
            treeNodex.Nodes.Add(treeNodey);

            treeNodePrmrRv.Nodes.Add(treeNodex);


            strItem = rm.GetString("Profile");

            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("ToothNumber");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featProfile.TeethNumber.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("StartDiameter");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featProfile.StartDiameter.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("EndDiameter");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featProfile.EndDiameter.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("ProfileMeasZCoord");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featProfile.ZCoordMeas.ToString());
            treeNodex.Nodes.Add(treeNodey);

            treeNodePrmrRv.Nodes.Add(treeNodex);


            strItem = rm.GetString("Helix_Lead");
            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("ToothNumber");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featHelix.TeethNumber.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("StartZCoord");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featHelix.StartZCoord.ToString());
            treeNodex.Nodes.Add(treeNodey);

            strItem = rm.GetString("EndZCoord");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featHelix.EndZCoord.ToString());
            treeNodex.Nodes.Add(treeNodey);


            strItem = rm.GetString("MeasDiam");
            treeNodey = new TreeNode(strItem + " :  " + mesGear.measFeatures.featHelix.MeasDiameter.ToString());
            treeNodex.Nodes.Add(treeNodey);

            treeNodePrmrRv.Nodes.Add(treeNodex);


            // TipRootCircle has three levels: the group, then a TipCircle and a RootCircle node,
            // then five entries under each, taken from the Tip and Root fields of featTipRoot.
            strItem = rm.GetString("TipRootCircle");

            treeNodex = new TreeNode(strItem);

            strItem = rm.GetString("TipCircle");

            treeNodey = new TreeNode(strItem);

            strItem = rm.GetString("ToothNumber");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.TipTeethNumber.ToString());
            treeNodey.Nodes.Add(treeNodez);


            strItem = rm.GetString("ZCoordinate");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.TipMeasZCoord.ToString());
            treeNodey.Nodes.Add(treeNodez);


            strItem = rm.GetString("Diameter");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.TipDiamCircle.ToString());
            treeNodey.Nodes.Add(treeNodez);

            strItem = rm.GetString("UpperTolerance");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.TipUpperTol.ToString());
            treeNodey.Nodes.Add(treeNodez);

            strItem = rm.GetString("LowerTolerance");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.TipLowerTol.ToString());
            treeNodey.Nodes.Add(treeNodez);

            // TipCircle is attached before treeNodey is reused for RootCircle.
            treeNodex.Nodes.Add(treeNodey);


            strItem = rm.GetString("RootCircle");

            treeNodey = new TreeNode(strItem);

            strItem = rm.GetString("ToothNumber");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.RootTeethNumber.ToString());
            treeNodey.Nodes.Add(treeNodez);


            strItem = rm.GetString("ZCoordinate");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.RootMeasZCoord.ToString());
            treeNodey.Nodes.Add(treeNodez);


            strItem = rm.GetString("Diameter");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.RootDiamCircle.ToString());
            treeNodey.Nodes.Add(treeNodez);

            strItem = rm.GetString("UpperTolerance");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.RootUpperTol.ToString());
            treeNodey.Nodes.Add(treeNodez);

            strItem = rm.GetString("LowerTolerance");
            treeNodez = new TreeNode(strItem + " :  " + mesGear.measFeatures.featTipRoot.RootLowerTol.ToString());
            treeNodey.Nodes.Add(treeNodez);

            treeNodex.Nodes.Add(treeNodey);

            // TipRootCircle is the fourth and last group under Features.
            treeNodePrmrRv.Nodes.Add(treeNodex);

            treeNodeMeasRv.Nodes.Add(treeNodePrmrRv);

            // Measurement is appended as the last root; when the gear root was added first, it
            // sits at index 1.
            tvwParams.Nodes.Add(treeNodeMeasRv);
        }

    }
}
