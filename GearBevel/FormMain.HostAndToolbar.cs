/*
 * Hosts the main window's glue between the gear data, its child dialogs and the PCDLRN automation
 * application: it opens and fills the analysis and alignment dialogs, saves the current
 * evaluation, starts the application and swaps its registry options, and routes toolbar and file
 * commands. Most methods branch on gearType, so the cylindrical path works on
 * mesCylGear/evaCylGear and the bevel path on mesBevel/evaBevel/bevelGears. Dialog reuse depends
 * on the shared is*DlgOpened flags paired with the form fields. Registry options are read into
 * fields by GetCurrentRegistrySettings, overwritten with fixed values by
 * SetCurrentRegistrySettings(…, true) and written back from those fields by
 * SetCurrentRegistrySettings(…, false), so the read must come before the first write. A timer
 * refreshes the status strip from the live machine.
 */
namespace RalraNor.Gear
{
#region using directives

using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using RalraNor.Gear.SpiralBevelGear;
using PCDLRN;
#endregion

    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the analysis dialog for the current gear type, creating it when the shared
        /// isAnalysisDlgOpened flag is clear or the form field is null and otherwise reshowing the
        /// existing one, then copies report header fields and feature availability from the
        /// measurement and evaluation objects into it. The same isAnalysisDlgOpened flag serves
        /// both gear types.
        /// </summary>
        public void ShowAnalysisForm()
        {
            if (gearType == GearType.Cylindrical)
            {
                if ((isAnalysisDlgOpened == false) || (frmCYGAnalysis == null))
                {
                    frmCYGAnalysis = new FormCYGEval(this);
                    isAnalysisDlgOpened = true;
                }
                else
                {
                    frmCYGAnalysis.Show();
                }

                // Cylindrical path: the header text boxes are filled from evaCylGear.plotInfo,
                // which must already exist, as must mesCylGear.
                frmCYGAnalysis.txtProgramNo.Text = evaCylGear.plotInfo.PartNumber;
                frmCYGAnalysis.txtSerialNumber.Text = evaCylGear.plotInfo.SerialNumber;
                frmCYGAnalysis.txtInspector.Text = evaCylGear.plotInfo.Inspector;
                frmCYGAnalysis.txtMachineID.Text = evaCylGear.plotInfo.MachineID;
                frmCYGAnalysis.txtDrawingNo.Text = evaCylGear.plotInfo.DrawingNo;
                frmCYGAnalysis.txtNotation.Text  = evaCylGear.plotInfo.Notation;
                // The evaluation's date is overwritten with the measurement time before display,
                // so the report shows when the gear was measured rather than any stored date.
                evaCylGear.plotInfo.DateTime = mesCylGear.MeasDataTime;
                frmCYGAnalysis.txtDateTime.Text = evaCylGear.plotInfo.DateTime;
                // && binds tighter than ||, so this reads as (profile measured with data) or
                // (helix measured with data); one measured flank type with points is enough to
                // enable the combined option.
                frmCYGAnalysis.chkProfileHelix.Enabled = mesCylGear.IsProfileMeasured && mesCylGear.measFeatures.featProfile.MeasuredData.Count > 0 ||
                                                         mesCylGear.IsHelixMeasured && mesCylGear.measFeatures.featHelix.MeasuredData.Count > 0;
                // Each option starts checked exactly when it is usable, so available results are
                // selected by default and unavailable ones are off and greyed out.
                frmCYGAnalysis.chkProfileHelix.Checked = frmCYGAnalysis.chkProfileHelix.Enabled;
                // Pitch needs both the measured flag and at least one point on either the left or
                // the right flank.
                frmCYGAnalysis.chkPitch.Enabled = mesCylGear.IsPitchMeasured && (mesCylGear.measFeatures.featPitch.LeftPoints.Count > 0 ||
                                                                                 mesCylGear.measFeatures.featPitch.RightPoints.Count > 0);
                frmCYGAnalysis.chkPitch.Checked = frmCYGAnalysis.chkPitch.Enabled;
                frmCYGAnalysis.chkTipRootCir.Enabled = mesCylGear.IsTipRootMeasured;
                frmCYGAnalysis.chkTipRootCir.Checked = frmCYGAnalysis.chkTipRootCir.Enabled;
                // The dialog receives the same feature objects held by mesCylGear rather than new
                // ones, so it evaluates the data already measured.
                frmCYGAnalysis.measCYGFeature.featPitch = mesCylGear.measFeatures.featPitch;
                frmCYGAnalysis.measCYGFeature.featProfile = mesCylGear.measFeatures.featProfile;
                frmCYGAnalysis.measCYGFeature.featHelix = mesCylGear.measFeatures.featHelix;
                frmCYGAnalysis.measCYGFeature.featTipRoot = mesCylGear.measFeatures.featTipRoot;
                frmCYGAnalysis.Show();
            }

			
            if (gearType == GearType.Bevel)
            {
                // Unlike the cylindrical branch, the bevel branch checks for a missing measurement
                // object and returns with a message before any dialog is created.
                if             (mesBevel == null)
                {
                    System.Windows.Forms.MessageBox.Show("Error: The pointer of Measure Object is null! ");
                    return;
                }
                if ((isAnalysisDlgOpened == false) || (frmAnalysis == null))
                {
                    frmAnalysis = new FormAnalysis(this);
                    isAnalysisDlgOpened = true;
                }
                else
                {
                    frmAnalysis.Show();
                }

                // Resets the display/print choice to its first entry each time the dialog is
                // shown.
                frmAnalysis.cboDisplayPrint.SelectedIndex = 0;
                // Topography and pitch options, with their parameter buttons, are enabled and
                // checked only when that feature was measured.
                if (mesBevel.IsTopographyMeasured)
                {
                    frmAnalysis.chkTopograph.Checked = true;
                    frmAnalysis.chkTopograph.Enabled = true;
                    frmAnalysis.btnTopographParams.Enabled = true;
                }
                else
                {
                    frmAnalysis.chkTopograph.Checked = false;
                    frmAnalysis.chkTopograph.Enabled = false;
                    frmAnalysis.btnTopographParams.Enabled = false;
                }

                if (mesBevel.IsPitchMeasured)
                {
                    frmAnalysis.chkPitch.Checked = true;
                    frmAnalysis.chkPitch.Enabled = true;
                    frmAnalysis.btnPitchParams.Enabled = true;
                }
                else
                {
                    frmAnalysis.chkPitch.Checked = false;
                    frmAnalysis.chkPitch.Enabled = false;
                    frmAnalysis.btnPitchParams.Enabled = false;
                }

                frmAnalysis.txtProgNumber.Text = evaBevel.plotInfo.ProgramNo;
                frmAnalysis.txtNotation.Text = evaBevel.plotInfo.Notation;
                frmAnalysis.txtSerialNumber.Text = evaBevel.plotInfo.SerialNumber;
                frmAnalysis.txtMachineID.Text = evaBevel.plotInfo.MachineID;
                frmAnalysis.txtInspector.Text = evaBevel.plotInfo.Inspector;
                frmAnalysis.txtDrawingNo.Text = evaBevel.plotInfo.DrawingNo;
                frmAnalysis.txtPartMachineNo.Text = evaBevel.plotInfo.PartNumber;
                // Same ordering as the cylindrical branch: the measurement time replaces the
                // stored report date before it is shown.
                evaBevel.plotInfo.DateTime = mesBevel.MeasDataTime;
                frmAnalysis.txtDateTime.Text = evaBevel.plotInfo.DateTime;
                frmAnalysis.chkTopograph.Checked = mesBevel.IsTopographyMeasured;
                frmAnalysis.chkTopograph.Enabled = mesBevel.IsTopographyMeasured;
                frmAnalysis.chkPitch.Checked = mesBevel.IsPitchMeasured;
                frmAnalysis.chkPitch.Enabled = mesBevel.IsPitchMeasured;
                frmAnalysis.Show();
                isAnalysisDlgOpened = true;
            }
			// Runs for either gear type, including when neither branch was taken.
			lblMessage.Text = "Input evaluation parameters and report informations.";
        }

