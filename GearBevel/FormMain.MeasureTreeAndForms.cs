/*
 * Builds the measurement tree for a bevel gear, loads a saved gear job from disk, and opens the
 * measuring dialogs pre-filled from the current measurement objects. OpenFile reads the schema
 * number, the gear type and an analysis object from one binary stream, and sets the form's gear
 * fields from it: mesCylGear and cylinderGear for a cylinder gear, or mesBevel and bevelGears for
 * a bevel gear. AddItemsToTree, ShowMasterGridForm and ShowMeasureForm then read those fields.
 * ShowMeasureForm hands off to ShowMasterGridForm when a bevel gear has no master flank data yet.
 * The flag isMeasureDlgOpened, together with frmMeasure or frmCYGMeasure, decides whether an
 * existing dialog is reused or a new one is built.
 */
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace RalraNor.Gear
{
    /// <summary>
    /// FormMain class
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// this function adds Gleason items to the tree 
        /// </summary>
        /// <param name="mesBVGear">the Measure object of a Gleason</param>
        /// <param name="beInit">true to add only the default nodes</param>
	    public void AddItemsToTree(Measure mesBVGear, bool beInit)
        {
            //testing the international languages
            ResourceManager mgr_strings = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            // The old tree is cleared first, so repeated calls do not stack measurement roots. The
            // image list is assigned before any node is added, so the ImageIndex values set below
            // index into imageListTreeView.
            ClearTree(mesBVGear);
            tvwParams.ImageList = imageListTreeView;

            // Filled mode builds the Parameters and Features branches with live values. Every
            // value is read from the form's mesBevel field, so mesBevel and its measParams and
            // measFeatures must be set before this branch runs.
            if (!beInit)
            {
                // root node of measurement
                string strMeasure;
                // Labels come from the Gear.strings resources. ResourceManager.GetString returns
                // null for a missing key, and concatenating null gives an empty string, so such a
                // node would show only " : value".
                strMeasure = mgr_strings.GetString("Measurement");
                TreeNode nRoot = new TreeNode(strMeasure);
                nRoot.ExpandAll();
                // ImageIndex and SelectedImageIndex are both set, so the node keeps the same icon
                // when it is selected.
                nRoot.ImageIndex = 2;
                nRoot.SelectedImageIndex = 2;
                //add the parameters
                strMeasure = mgr_strings.GetString("Parameters");
                TreeNode nParams = new TreeNode(strMeasure);
                nParams.Expand();
                nParams.ImageIndex = 8;
                nParams.SelectedImageIndex = 8;
                //add the prehit distance
                strMeasure = mgr_strings.GetString("PrehitDistance");
                // Each parameter becomes one child node whose text is the label, " : ", and the
                // value's ToString() in the current culture.
                TreeNode nPrehitDistance = new TreeNode(strMeasure + " : " + mesBevel.measParams.PrehitDist.ToString());
                nParams.Nodes.Add(nPrehitDistance);
                //add the retractdistance
                strMeasure = mgr_strings.GetString("RetractDistance");
                TreeNode nRetractDistance = new TreeNode(strMeasure + " : " + mesBevel.measParams.RetractDist.ToString());
                nParams.Nodes.Add(nRetractDistance);
                //add the touch speed
                strMeasure = mgr_strings.GetString("TouchSpeed");
                // The touch speed and move speed are shown with a "%" suffix. The other distances
                // are shown without a unit.
                TreeNode nTouchSpeed = new TreeNode(strMeasure + " : " + mesBevel.measParams.TouchSpeed.ToString() + "%");
                nParams.Nodes.Add(nTouchSpeed);
                //add the move speed
                strMeasure = mgr_strings.GetString("MoveSpeed");
                TreeNode nMoveSpeed = new TreeNode(strMeasure + " : " + mesBevel.measParams.MoveSpeed.ToString() + "%");
                nParams.Nodes.Add(nMoveSpeed);
                //add the probe file
                strMeasure = mgr_strings.GetString("ProbeFile");
                TreeNode nProbeFile = new TreeNode(strMeasure + " : " + mesBevel.measParams.ProbeFile);
                nProbeFile.ImageIndex = 4;
                nProbeFile.SelectedImageIndex = 4;
                nParams.Nodes.Add(nProbeFile);
                //add the align file
                strMeasure = mgr_strings.GetString("AlignmentFile");
                TreeNode nAlignFile = new TreeNode(strMeasure + " : " + mesBevel.measParams.AlignmentFile);
                nAlignFile.ImageIndex = 5;
                nAlignFile.SelectedImageIndex = 5;
                nParams.Nodes.Add(nAlignFile);
                //add flymode
                strMeasure = mgr_strings.GetString("FlyMode");
                // The FlyMode flag is shown as the literal On or Off text, which is not taken from
                // the resources.
                TreeNode nFlyMode = new TreeNode(strMeasure + " : " + (mesBevel.measParams.FlyMode ? "On" : "Off"));
                nParams.Nodes.Add(nFlyMode);
                //add fly radius
                strMeasure = mgr_strings.GetString("FlyRadius");
                TreeNode nFlyRadius = new TreeNode(strMeasure + " : " + mesBevel.measParams.FlyRadius.ToString());
                nParams.Nodes.Add(nFlyRadius);
                //add the node of params to the root node
                nRoot.Nodes.Add(nParams);

                //add the features
                strMeasure = mgr_strings.GetString("Features");
                TreeNode nFeatures = new TreeNode(strMeasure);
                nFeatures.ImageIndex = 11;
                nFeatures.SelectedImageIndex = 11;
                nFeatures.Expand();
                strMeasure = mgr_strings.GetString("Topograph");
                TreeNode nTopograph = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("FlankSelection");
                TreeNode nFlankSelected = new TreeNode(strMeasure + " : " + mesBevel.measFeatures.featTopograph.Flank.ToString());
                nTopograph.Nodes.Add(nFlankSelected);
                // The tooth numbers are joined with "/" separators. For example, {1, 5, 9} becomes
                // "1/5/9", a single tooth {3} becomes "3", and an empty array leaves the text
                // empty, so the node reads "label : ".
                string strTeethNumbers = "";
                for (int i = 0; i < mesBevel.measFeatures.featTopograph.TeethNumbers.Length; i++)
                {
                    // Only the last element is added without a trailing slash, so the joined text
                    // never ends in "/".
                    if (i == mesBevel.measFeatures.featTopograph.TeethNumbers.Length - 1)
                    {
                        strTeethNumbers += mesBevel.measFeatures.featTopograph.TeethNumbers[i].ToString();
                    }
                    else
                    {
                        strTeethNumbers = strTeethNumbers + mesBevel.measFeatures.featTopograph.TeethNumbers[i].ToString() + "/";
                    }
                }
                strMeasure = mgr_strings.GetString("NumberOfTeeth");
                TreeNode nTeethNumbers = new TreeNode(strMeasure + " : " + strTeethNumbers);
                nTopograph.Nodes.Add(nTeethNumbers);
                //add the topograph node to the features node
                nFeatures.Nodes.Add(nTopograph);

                // pitch node
                strMeasure = mgr_strings.GetString("Pitch_Runout");
                // The Pitch_Runout branch lists the row and column of the pitch point in the
                // master grid, separately for the convex and the concave flank.
                TreeNode nPitch_Runout = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("RowNoOfPitchPointInMasterGridConvex");
                TreeNode nRowInConvex = new TreeNode(strMeasure + " : " + mesBevel.measFeatures.featPitch.RowInMasterGridConvex.ToString());
                nPitch_Runout.Nodes.Add(nRowInConvex);
                strMeasure = mgr_strings.GetString("ColumnNoOfPitchPointInMasterGridConvex");
                TreeNode nColInConvex = new TreeNode(strMeasure + " : " + mesBevel.measFeatures.featPitch.ColInMasterGridConvex.ToString());
                nPitch_Runout.Nodes.Add(nColInConvex);
                strMeasure = mgr_strings.GetString("RowNoOfPitchPointInMasterGridConcave");
                TreeNode nRowInConcav = new TreeNode(strMeasure + " : " + mesBevel.measFeatures.featPitch.RowInMasterGridConcave.ToString());
                nPitch_Runout.Nodes.Add(nRowInConcav);
                strMeasure = mgr_strings.GetString("ColumnNoOfPitchPointInMasterGridConcave");
                TreeNode nColInConcav = new TreeNode(strMeasure + " : " + mesBevel.measFeatures.featPitch.ColInMasterGridConcave.ToString());
                nPitch_Runout.Nodes.Add(nColInConcav);
                nFeatures.Nodes.Add(nPitch_Runout);

                // The Features branch is attached to the root only after all its children are
                // built.
                nRoot.Nodes.Add(nFeatures);

                // The root is added to the TreeView last, so the control receives the whole
                // subtree in a single Add call.
                tvwParams.Nodes.Add(nRoot);
            }
            else  // when opening the file, only need to add the default nodes
            {
                //root node of Measurement
                string strMeasure;
                // Default mode builds the same skeleton with empty values ending in " : ". It adds
                // hard-coded master-line nodes and evaluation tolerance nodes that filled mode
                // does not have. It reads no measurement data, so it can run before mesBevel is
                // loaded.
                strMeasure = mgr_strings.GetString("Measurement");
                TreeNode nRoot = new TreeNode(strMeasure);
                nRoot.ExpandAll();
                // Only ImageIndex is set here. SelectedImageIndex keeps the TreeView default.
                nRoot.ImageIndex = 0;
                //add paramters node
                strMeasure = mgr_strings.GetString("Parameters");
                TreeNode nParams = new TreeNode(strMeasure);
                nParams.Expand();
                strMeasure = mgr_strings.GetString("PrehitDistance");
                // Value nodes end in " : " with nothing after it, as placeholders for the
                // parameter values.
                TreeNode nPrehitDistance = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nPrehitDistance);
                strMeasure = mgr_strings.GetString("RetractDistance");
                TreeNode nRetractDistance = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nRetractDistance);
                strMeasure = mgr_strings.GetString("TouchSpeed");
                TreeNode nTouchSpeed = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nTouchSpeed);
                strMeasure = mgr_strings.GetString("MoveSpeed");
                TreeNode nMoveSpeed = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nMoveSpeed);
                strMeasure = mgr_strings.GetString("ProbeFile");
                TreeNode nProbeFile = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nProbeFile);
                strMeasure = mgr_strings.GetString("AlignmentFile");
                TreeNode nAlignmentFile = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nAlignmentFile);
                strMeasure = mgr_strings.GetString("FlyMode");
                TreeNode nFlyMode = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nFlyMode);
                strMeasure = mgr_strings.GetString("FlyRadius");
                TreeNode nFlyRadius = new TreeNode(strMeasure + " : ");
                nParams.Nodes.Add(nFlyRadius);
                nRoot.Nodes.Add(nParams);

                //add features node
                strMeasure = mgr_strings.GetString("MeasurementFeature");
                // This branch uses the "MeasurementFeature" resource key, while filled mode uses
                // "Features" for the same position in the tree.
                TreeNode nFeat = new TreeNode(strMeasure);
                nFeat.Expand();
                strMeasure = mgr_strings.GetString("Topograph");
                TreeNode nTopograph = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("FlankSelection");
                TreeNode nFlank = new TreeNode(strMeasure + " : ");
                nTopograph.Nodes.Add(nFlank);
                strMeasure = mgr_strings.GetString("NumberOfTeeth");
                TreeNode nTeethNumber = new TreeNode(strMeasure + " : ");
                nTopograph.Nodes.Add(nTeethNumber);
                // These five master-line labels are fixed English strings and are not localized.
                TreeNode nSetConvexLine = new TreeNode("Delete Lines in Master Flank? : ");
                nTopograph.Nodes.Add(nSetConvexLine);
                TreeNode nLineForMaster = new TreeNode("Deleted Line No.on Face : ");
                nTopograph.Nodes.Add(nLineForMaster);
                TreeNode nLineForMaster2 = new TreeNode("Deleted Line No.on Root : ");
                nTopograph.Nodes.Add(nLineForMaster2);
                TreeNode nLineForMasterInside = new TreeNode("Deleted Line No.Inside : ");
                nTopograph.Nodes.Add(nLineForMasterInside);
                TreeNode nLineForMasterOutside = new TreeNode("Deleted Line No.Outside : ");
                nTopograph.Nodes.Add(nLineForMasterOutside);

                //topograph deviation
                strMeasure = mgr_strings.GetString("EvalParams");
                // The evaluation subtree is EvalParams, then Tolerance, then one node per
                // tolerance item.
                TreeNode nTopoDevia = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("Tolerance");
                TreeNode nTopoToleran = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("TotalDeviation");
                // Most tolerance items come as a pair that shares one label with a "(CV)" or
                // "(CC)" suffix, for the convex and concave flank. For example, "TotalDeviation"
                // yields the two nodes "label(CV) : " and "label(CC) : ".
                TreeNode nTotalDeviaCV = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nTotalDeviaCV);
                TreeNode nTotalDeviaCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nTotalDeviaCC);
                strMeasure = mgr_strings.GetString("LineAtFace");
                TreeNode nLineCV = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nLineCV);
                TreeNode nLineCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nLineCC);
                strMeasure = mgr_strings.GetString("LineAtRoot");
                TreeNode nRootProfile1CV = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nRootProfile1CV);
                TreeNode nRootProfile1CC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nRootProfile1CC);
                strMeasure = mgr_strings.GetString("ProfileAtToe");
                TreeNode nProfile1CV = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nProfile1CV);
                TreeNode nProfile1CC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nProfile1CC);
                strMeasure = mgr_strings.GetString("ProfileAtHeel");
                TreeNode nProfile2CV = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nProfile2CV);
                TreeNode nProfile2CC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nProfile2CC);

                // The tolerance node goes under EvalParams, and that node is added last among the
                // Topograph children, after the flank, teeth and master-line nodes.
                nTopoDevia.Nodes.Add(nTopoToleran);
                nTopograph.Nodes.Add(nTopoDevia);
                nFeat.Nodes.Add(nTopograph);

                //add pitch node
                strMeasure = mgr_strings.GetString("Pitch_Runout");
                TreeNode nPitch_Runout = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("RowNoOfPitchPointInMasterGridConvex");
                TreeNode nRowInConvex = new TreeNode(strMeasure + " : ");
                nPitch_Runout.Nodes.Add(nRowInConvex);
                strMeasure = mgr_strings.GetString("ColumnNoOfPitchPointInMasterGridConvex");
                // This label, and the concave column label further down, has two spaces before the
                // colon, unlike the row labels.
                TreeNode nColInConvex = new TreeNode(strMeasure + "  : ");
                nPitch_Runout.Nodes.Add(nColInConvex);
                strMeasure = mgr_strings.GetString("RowNoOfPitchPointInMasterGridConcave");
                TreeNode nRowInConcav = new TreeNode(strMeasure + " : ");
                nPitch_Runout.Nodes.Add(nRowInConcav);
                strMeasure = mgr_strings.GetString("ColumnNoOfPitchPointInMasterGridConcave");
                TreeNode nColInConcav = new TreeNode(strMeasure + "  : ");
                nPitch_Runout.Nodes.Add(nColInConcav);

                //pitch deviation node
                strMeasure = mgr_strings.GetString("EvalParams");
                // The two variables are pointed at new nodes here. The nodes built above stay
                // attached under Topograph, and the pitch branch gets its own EvalParams and
                // Tolerance pair.
                nTopoDevia = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("Tolerance");
                nTopoToleran = new TreeNode(strMeasure);
                strMeasure = mgr_strings.GetString("TotalPitchError");
                TreeNode nTotalPitchError = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nTotalPitchError);
                TreeNode nTotalPitchErrorCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nTotalPitchErrorCC);
                strMeasure = mgr_strings.GetString("IndividualPitchError");
                TreeNode nIndividualPitchError = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nIndividualPitchError);
                TreeNode nIndividualPitchErrorCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nIndividualPitchErrorCC);
                strMeasure = mgr_strings.GetString("AdjacentPitchError");
                TreeNode nAdjacentPitchError = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nAdjacentPitchError);
                TreeNode nAdjacentPitchErrorCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nAdjacentPitchErrorCC);
                strMeasure = mgr_strings.GetString("PitchFluctuation");
                TreeNode nPitchFluctuation = new TreeNode(strMeasure + "(CV) : ");
                nTopoToleran.Nodes.Add(nPitchFluctuation);
                TreeNode nPitchFluctuationCC = new TreeNode(strMeasure + "(CC) : ");
                nTopoToleran.Nodes.Add(nPitchFluctuationCC);
                strMeasure = mgr_strings.GetString("Runout");
                // Runout is a single node with an "(Fr)" suffix rather than a CV/CC pair.
                TreeNode nRunout = new TreeNode(strMeasure + "(Fr) : ");
                nTopoToleran.Nodes.Add(nRunout);

                nTopoDevia.Nodes.Add(nTopoToleran);
                nPitch_Runout.Nodes.Add(nTopoDevia);
                nFeat.Nodes.Add(nPitch_Runout);
                nRoot.Nodes.Add(nFeat);

                // As in filled mode, the finished root is attached to the TreeView in one step.
                tvwParams.Nodes.Add(nRoot);

            }

        }
        /// <summary>
        /// read a file into program
        /// </summary>
        /// <param name="FileName">the file name</param>
        public void OpenFile(string FileName)
        {
            // A job file is a sequence of objects written by BinaryFormatter. This method reads
            // them back in a fixed order from a single stream.
            IFormatter formatter = new BinaryFormatter();
            // The binder is set before the first Deserialize call, so GearFileBinder handles type
            // resolution for every object read from this stream.
            formatter.Binder = new GearFileBinder();
            // FileShare.Read lets other readers open the same file while it is being loaded.
            Stream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            //read the file format 
            SchemaNumber = (int)formatter.Deserialize(stream);
            //deserialize the gear type from the file
            gearType = (GearType)formatter.Deserialize(stream);

            // Only the gear type just read decides which analysis type is deserialized next. For
            // any other GearType value nothing more is read and isFileOpened is not set here.
            if (this.gearType == GearType.CylinderGear)
            {
                //open a cylinder gear
                this.evaCylGear = (CYGAnalysis)formatter.Deserialize(stream);
                // The measurement and the gear are taken from inside the loaded analysis, so the
                // three fields refer to the same object graph.
                mesCylGear = evaCylGear.cylMeasure;
                cylinderGear = mesCylGear.cylGear;
                isFileOpened = true;
            }

            if (this.gearType == GearType.BevelGear)
            {
                //open a bevel gear
                evaBevel = (Analysis)formatter.Deserialize(stream);
                mesBevel = evaBevel.bvMeasure;
                // The bevel gear list is rebuilt with exactly one gear. ShowMasterGridForm and
                // ShowMeasureForm both read it back as bevelGears[0].
                bevelGears = new ArrayList();
                bevelGears.Add(mesBevel.bvGear);
                isFileOpened = true;
            }

            // The stream is closed only after the analysis object is read.
            stream.Close();

            // ActiveFileName and the Close menu item are updated whenever the reads succeed,
            // including when the gear type matched neither branch.
            ActiveFileName = FileName;
            //enable the close action
            closeToolStripMenuItem.Enabled = true;

        }
        /// <summary>
        /// create the master grid for the new measurement job
        /// </summary>	
        public void ShowMasterGridForm()
        {
            // new an object of FormMeasure dialog box, then set its properties
            FormMeasure dlgMeasure = new FormMeasure(this);
            //determine the flank to be measured for master grids
            dlgMeasure.isMasterFlanksBeingMeasured = true;
            // This dialog runs in master-flank mode: the flag and the master flank settings button
            // are set here, while ShowMeasureForm sets them to false and hidden.
            dlgMeasure.btnMasterFlankSetting.Visible = true;

            // The program file group is disabled in master-flank mode.
            dlgMeasure.grpProgFile.Enabled = false;
  
            //used to retrieve the international test
            ResourceManager mgr = new ResourceManager(typeof(FormMain));
            ResourceManager mgr_strings = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            //testing whether the program is to open an existing file or create a new one
            if (bevelGears == null || bevelGears.Count == 0)
            {
                // Both checks run before the dialog is shown. On failure the method returns after
                // a message box, so the FormMeasure instance is dropped unshown and
                // isMeasureDlgOpened is left unchanged.
                MessageBox.Show(mgr_strings.GetString("NoGearObjectFound"), mgr_strings.GetString("Error"));
                return;
            }

            if (mesBevel == null)
            {
                MessageBox.Show(mgr_strings.GetString("MeasObjIsNull"), mgr_strings.GetString("Error"));
                return;
            }
            // Only the first gear in bevelGears is used. The cast assumes that element is a
            // BevelGear, as OpenFile stores it.
            BevelGear g = (BevelGear)bevelGears[0]; 
            //load the settings according to the current mesBevel object
            dlgMeasure.txtProbeFile.Text = mesBevel.measParams.ProbeFile;
            dlgMeasure.txtAlignmentFile.Text = mesBevel.measParams.AlignmentFile;

            // Numeric parameters are written as ToString() text in the current culture, so the
            // dialog shows the same number format as the tree.
            dlgMeasure.txtPrehitDist.Text    = mesBevel.measParams.PrehitDist.ToString();
            dlgMeasure.txtRetractDist.Text   = mesBevel.measParams.RetractDist.ToString();
            dlgMeasure.txtMoveSpeed.Text     = mesBevel.measParams.MoveSpeed.ToString();
            dlgMeasure.txtTouchSpeed.Text    = mesBevel.measParams.TouchSpeed.ToString();
            dlgMeasure.txtClearanceDist.Text = mesBevel.measParams.ClearanceDistance.ToString();
            dlgMeasure.txtChangeProbeHeight.Text = mesBevel.measParams.ChangeProbeHeight.ToString();
            dlgMeasure.chkFlyMode.Checked    = mesBevel.measParams.FlyMode;
            dlgMeasure.txtFlyRad.Text        = mesBevel.measParams.FlyRadius.ToString();
            //load the features adopted by the current mesBevel object
            dlgMeasure.featTopograph = mesBevel.measFeatures.featTopograph;
            dlgMeasure.featPitch     = mesBevel.measFeatures.featPitch;
            //add the dialog box for adding master flank
            dlgMeasure.featMasterFlank = new MasterFlank();
            // A new MasterFlank is created for each call. Its tooth numbers come from the dialog's
            // CalcTeethNum with the gear's tooth count.
            dlgMeasure.featMasterFlank.TeethNumbers = dlgMeasure.CalcTeethNum(g.BasicParams.ToothNum);
            // The checkbox means "use multiple tips", so it holds the inverse of
            // UseOnlyOneTipAngle.
            dlgMeasure.chkUseMultipleTips.Checked = !mesBevel.measParams.UseOnlyOneTipAngle;
            dlgMeasure.txtAngleA.Text = mesBevel.measParams.AngleA.ToString();

            //load the scan mode
            dlgMeasure.chkAnalogProbe.Checked = false;
            // Master-flank measuring is fixed to touch trigger. The analog probe option is
            // unchecked and disabled, and the scan mode list holds only the single "Touch Trigger"
            // entry, selected at index 0 and locked.
            dlgMeasure.chkAnalogProbe.Enabled = false;
            dlgMeasure.lblScanMode.Enabled = false;
            dlgMeasure.cboScanMode.Items.Clear();
            dlgMeasure.cboScanMode.Items.Add("Touch Trigger");
            dlgMeasure.cboScanMode.SelectedIndex = 0;
            dlgMeasure.cboScanMode.Enabled = false;

            //display the unit type in the label
            if (g.BasicParams.Unit == BevelUnit.MM)
            {
                // The unit labels here are fixed "mm" or "inches" strings. ShowMeasureForm takes
                // the same labels from the "MM" and "INCH" resources. Any unit other than
                // BevelUnit.MM shows as inches.
                dlgMeasure.lblPrehitUnit.Text    = "mm";
                dlgMeasure.lblRetractUnit.Text   = "mm";
                dlgMeasure.lblSafeHeight.Text    = "mm";
                dlgMeasure.lblChangeProbeHeight.Text = "mm";
                dlgMeasure.lblFlyRadUnit.Text = "mm";
            }
            else
            {
                dlgMeasure.lblPrehitUnit.Text    = "inches";
                dlgMeasure.lblRetractUnit.Text   = "inches";
                dlgMeasure.lblSafeHeight.Text    = "inches";
                dlgMeasure.lblChangeProbeHeight.Text = "inches";
                dlgMeasure.lblFlyRadUnit.Text = "inches";
            }

            // Apply starts disabled, since nothing has been edited yet when the dialog opens.
            dlgMeasure.btnApply.Enabled = false;

            //finally, show the measure dialog box
            dlgMeasure.Show();
            // The dialog is shown modelessly, so this flag is set while it is still open.
            // ShowMeasureForm reads the flag to decide whether to reuse its own dialog.
            isMeasureDlgOpened = true;
            lblMessage.Text = mgr_strings.GetString("InputMeasParams");
        }
        /// <summary>
        /// display the form for measuring a gear against the current program
        /// </summary>
        public void ShowMeasureForm()
        {
            // Fills one of two modeless dialogs, chosen by gearType. The cylinder branch reads
            // mesCylGear and frmCYGMeasure, and the bevel branch reads bevelGears, mesBevel and
            // frmMeasure.
            ResourceManager mgr = new ResourceManager(typeof(FormMain));
            ResourceManager mgr_strings = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            //determine what type of the gear
            if (this.gearType == GearType.CylinderGear)
            {
                //load the settings according to the current mesCylGear object: for the CylinderGear
                if (isMeasureDlgOpened && frmCYGMeasure != null)
                {
                    // An existing dialog is reused and shown right away, and its fields are then
                    // overwritten from mesCylGear below. Otherwise a new dialog is built and shown
                    // only at the end.
                    frmCYGMeasure.Show();
                }
                else
                {
                    frmCYGMeasure = new FormCYGMeasure(this);
                }

                // Every control is refilled from mesCylGear.measParams on each call, so any
                // unsaved edits in a reused dialog are replaced.
                frmCYGMeasure.txtCYGPrbFile.Text = mesCylGear.measParams.ProbeFile.ToString();
                // The multiple-tips checkbox holds the inverse of UserSingleOneTip.
                frmCYGMeasure.chkCYGUseMultipleTips.Checked = !mesCylGear.measParams.UserSingleOneTip;
                frmCYGMeasure.txtCYGAAngle.Text = mesCylGear.measParams.AAngle.ToString();
                frmCYGMeasure.chkCYGAnalogProbe.Checked = mesCylGear.measParams.UseAnalogProbe;
                frmCYGMeasure.chkCYGProbeHasWrist.Checked = mesCylGear.measParams.ProbeHasWrist;
                frmCYGMeasure.chkUseAnotherPrbProfNLead.Checked = mesCylGear.measParams.UseDiffPrb4ProfNLead;
                frmCYGMeasure.txtUseDiffPrf4ProfLead.Text = mesCylGear.measParams.ProbeFile4ProfNLead.ToString();
                frmCYGMeasure.txtCYGAlnFile.Text = mesCylGear.measParams.AlignFileName.ToString();
                frmCYGMeasure.txtCYGProgramFile.Text = mesCylGear.measParams.PartProgramFile.ToString();
                // The if/else only copies the CreateNewPartProgram flag onto the "create new part
                // program" radio button.
                if (mesCylGear.measParams.CreateNewPartProgram)
                {
                    frmCYGMeasure.rdoCreateNewPP.Checked = true;
                }
                else
                {
                    frmCYGMeasure.rdoCreateNewPP.Checked = false;
                }
                frmCYGMeasure.txtCYGTouchSpeed.Text = mesCylGear.measParams.TouchSpeed.ToString();
                frmCYGMeasure.txtCYGMoveSpeed.Text = mesCylGear.measParams.MoveSpeed.ToString();
                frmCYGMeasure.txtCYGPrehitDist.Text = mesCylGear.measParams.PrehitDist.ToString();
                frmCYGMeasure.txtCYGRetractDist.Text = mesCylGear.measParams.RetractDist.ToString();
                frmCYGMeasure.txtClearDist.Text = mesCylGear.measParams.ClearanceDistance.ToString();
                frmCYGMeasure.txtClearHeight.Text = mesCylGear.measParams.ClearanceHeight.ToString();
                // The scan type list is indexed by position: 1 for analog scan and 0 otherwise.
                if (mesCylGear.measParams.IsAnalogScan)
                {
                    frmCYGMeasure.cboScanType.SelectedIndex = 1;
                }
                else
                {
                    frmCYGMeasure.cboScanType.SelectedIndex = 0;
                }
                frmCYGMeasure.chkCYGFlyOn.Checked = mesCylGear.measParams.FlyMode;
                frmCYGMeasure.txtFlyRad.Text = mesCylGear.measParams.FlyRad.ToString();
                frmCYGMeasure.chkAutoSave.Checked = mesCylGear.measParams.AutoSaveMeasData;
                frmCYGMeasure.chkAutoEval.Checked = mesCylGear.measParams.AutoEvaluate;
                frmCYGMeasure.chkMeasure.Checked = mesCylGear.measParams.MeasureNow;
                frmCYGMeasure.chkPCDOffline.Checked = mesCylGear.measParams.IsPCDOffline;

                //load the measure data and features
                if (mesCylGear.measFeatures.featProfile != null)
                {
                    // The profile and helix features are read only when they exist, so a null
                    // feature leaves the dialog's density and speed fields at their previous
                    // values. The (int) casts drop any fractional part, so a scan density of 12.7
                    // becomes 12.
                    frmCYGMeasure.pointDensityProf = (int)mesCylGear.measFeatures.featProfile.ScanDensity;
                    frmCYGMeasure.scanSpeedProf = (int)mesCylGear.measFeatures.featProfile.ScanSpeed;
                }
                if (mesCylGear.measFeatures.featHelix != null)
                {
                    frmCYGMeasure.pointDensityHelix = (int)mesCylGear.measFeatures.featHelix.ScanDensity;
                    frmCYGMeasure.scanSpeedHelix = (int)mesCylGear.measFeatures.featHelix.ScanSpeed;
                }

                frmCYGMeasure.execMode = mesCylGear.measParams.ExecuteMode;
                // The boundary type is turned into a list position: Render_Only 0,
                // Process_Clean_Old 1, Process_Clean_ALL 2, Process_Mark_Each 3, Render_Delete 4.
                // An enum value not listed here leaves boundaryType as it was.
                switch (mesCylGear.measParams.TypeOfBoundary)
                {
                    case BoundaryType.Render_Only:
                        {
                            frmCYGMeasure.boundaryType = 0;
                        }
                        break;
                    case BoundaryType.Process_Clean_Old:
                        {
                            frmCYGMeasure.boundaryType = 1;
                        }
                        break;
                    case BoundaryType.Process_Clean_ALL:
                        {
                            frmCYGMeasure.boundaryType = 2;
                        }
                        break;
                    case BoundaryType.Process_Mark_Each:
                        {
                            frmCYGMeasure.boundaryType = 3;
                        }
                        break;
                    case BoundaryType.Render_Delete:
                        {
                            frmCYGMeasure.boundaryType = 4;
                        }
                        break;
                }
                frmCYGMeasure.crossingNumber = mesCylGear.measParams.CrossingNumber;
                frmCYGMeasure.boundaryRadius = mesCylGear.measParams.BoundaryRadius;

                // finally, show the measure dialog box
                frmCYGMeasure.Show();
                // The flag is set after Show, so the next call takes the reuse path as long as
                // frmCYGMeasure is still assigned.
                isMeasureDlgOpened = true;
            }


            //new the measure dialog box of gleason, then load the info of the measurement
            BevelGear g;
            // This check is separate from the cylinder one above. If gearType is neither value,
            // both branches are skipped and only the status message is updated.
            if (this.gearType == GearType.BevelGear)
            {
                //load the settings according to the current mesBevel object
                if (isMeasureDlgOpened && frmMeasure != null)
                {
                    // As in the cylinder branch, a reused dialog is shown before it is refilled.
                    // If a check below returns early, that already-visible dialog keeps its old
                    // contents.
                    frmMeasure.Show();
                }
                else
                {
                    frmMeasure = new FormMeasure(this);
                }
                // The dialog is switched back to normal measuring mode, in case it was last used
                // for master flanks.
                frmMeasure.isMasterFlanksBeingMeasured = false;
                frmMeasure.btnMasterFlankSetting.Visible = false;


                if (bevelGears == null || bevelGears.Count == 0)
                {
                    MessageBox.Show(mgr_strings.GetString("NoGearObjectFound"), mgr_strings.GetString("Error"));
                    return;
                }

                if (mesBevel == null)
                {
                    MessageBox.Show(mgr_strings.GetString("MeasObjIsNull"), mgr_strings.GetString("Error"));
                    return;
                }
                g = (BevelGear)bevelGears[0]; //get the first gear from the gear list

                // Measuring needs a master grid or nominal master points. If neither exists, the
                // user can open ShowMasterGridForm instead. Either way the method returns here
                // without refilling frmMeasure or setting the status message.
                if (!g.IsMasterGridCreated && g.MasterFlk.NominalPointsMatrix == null)
                {
                    if (MessageBox.Show("There is no nominal master flank data input, are you going to create master flank data now?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ShowMasterGridForm();
                        // isMeasureDlgOpened is set only when the user chose to open the
                        // master-grid dialog. After a "No" answer the flag stays as it was.
                        isMeasureDlgOpened = true;
                    }
                    return;
                }
                frmMeasure.txtProbeFile.Text = mesBevel.measParams.ProbeFile;
                frmMeasure.txtAlignmentFile.Text = mesBevel.measParams.AlignmentFile;

                frmMeasure.txtPrehitDist.Text = mesBevel.measParams.PrehitDist.ToString();
                frmMeasure.txtRetractDist.Text = mesBevel.measParams.RetractDist.ToString();
                frmMeasure.txtMoveSpeed.Text = mesBevel.measParams.MoveSpeed.ToString();
                frmMeasure.txtTouchSpeed.Text = mesBevel.measParams.TouchSpeed.ToString();
                frmMeasure.txtClearanceDist.Text = mesBevel.measParams.ClearanceDistance.ToString();
                frmMeasure.txtChangeProbeHeight.Text = mesBevel.measParams.ChangeProbeHeight.ToString();
                frmMeasure.chkMoveOut.Checked = mesBevel.measParams.MoveOut;
                frmMeasure.chkFlyMode.Checked = mesBevel.measParams.FlyMode;
                frmMeasure.txtFlyRad.Text = mesBevel.measParams.FlyRadius.ToString();
                // The features are assigned by reference, as in the master-grid dialog.
                frmMeasure.featTopograph = mesBevel.measFeatures.featTopograph;
                frmMeasure.featPitch = mesBevel.measFeatures.featPitch;
                frmMeasure.chkUseMultipleTips.Checked = !mesBevel.measParams.UseOnlyOneTipAngle;
                frmMeasure.txtAngleA.Text = mesBevel.measParams.AngleA.ToString();
                frmMeasure.chkMeasure.Checked = mesBevel.measParams.MeasureNow;
                frmMeasure.chkAutoEval.Checked = mesBevel.measParams.AutoEval;
                frmMeasure.rdoOpenPP.Checked = mesBevel.measParams.OpenProgram;
                frmMeasure.txtPitchFile.Text = mesBevel.measParams.PitchPartProgram;
                frmMeasure.txtTopoFile.Text = mesBevel.measParams.TopoPartProgram;
                //auto select the advanced mode
                frmMeasure.cboExecMode.SelectedIndex = 1;
                frmMeasure.chkAnalogProbe.Checked = mesBevel.measParams.IsAnalogProbe;
                frmMeasure.txtScanSpeed.Text = mesBevel.measParams.ScanSpeed.ToString();
                // Scan mode index 1 means analog scan and index 0 means touch trigger, following
                // UseAnalogScan.
                if (mesBevel.measParams.UseAnalogScan)
                {
                    frmMeasure.cboScanMode.SelectedIndex = 1;
                }
                else
                {
                    frmMeasure.cboScanMode.SelectedIndex = 0;
                }

                //display the unit type in the label
                if (g.BasicParams.Unit == BevelUnit.MM)
                {
                    // Unit labels come from the "MM" and "INCH" resources. Any unit other than
                    // BevelUnit.MM is labeled as inches.
                    frmMeasure.lblPrehitUnit.Text = mgr_strings.GetString("MM");
                    frmMeasure.lblRetractUnit.Text = mgr_strings.GetString("MM");
                    frmMeasure.lblSafeHeight.Text = mgr_strings.GetString("MM");
                    frmMeasure.lblChangeProbeHeight.Text = mgr_strings.GetString("MM");
                    frmMeasure.lblFlyRadUnit.Text = mgr_strings.GetString("MM");
                }
                else
                {
                    frmMeasure.lblPrehitUnit.Text = mgr_strings.GetString("INCH");
                    frmMeasure.lblRetractUnit.Text = mgr_strings.GetString("INCH");
                    frmMeasure.lblSafeHeight.Text = mgr_strings.GetString("INCH");
                    frmMeasure.lblChangeProbeHeight.Text = mgr_strings.GetString("INCH");
                    frmMeasure.lblFlyRadUnit.Text = mgr_strings.GetString("INCH");
                }

                // Apply starts disabled, as in the master-grid dialog.
                frmMeasure.btnApply.Enabled = false;

                //finally, show the measure dialog box
                frmMeasure.Show();
                isMeasureDlgOpened = true;
            }

            // This status text is set only when neither branch returned early.
            lblMessage.Text = mgr_strings.GetString("InputMeasParams");
        }
    }
}