        /// <summary>
        /// Writes, in order, SchemaNumber, gearType and then the evaluation object matching
        /// gearType with BinaryFormatter; a reader must deserialize in that same order and can use
        /// the schema number and gear type to know which object follows. FileMode.Create truncates
        /// an existing file, and FileShare.None blocks other access while writing. A gear type that
        /// is neither cylindrical nor bevel produces a file with only the first two items.
        /// </summary>
        public void SaveFile(string fileName)
        {
            IFormatter formatter = new BinaryFormatter();
            Stream     fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            formatter.Serialize(fileStream, SchemaNumber);
            formatter.Serialize(fileStream, this.gearType);
            
            if (gearType == GearType.Cylindrical)
            {
                formatter.Serialize(fileStream, evaCylGear);
            }

            if (gearType == GearType.Bevel)
            {
                formatter.Serialize(fileStream, evaBevel);
            }

            fileStream.Close();
        }
        /// <summary>
        /// Routes closing of the window through the exit menu handler so both paths share one
        /// shutdown sequence.
        /// </summary>
        private void FormMain_Closed(object sender, System.EventArgs e)
        {
            this.exitToolStripMenuItem_Click(sender, e);
        }
        /// <summary>
        /// Opens the alignment dialog for the current gear type, reusing it under the same
        /// flag-and-null rule as the analysis dialog, and preloads its fields from the measurement
        /// parameters when a measurement object exists.
        /// </summary>
        public void BuildAlignFile()
        {
            #region Build bevel align file
            
            if (gearType == GearType.Bevel)
            {
                if ((isAlignDlgOpened == false) || (frmAlignment == null))
                {
                    frmAlignment = new FormAlignment(this);
                    isAlignDlgOpened = true;
                }
                else
                {
                    frmAlignment.Show();
                }

                if (mesBevel != null)
                {
                    // The saved bevel alignment parameters are copied into the dialog; the combo
                    // indexes must be within each combo's item range or SelectedIndex throws.
                    MeasParams measP = mesBevel.measParams;
                    frmAlignment.txtAlignFile.Text = measP.alnAlignFile;
                    frmAlignment.txtProbeFile.Text = measP.alnProbeFile;
                    frmAlignment.textMoveSpeed.Text = measP.alnMoveSpeed.ToString();
                    frmAlignment.textTouchSpeed.Text = measP.alnTouchSpeed.ToString();
                    frmAlignment.textPrehitDist.Text = measP.alnPrehitDist.ToString();
                    frmAlignment.textRetractDist.Text = measP.alnRetractDist.ToString();
                    frmAlignment.txtClearanceHeight.Text = measP.alnClearHeight.ToString();
                    frmAlignment.txtZAxisID.Text = measP.alnZAxisFeat;
                    frmAlignment.txtXOriginID.Text = measP.alnXOrigFeat;
                    frmAlignment.txtYOriginID.Text = measP.alnYOrigFeat;
                    frmAlignment.txtZOriginID.Text = measP.alnZOrigFeat;
                    frmAlignment.txtZOriginOffSet.Text = measP.alnZOffsetDist.ToString();
                    frmAlignment.comboZAxis.SelectedIndex = measP.alnZAxis;
                    frmAlignment.comboXOrigin.SelectedIndex = measP.alnXOrig;
                    frmAlignment.comboYOrigin.SelectedIndex = measP.alnYOrig;
                    frmAlignment.comboZOrigin.SelectedIndex = measP.alnZOrig;

                    string idTemp      = null;
                    string newExt      = null;
                    // Normalizes the alignment file path and derives an upper-case alignment id
                    // from its base name. Example: "part1.aln" gives extension ".ALN", base
                    // "part1", then "PART1.ALN" and, after the last four characters are removed,
                    // the id "PART1". A name with no extension such as "part1" gives the same id,
                    // and ".aln" is appended to the displayed path.
                    frmAlignment.txtAlignFile.Text = frmAlignment.txtAlignFile.Text.Trim();
                    if (frmAlignment.txtAlignFile.Text.Length > 0)
                    {
                        // FileInfo resolves a relative name against the current directory, so the
                        // text box ends up holding the full path.
                        FileInfo fi = new FileInfo(frmAlignment.txtAlignFile.Text);
                        newExt = fi.Extension;
                        newExt = newExt.ToUpper();
                        string ExtString = "";
                        if (newExt.Length > 0)
                        {
                            // Strips the extension by its length from the end of the file name,
                            // leaving only the base name.
                            idTemp = fi.Name.Remove(fi.Name.Length - newExt.Length, newExt.Length);
                        }
                        else
                        {
                            idTemp = fi.Name;
                            ExtString = ".aln";
                        }

                        // The ".ALN" suffix is appended, the whole string upper-cased, and then
                        // exactly those four characters are removed again, so the net effect is an
                        // upper-case base name.
                        idTemp += ".ALN";
                        idTemp = idTemp.ToUpper();
                        frmAlignment.txtAlignFile.Text = fi.FullName + ExtString;
                        idTemp = idTemp.Remove(idTemp.Length - 4, 4); //remove '.ALN' at the end
                        frmAlignment.txtAlignId.Text = idTemp;
                    }
                }
                frmAlignment.Show();
                isAlignDlgOpened = true;
            }

            #endregion

            if (gearType == GearType.Cylindrical)
            {
                // Cylindrical alignment dialog: same reuse rule, with all fields taken from
                // mesCylGear.measParams when available.
                if ((isAlignDlgOpened == false) || (frmCYGAlign == null))
                {
                    frmCYGAlign = new FormCYGAlign(this);
                    isAlignDlgOpened = true;
                }
                else
                {
                    frmCYGAlign.Show();
                }

                if (mesCylGear != null)
                {
                    CYGMeasParams cygMeasP = mesCylGear.measParams;
                    frmCYGAlign.cboGearType.SelectedIndex = cygMeasP.AlignType;
                    frmCYGAlign.chkMeasureNow.Checked = cygMeasP.AlignMeasureNow;
                    frmCYGAlign.rdoCreateNewPP.Checked = cygMeasP.CreateNewPartProgram;
                    frmCYGAlign.txtPartProgramName.Text = cygMeasP.PartProgramFile;
                    frmCYGAlign.txtAlignmentFile.Text = cygMeasP.AlignmentFile;
                    frmCYGAlign.txtProbeFile.Text = cygMeasP.ProbeFile;
                    frmCYGAlign.chkUseMultipleTips.Checked = cygMeasP.AlignUseMultipleTips;
                    frmCYGAlign.txtAAngle.Text = cygMeasP.AlignAAngle.ToString();
                    frmCYGAlign.chkUseMultipleTipsZPoint.Checked = cygMeasP.AlignUseMultipleTipsZPoint;
                    frmCYGAlign.txtAAngleZPoint.Text = cygMeasP.AlignAAngleZPoint.ToString();
                    frmCYGAlign.chkUseMultipleTipsOuterCyl.Checked = cygMeasP.AlignUseMultipleTipsDccCyl;
                    frmCYGAlign.txtAAngleCyl.Text = cygMeasP.AlignAAngleDccCyl.ToString();
                    frmCYGAlign.chkProbeHasWrist.Checked = cygMeasP.AlignProbeHasWrist;
                    frmCYGAlign.txtTouchSpeed.Text = cygMeasP.AlignTouchSpeed.ToString();
                    frmCYGAlign.txtMoveSpeed.Text = cygMeasP.AlignMoveSpeed.ToString();
                    frmCYGAlign.txtPrehitDist.Text = cygMeasP.AlignPrehitDist.ToString();
                    frmCYGAlign.txtRetractDist.Text = cygMeasP.AlignRetractDist.ToString();
                    frmCYGAlign.txtClearHeight.Text = cygMeasP.AlignClearanceHeight.ToString();
                    frmCYGAlign.txtClearDist.Text = cygMeasP.AlignClearanceDist.ToString();
                    frmCYGAlign.chkFlyMode.Checked = cygMeasP.AlignFlyOn;
                    frmCYGAlign.txtFlyRad.Text = cygMeasP.AlignFlyRad.ToString();
                    // The fly radius field and its unit label are enabled only when fly mode is
                    // on, matching the checkbox state.
                    frmCYGAlign.txtFlyRad.Enabled = cygMeasP.AlignFlyOn;
                    frmCYGAlign.lblFlyRadUnit.Enabled = cygMeasP.AlignFlyOn;
                    // NumericUpDown.Value throws if the point count lies outside the control's
                    // Minimum/Maximum.
                    frmCYGAlign.numPlanePointsNum.Value = (decimal)cygMeasP.alignPlnPointNum;
                    frmCYGAlign.txtPlaneStartAngle.Text = cygMeasP.alignPlnStartAng.ToString();
                    frmCYGAlign.txtPlaneEndAngle.Text = cygMeasP.alignPlnEndAng.ToString();
                    frmCYGAlign.numCirclePointsNum.Value = (decimal)cygMeasP.alignCirPointNum;
                    frmCYGAlign.txtCircleStartAngle.Text = cygMeasP.alignCirStartAng.ToString();
                    frmCYGAlign.txtCircleEndAngle.Text = cygMeasP.alignCirEndAng.ToString();
                    // The external/internal flags map to combo indexes: true selects index 0,
                    // false selects index 1.
                    frmCYGAlign.cboCircleType.SelectedIndex = cygMeasP.alignIsCircleExt ? 0 : 1;
                    frmCYGAlign.numCylinderPointsNum.Value = (decimal)cygMeasP.alignCylPointNum;
                    frmCYGAlign.txtCylinderStartAngle.Text = cygMeasP.alignCylStartAng.ToString();
                    frmCYGAlign.txtCylinderEndAngle.Text = cygMeasP.alignCylEndAng.ToString();
                    frmCYGAlign.cboCylinderType.SelectedIndex = cygMeasP.alignIsCylinderExt ? 0 : 1;
                }
                frmCYGAlign.Show();
            }
        }

        /// <summary>
        /// Returns the machine named "CMM1" from the application's collection, or null when the
        /// application, its collection or the named machine is absent. The collection is indexed
        /// from 1 to Count inclusive, as COM collections are, and the first name match wins.
        /// </summary>
        private PCDLRN.Machine GetActiveMachine(PCDLRN.Application app)
        {
            if ((app == null) || (app.Machines == null) || (app.Machines.Count <= 0)) return null;
            PCDLRN.Machine theMachine = null;
            long count = app.Machines.Count;
            for (int index = 1; index <= app.Machines.Count; ++index)
            {
                theMachine = app.Machines.Item(index);
                if (theMachine.Name == "CMM1")
                {
                    return theMachine;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the automation application through late-bound COM creation by its ProgID and
        /// records the result in pcdApplication and the loading flags. The status label is
        /// refreshed by hand because the UI thread is busy during creation and would not repaint
        /// otherwise.
        /// </summary>
        private void StartPcdmis()
        {
			ResourceManager res_man = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			System.Type theType = null;
			Object      theObject = null;
			lblMessage.Text = res_man.GetString("StartPCDMIS");
			lblMessage.Refresh();
            
			try
			{
                // CreateObject throws when the ProgID is not registered or the server fails to
                // start; that case shows the message, clears isPcdmisLoading and leaves
                // isPcdmisLoaded untouched.
                theObject = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message); 
				isPcdmisLoading = false;
				return;
			}

			pcdApplication = theObject as PCDLRN.Application;

			isPcdmisLoaded  = true;
			isPcdmisLoading = false;

			// Visibility of the application window follows the isPcdmisVisible field.
			pcdApplication.Visible = isPcdmisVisible;

			lblMessage.Text = res_man.GetString("PCDMISLoaded");
            lblMessage.Refresh();
		}

        /// <summary>
        /// With NewSetting true, writes a fixed set of application options; with false, writes back
        /// the values stored in fields by GetCurrentRegistrySettings, so that call must come first
        /// or the restore writes whatever the fields hold. The Ph9 warning settings go through the
        /// pcdApplication field rather than the pcdApp argument, so that field must also be set.
        /// Nothing happens when pcdApp is null.
        /// </summary>
        public void SetCurrentRegistrySettings(PCDLRN.Application pcdApp, bool NewSetting)
        {
            if (pcdApp == null) return;

            if(NewSetting)
            {
                pcdApp.WriteRegistryInt("Option", "AutoAdjustPh9"               , 1, true);
                pcdApp.WriteRegistryInt("Option", "ShowStartupDialog"			, 0, true);
                pcdApp.WriteRegistryInt("Option", "ResetGlobalsWhenBranching"   , 0, true);
                pcdApp.WriteRegistryInt("Option", "WarnLoadProbe"				, 0, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkMovPh9"				, 0, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkRotPh9"				, 0, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkUsePh9"				, 0, true);
                pcdApp.WriteRegistryInt("Option", "WarningDefault22"			, 6, true);
                pcdApp.WriteRegistryInt("Option", "WarnNoSavePrg"				, 0, true);
                pcdApp.WriteRegistryInt("Option", "WarnOverwritingAlignment"	, 0, true);
				pcdApp.WriteRegistryDouble( "AutoFeatures", "PTP_AutoMoveDistance"  , 0, true ); //NA
                pcdApp.WriteRegistryInt("AutoFeatures", "PTP_AutoMove", 0, true);   //5.21++,
                
                // regKeys must hold non-null entries for "WarnRotPh9" and "WarnMovPh9", since
                // ToString is called on them directly. A case-insensitive "true" sets the
                // application setting to 0, and any other text sets it to 1.
                object tempObjInc = regKeys["WarnRotPh9"];
                string temp = tempObjInc.ToString();
                temp = temp.ToLower();

                if (temp == "true") 
					pcdApplication.ApplicationSettings.WarnOkRotPh9 = 0;
                else
                    pcdApplication.ApplicationSettings.WarnOkRotPh9 = 1;

                tempObjInc = regKeys["WarnMovPh9"];
                temp = tempObjInc.ToString();
                temp = temp.ToLower();

                if (temp == "true") 
                    pcdApplication.ApplicationSettings.WarnOkMovPh9 = 0;
                else
                    pcdApplication.ApplicationSettings.WarnOkMovPh9 = 1;

                // Starts from the search order read earlier, clears bits 0x1, 0x4, 0x8 and 0x20,
                // and sets 0x10 and 0x2; other bits are kept. Example: 0x2D (45) loses 0x1, 0x4,
                // 0x8 and 0x20 to become 0, then gains 0x12, giving 18.
                int tempSearchOrder = searchOrder;
                tempSearchOrder &= ~0x1;
                tempSearchOrder &= ~0x4;
                tempSearchOrder &= ~0x8;
                tempSearchOrder &= ~0x20;
                tempSearchOrder |= 0x10;
                tempSearchOrder |= 0x2;

                pcdApp.WriteRegistryInt("Option", "SearchOrder", tempSearchOrder, true);
                // Probe, alignment and part program lookups are all pointed at DefaultGearPath.
                pcdApp.WriteRegistryString("Option", "LoadProbeUserSearchDirectory", DefaultGearPath, true);
                pcdApp.WriteRegistryString("Option", "RecallAlignUserSearchDirectory", DefaultGearPath, true);
                pcdApp.WriteRegistryString("Option", "DefaultPartProgram", DefaultGearPath, true);

                pcdApp.WriteRegistryInt("Option", "OptionPrintToPrinter", 0, true);
                pcdApp.WriteRegistryInt("Option", "OptionPrintToFile", 0, true);
                pcdApp.WriteRegistryInt("Option", "OptionPrintToPDFFile", 0, true);
            }
            else
            {
                pcdApp.WriteRegistryInt("Option", "AutoAdjustPh9", AutoPh9, true);
                pcdApp.WriteRegistryInt("Option", "ShowStartupDialog", showSDlg, true);
                pcdApp.WriteRegistryInt("Option", "ResetGlobalsWhenBranching", resetGs, true);
                pcdApp.WriteRegistryInt("Option", "WarnLoadProbe", LoadPrb, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkMovPh9", MovPh9, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkRotPh9", RotPh9, true);
                pcdApp.WriteRegistryInt("Option", "WarnOkUsePh9", UsePh9, true);
                pcdApp.WriteRegistryInt("Option", "WarningDefault22", DefUsePh9, true);
                pcdApp.WriteRegistryInt("Option", "WarnNoSavePrg", SavPrg, true);
                pcdApp.WriteRegistryInt("Option", "WarnOverwritingAlignment", OWAlign, true);
                pcdApp.WriteRegistryInt("Option", "SearchOrder", searchOrder, true);
                pcdApp.WriteRegistryDouble("AutoFeatures", "PTP_AutoMoveDistance", PTPAutoMoveDistance, true);
                pcdApp.WriteRegistryInt("AutoFeatures", "PTP_AutoMove", PTPAutoMove, true);   //5.21++,

                // Restores the two Ph9 warning settings from the saved fields through the live
                // settings object as well as the registry.
                pcdApplication.ApplicationSettings.WarnOkRotPh9 = RotPh9;
                pcdApplication.ApplicationSettings.WarnOkMovPh9 = MovPh9;
                pcdApp.WriteRegistryString("Option", "LoadProbeUserSearchDirectory", DefProbePath, true);
                pcdApp.WriteRegistryString("Option", "RecallAlignUserSearchDirectory", DefAlignPath, true);
                pcdApp.WriteRegistryString("Option", "DefaultPartProgram", DefProgPath, true);

                pcdApp.WriteRegistryInt("Option", "OptionPrintToPrinter", PrintToPrinter, true);
                pcdApp.WriteRegistryInt("Option", "OptionPrintToFile", PrintToFile, true);
                pcdApp.WriteRegistryInt("Option", "OptionPrintToPDFFile", PrintToFilePDF, true);
            }
        }

        /// <summary>
        /// Captures the application's current option values into fields so that
        /// SetCurrentRegistrySettings(…, false) can restore them; missing entries read as 0 or an
        /// empty string.
        /// </summary>
        public void GetCurrentRegistrySettings(PCDLRN.Application pcdApp)
        {
            if (pcdApp == null) return;

            AutoPh9 = pcdApp.GetRegistryInt("Option", "AutoAdjustPh9", 0);
            showSDlg = pcdApp.GetRegistryInt("Option", "ShowStartupDialog", 0);
            resetGs = pcdApp.GetRegistryInt("Option", "ResetGlobalsWhenBranching", 0);
            LoadPrb = pcdApp.GetRegistryInt("Option", "WarnLoadProbe", 0);
            MovPh9 = pcdApp.GetRegistryInt("Option", "WarnOkMovPh9", 0);
            RotPh9 = pcdApp.GetRegistryInt("Option", "WarnOkRotPh9", 0);
            UsePh9 = pcdApp.GetRegistryInt("Option", "WarnOkUsePh9", 0);
            DefUsePh9 = pcdApp.GetRegistryInt("Option", "WarningDefault22", 0);
            SavPrg = pcdApp.GetRegistryInt("Option", "WarnNoSavePrg", 0);
            OWAlign = pcdApp.GetRegistryInt("Option", "WarnOverwritingAlignment", 0);
            searchOrder = pcdApp.GetRegistryInt("Option", "SearchOrder", 0);
            PTPAutoMove = pcdApp.GetRegistryInt("AutoFeatures", "PTP_AutoMove", 0);
            PTPAutoMoveDistance = pcdApp.GetRegistryDouble("AutoFeatures", "PTP_AutoMoveDistance", 0);

            // The two Ph9 warning values read from the registry just above are replaced by the
            // live application settings, so the live values are what get restored later.
            MovPh9 = pcdApplication.ApplicationSettings.WarnOkMovPh9;
            RotPh9 = pcdApplication.ApplicationSettings.WarnOkRotPh9;
            DefProbePath = pcdApp.GetRegistryString("Option", "LoadProbeUserSearchDirectory", "");
            DefAlignPath = pcdApp.GetRegistryString("Option", "RecallAlignUserSearchDirectory", "");
            DefProgPath = pcdApp.GetRegistryString("Option", "DefaultPartProgram", "");

            PrintToPrinter = pcdApp.GetRegistryInt("Option", "OptionPrintToPrinter", 0);
            PrintToFile = pcdApp.GetRegistryInt("Option", "OptionPrintToFile", 0);
            PrintToFilePDF = pcdApp.GetRegistryInt("Option", "OptionPrintToPDFFile", 0);

            // The saved paths are upper-cased, so the later restore writes them back in upper
            // case.
            DefProbePath = DefProbePath.ToUpper();
            DefAlignPath = DefAlignPath.ToUpper();
            DefProgPath = DefProgPath.ToUpper();
        }
        /// <summary>
        /// Closes the current document unless a run or application startup is in progress. It
        /// offers to save unsaved changes and then drops the gear, measurement and evaluation
        /// objects, resets the window title and rebuilds the item tree.
        /// </summary>
        public void CloseActiveFile()
        {
            if (isExecuting || isPcdmisLoading) return;

            ResourceManager resManager = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            if (gearType == GearType.Cylindrical)
            {
                // The save prompt appears only while isDirty is set; answering Yes runs the normal
                // save menu handler with null arguments.
                if(isDirty)
                {
                    if(System.Windows.Forms.MessageBox.Show(resManager.GetString("DataModSave"),resManager.GetString("Save"),
                                                            MessageBoxButtons.YesNo , MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes )
                    this.saveToolStripMenuItem_Click(null, null);
                }
                cylinderGear = null;
                mesCylGear   = null;
                evaCylGear   = null;
            }

            if (gearType == GearType.Bevel)
            {
                // For bevel gears the save prompt is offered only when at least one gear is
                // loaded.
                if (bevelGears.Count>0)
                {
                    if (isDirty)
                    {
                        if (System.Windows.Forms.MessageBox.Show(resManager.GetString("DataModSave"), resManager.GetString("Save"),
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            this.saveToolStripMenuItem_Click(null, null);
                    }
                }
                bevelGears.Clear();
                mesBevel = null;
                evaBevel = null;
            }


			// Restores the plain product title once no file is open.
			this.Text = Product + " v" + Version;

			isFileOpened = false;

			ClearTree();
			InitItemsTree();
        }

        private void FormMain_Activated(object sender, System.EventArgs e)
        {
			if (isPcdmisLoaded && isExecuting && !isPcdmisVisible)
			{
				int iHWND = FindWindow("RalraNoriatesIncPC-DMISWndclass", null);
			}
        }
        /// <summary>
        /// Opens the About dialog modally and passes the two module flags so it can show which gear
        /// modules are available.
        /// </summary>
        private void picLogo_DoubleClick(object sender, System.EventArgs e)
        {
            FormAbout frmAbout = new FormAbout(this);
            frmAbout.isGearHXOK = isModGearOK;
            frmAbout.isGearBVOK = isModBevelGearOK;
            frmAbout.ShowDialog(this);
        }
        public double GetPCDVersion()
        {
            double pcdVersion = 0.0;
            if (pcdApplication != null)
            {
                string version = pcdApplication.VersionString;
                string[] stringSplit = version.Split(new char[] { ' ' });
                pcdVersion = Convert.ToDouble(stringSplit[0]);
            }
            return pcdVersion;
        }
        #region events handlers of PCDLRN

        public void ApplicationEvents_OnOpenRemotePanelDialog2(PCDLRN.PartProgram PartProg, int DialogId,
                                                               int hWnd, string Message, int BtnId1, int BtnId2, int BtnId3, int BtnId4, int BtnId5, int DefaultBtn)
        {
        }
        /// <summary>
        /// Mirrors each status message from the application to both the form label and the status
        /// strip. When bCreateLogFile is set, logWriter must be open, since the message is written
        /// to it.
        /// </summary>
        public void ApplicationEvents_OnUpdateStatusMessage(string Msg)
        {
            lblMessage.Text = Msg;
            lblMessage.Refresh();
            tssMessage.Text = Msg;
            if( bCreateLogFile )
            logWriter.WriteLine("\t\tApplicationEvents_OnUpdateStatusMessage() is called.  Message = {0}", Msg);
        }
        #endregion

        /// <summary>
        /// Periodically refreshes the alignment name, probe coordinates and active tip shown in the
        /// status strip from the current fields and machine.
        /// </summary>
        private void timerMain_Tick(object sender, System.EventArgs e)
        {
            UpdateCoordName();
            UpdateStatusXYZ();
            UpdateActiveTipName();
        }

		public void UpdateActiveTipName()
		{
			tssActiveTip.Text = currentActiveTipName;
		}
		public void UpdateCoordName()
		{
            tssAlignName.Text = currentCoordName;
		}
		/// <summary>
		/// Shows the probe position to four decimals, or blank fields when no machine is attached
		/// or the machine is offline.
		/// </summary>
		private void UpdateStatusXYZ()
        {
            if ((pcdMachine != null) && isPcdmisOnline)
            {
                PointData probePos = pcdMachine.ProbePosition;

                // When an alignment matrix is active, the machine position is transformed into
                // that coordinate system before display; without one the raw machine coordinates
                // are shown.
                if (currentMatrix != null)
                {
                    currentMatrix.TransformDataForward(ref probePos,
                                                ENUM_TRANSFORMATION_TYPES.TRANSFORM_ORIGINTOORIGIN, 
                                                ENUM_PLANE_TYPE.PLN_PLANE_TOP);
                }

                tssUpdateX.Text = string.Format("{0:F4}", probePos.X);
                tssUpdateY.Text = string.Format("{0:F4}", probePos.Y);
                tssUpdateZ.Text = string.Format("{0:F4}", probePos.Z);
            }
            else
            {
                tssUpdateX.Text = "";
                tssUpdateY.Text = "";
                tssUpdateZ.Text = "";
            }
        }
 
        #region tool bar button callback function
        /// <summary>
        /// Toolbar buttons forward to the matching menu handlers so both routes share the same
        /// checks and behaviour.
        /// </summary>
        private void tsbNew_Click(object sender, System.EventArgs e)
        {
            newToolStripMenuItem_Click(sender, e);
        }

        private void tsbOpen_Click(object sender, System.EventArgs e)
        {
            openToolStripMenuItem_Click(sender, e);
        }

        private void tsbSave_Click(object sender, System.EventArgs e)
        {
            saveToolStripMenuItem_Click(sender,e);
        }

        private void tsbProbe_Click(object sender, System.EventArgs e)
        {
            probeCalibrationToolStripMenuItem_Click(sender, e);
        }

        private void tsbAlign_Click(object sender, System.EventArgs e)
        {
            alignmentCreationToolStripMenuItem_Click(sender, e);
        }

        private void tsbMeasure_Click(object sender, System.EventArgs e)
        {
            measureToolStripMenuItem1_Click(sender, e);
        }


        private void tsbAnalyze_Click(object sender, System.EventArgs e)
        {
            analyzeToolStripMenuItem_Click(sender, e);
        }


        private void tsbDefine_Click(object sender, System.EventArgs e)
        {
            modifyGeometricParametersToolStripMenuItem_Click(sender, e);
        }

        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
        }



        #endregion

        #region general file menu items callback functions
        /// <summary>
        /// Starts a new document: it returns while a run, startup or any tool dialog is active,
        /// closes an open file (which may prompt to save) and then shows the new-file dialog with
        /// one gear type entry per enabled module.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.isExecuting || this.isPcdmisLoading ||
                this.isAlignDlgOpened || this.isMeasureDlgOpened ||
                this.isAnalysisDlgOpened || this.isModifyDlgOpened ||
                this.isNewFileDlgOpened) return;

            if (this.isFileOpened)
            {
                this.CloseActiveFile();
            }

            frmNewFile = new FormNew(this);
            isNewFileDlgOpened = true;

            ResourceManager res_man = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            frmNewFile.cboGearType.Items.Clear();
            string nTemp = "";
            // The bevel entry is added before the cylindrical one, so index 0 is the bevel type
            // when both modules are enabled.
            if (this.isModBevelGearOK)
            {
                nTemp = res_man.GetString("BVGEAR");
                frmNewFile.cboGearType.Items.Add(nTemp);
            }
            if (this.isModGearOK)
            {
                nTemp = res_man.GetString("CYGEAR");
                frmNewFile.cboGearType.Items.Add(nTemp);
            }

            // A default selection is made only when at least one entry was added, because
            // SelectedIndex 0 on an empty list would throw.
            if (this.isModBevelGearOK || this.isModGearOK)
            {
                frmNewFile.cboGearType.SelectedIndex = 0;
            }

            frmNewFile.Show();
            this.isNewFileDlgOpened = true;
            lblMessage.Text = res_man.GetString("RequireNameParams");
        }
        #endregion
    }
}
