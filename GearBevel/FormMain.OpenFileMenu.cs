/*
 * Handles the main window's open-file menu action. It refuses to start while any loading,
 * alignment, measurement, analysis, modify or new-file activity is flagged, and limits the open
 * dialog's file types to the gear modules the port lock enables. It then loads the chosen file
 * into the form's shared gear fields. The dialog's FilterIndex picks one of three loaders: a
 * binary-serialized native file, a legacy bevel file read through DataManagerWrapper, or a legacy
 * cylinder file read field by field from a ModGearHXImp COM object. Each loader builds the chain
 * that other form code reads (analysis, its measure, and the measure's gear) and sets fileType,
 * gearType and isFileOpened. A shared tail then resets the dirty flag, sets the window title,
 * rebuilds the items tree and enables the Close menu item.
 */
namespace RalraNor.Gear
{
    using MODGEARHXFILELib;
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;
    using RalraNor.Gear.CylinderGear.Lib;
    using RalraNor.Gear.SpiralBevelGear.Lib;

    public partial class FormMain : Form
    {
        /// <summary>
        /// Menu click handler. It shows the open dialog and, on OK, replaces the form's active gear
        /// state with the file's contents. Errors are reported in message boxes, and each step is
        /// logged through logWriter.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opening a file replaces the gear objects that these activities may be using, so any
            // one busy flag stops the handler before the dialog is shown.
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened || isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened)
            {
                return;
            }
            ResourceManager manager = new ResourceManager(typeof(FormMain));
            // Holds the localized strings used below (status text, unit labels, error texts),
            // looked up by key from the executing assembly.
            ResourceManager manager2 = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            string str = DefaultGearPath;
            // The dialog starts in the default gear folder. RestoreDirectory makes the dialog put
            // the process's current directory back after it closes, so browsing does not change
            // it.
            this.openBevelFileDlg.InitialDirectory = str;
            this.openBevelFileDlg.RestoreDirectory = true;
            this.lblMessage.Text = manager2.GetString("OpenGearFile");
            this.logWriter.WriteLine("User try to open a file.");
            // The filter string sets which index each file type gets, because FilterIndex is
            // 1-based in filter order. With both modules, index 1 is the native file, 2 the spiral
            // bevel file and 3 the helix gear file.
            if (this.isModBevelGearOK && this.isModGearOK)
            {
                this.openBevelFileDlg.Filter = "PC-DMIS Gear(*.pdg)|*.pdg|SpiralBevelGear(*.spb)|*.spb|PcdmisGearHX(*.gear)|*.gear";
            }
            else if (this.isModGearOK)
            {
                this.openBevelFileDlg.Filter = "PC-DMIS Gear(*.pdg)|*.pdg|PcdmisGearHX(*.gear)|*.gear";
            }
            else
            {
                // With neither module flag set, no file type can be offered, so the handler stops
                // before showing the dialog.
                if (!this.isModBevelGearOK)
                {
                    MessageBox.Show("Error: no gear module is programmed in the port lock.");
                    return;
                }
                this.openBevelFileDlg.Filter = "PC-DMIS Gear(*.pdg)|*.pdg|SpiralBevelGear(*.spb)|*.spb";
            }
            if (this.openBevelFileDlg.ShowDialog() == DialogResult.OK)
            {
                CYGProfile featProfile;
                // CloseActiveFile runs before any gear field is overwritten, so the earlier file's
                // state is handed off before the new file's objects replace it.
                if (this.isFileOpened)
                {
                    this.CloseActiveFile();
                }
                this.ActiveFileName = this.openBevelFileDlg.FileName;
                // Native file (first filter entry). fileType 0 marks the binary format for the
                // rest of the form.
                if (this.openBevelFileDlg.FilterIndex == 1)
                {
                    this.fileType = 0;
                    this.logWriter.WriteLine("FilterIndex = 1, Open an new gear file.");
                    // The objects are read back in the order they were written: an int schema
                    // number, then a GearType, then the analysis object. Reading them in a
                    // different order would make the casts fail. GearFileBinder takes part in
                    // resolving the serialized type names.
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new GearFileBinder();
                    Stream serializationStream = new FileStream(this.openBevelFileDlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    this.SchemaNumber = (int) formatter.Deserialize(serializationStream);
                    this.gearType = (GearType) formatter.Deserialize(serializationStream);
                    if (this.gearType == GearType.cylinder)
                    {
                        // A MessageBox with only text and a caption has a single OK button, so
                        // dismissing it returns OK. If the cylinder module flag is off, the load
                        // therefore stops here.
                        if (!this.isModGearOK && (MessageBox.Show(manager2.GetString("NoModGearHX"), "PC-DMIS Gear") == DialogResult.OK))
                        {
                            return;
                        }
                        try
                        {
                            // The three fields come from one deserialized graph: the analysis
                            // holds the measure and the measure holds the gear. They therefore
                            // refer to the same objects the file saved together.
                            this.evaCylGear = (CYGAnalysis) formatter.Deserialize(serializationStream);
                            this.mesCylGear = this.evaCylGear.cylMeasure;
                            this.cylinderGear = this.mesCylGear.cylGear;
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show("ERROR: " + exception.Message, "error");
                            return;
                        }
                        this.isFileOpened = true;
                        // The status-bar unit label follows the gear's stored unit. Any unit other
                        // than MM shows the inch text.
                        if (this.cylinderGear.BasicParams.Unit == CYGearUnit.MM)
                        {
                            this.tssUnits.Text = manager2.GetString("MM");
                        }
                        else
                        {
                            this.tssUnits.Text = manager2.GetString("INCH");
                        }
                    }
                    if (this.gearType == GearType.bevel)
                    {
                        // Same module check as the cylinder branch, using the bevel module flag
                        // and its own message key.
                        if (!this.isModBevelGearOK && (MessageBox.Show(manager2.GetString("NoModGearBV"), "PC-DMIS Gear") == DialogResult.OK))
                        {
                            return;
                        }
                        // This branch has no try/catch, so a deserialization failure here
                        // propagates out of the handler.
                        this.evaBevel = (Analysis) formatter.Deserialize(serializationStream);
                        this.mesBevel = this.evaBevel.bvMeasure;
                        // bevelGears is rebuilt as a one-item list, because the code below and the
                        // other loaders read the gear as element 0.
                        this.bevelGears = new ArrayList();
                        this.bevelGears.Add(this.mesBevel.bvGear);
                        this.isFileOpened = true;
                        if (((BevelGear) this.bevelGears[0]).BasicParams.Unit == BevelUnit.MM)
                        {
                            this.tssUnits.Text = manager2.GetString("MM");
                        }
                        else
                        {
                            this.tssUnits.Text = manager2.GetString("INCH");
                        }
                    }
                    // The stream is closed only after the gear-type branches have read everything
                    // they need from it.
                    serializationStream.Close();
                    this.closeToolStripMenuItem.Enabled = true;
                }
                // Legacy bevel import (second entry in the full filter). The gear type is fixed to
                // bevel rather than read from the file.
                if (this.openBevelFileDlg.FilterIndex == 2)
                {
                    this.fileType = 1;
                    this.ActiveFileName = this.openBevelFileDlg.FileName;
                    this.gearType = GearType.bevel;
                    this.logWriter.WriteLine("FilterIndex = 2, Import an old GearBV file.");
                    // The wrapper is given both the chosen file and the default gear folder. It
                    // supplies the gear list and the per-gear measurement data fetched below.
                    this.dataWrapper = new DataManagerWrapper(this.openBevelFileDlg.FileName, this.DefaultGearPath);
                    this.bevelGears = this.dataWrapper.GetBevelObjects();
                    // A null or empty list means no gear could be built from the file. The handler
                    // reports this and stops before any measure or analysis is created.
                    if ((this.bevelGears == null) || (this.bevelGears.Count == 0))
                    {
                        MessageBox.Show(manager2.GetString("FailToCreateGearObject"), manager2.GetString("Error"));
                        return;
                    }
                    // Only the first gear in the list is used to build the measure.
                    BevelGear gear = (BevelGear) this.bevelGears[0];
                    this.mesBevel = new Measure(gear);
                    // mesBevel is passed by ref, so the wrapper can fill its basic measurement
                    // parameters or replace the object. The flags read next come from whatever it
                    // leaves there.
                    this.dataWrapper.GetBasicMeasParams(this.mesBevel.bvGear.Name, ref this.mesBevel);
                    // Topography and pitch features are fetched only when the imported measurement
                    // items ask for them, so a file without them never triggers those lookups.
                    if (this.mesBevel.measParams.mesItems.isTopographNeeded)
                    {
                        this.mesBevel.measFeatures.featTopograph = this.dataWrapper.GetTopographyObject(this.mesBevel.bvGear.Name);
                    }
                    if (this.mesBevel.measParams.mesItems.isPitchNeeded)
                    {
                        this.mesBevel.measFeatures.featPitch = this.dataWrapper.GetPitchObject(this.mesBevel.bvGear.Name);
                    }
                    // The analysis wraps the finished measure, completing the analysis → measure →
                    // gear chain the native loader gets from deserialization.
                    this.evaBevel = new Analysis(this.mesBevel);
                    this.isFileOpened = true;
                    this.isDirty = false;
                }
                // Legacy helix gear import (third entry in the full filter). Every value is copied
                // by hand from the COM object's properties into new cylinder gear, measure and
                // analysis objects.
                if (this.openBevelFileDlg.FilterIndex == 3)
                {
                    this.fileType = 2;
                    this.ActiveFileName = openBevelFileDlg.FileName;
                    this.gearType = GearType.cylinder;
                    this.logWriter.WriteLine("FilterIndex = 3, Import an old GearHX file.");
                    this.logWriter.WriteLine("Create MODGEARHXFILELib.ModGearHXImp object.");
                    ModGearHXImp xmlFile = new ModGearHXImpClass();
                    this.logWriter.WriteLine("Call OpenReadFile(): {0}", this.ActiveFileName);
                    // OpenReadFile returns a status code. Only 1 is treated as success; any other
                    // value shows a message and returns before any object is built.
                    int status = xmlFile.OpenReadFile(this.openBevelFileDlg.FileName);
                    this.ActiveFileName = this.openBevelFileDlg.FileName;
                    this.logWriter.WriteLine("End of calling OpenReadFile().");
                    try
                    {
                        if (status == 1)
                        {
                            this.logWriter.WriteLine("Create cylinderGear object.");
                            // A fresh gear is created, so any basic parameter not assigned below
                            // keeps the value the CylGear constructor gives it.
                            this.cylinderGear = new CylGear();
                            this.cylinderGear.BasicParams.ToothNum = xmlFile.TeethNum;
                            this.cylinderGear.BasicParams.NormModule = xmlFile.NormMod;
                            this.cylinderGear.BasicParams.FaceWidth = xmlFile.FaceWidth;
                            this.cylinderGear.BasicParams.AddendumModifier = xmlFile.AddenModifier;
                            this.cylinderGear.BasicParams.PressAngle = xmlFile.PressAng;
                            this.cylinderGear.BasicParams.HelixAngle = xmlFile.HelixAngle;
                            // Integer flags from the legacy file become booleans by comparing with
                            // 1. For example, 1 gives true, while 0 or 2 give false. The same rule
                            // is used for every "== 1" below.
                            this.cylinderGear.BasicParams.IsSegmentGear = xmlFile.IfSegmentGear == 1;
                            this.cylinderGear.BasicParams.SegmentIntervalsToothNo = xmlFile.Interval;
                            // Standard codes 0 to 3 map to DIN, ISO, AGMA and AAM. Any other code
                            // matches no case and leaves QualityStandard unchanged.
                            switch (xmlFile.Standard)
                            {
                                case 0:
                                    this.cylinderGear.BasicParams.QualityStandard = CYGQualityStandard.DIN;
                                    break;

                                case 1:
                                    this.cylinderGear.BasicParams.QualityStandard = CYGQualityStandard.ISO;
                                    break;

                                case 2:
                                    this.cylinderGear.BasicParams.QualityStandard = CYGQualityStandard.AGMA;
                                    break;

                                case 3:
                                    this.cylinderGear.BasicParams.QualityStandard = CYGQualityStandard.AAM;
                                    break;
                            }
                            this.cylinderGear.BasicParams.QualityGrade = xmlFile.QualityGrade;
                            // GearType 0 means internal and 1 means external. Other values leave
                            // Orientation unchanged.
                            switch (xmlFile.GearType)
                            {
                                case 0:
                                    this.cylinderGear.BasicParams.Orientation = CYGearOrientation.Internal;
                                    break;

                                case 1:
                                    this.cylinderGear.BasicParams.Orientation = CYGearOrientation.External;
                                    break;
                            }
                            // One legacy field sets both gear type and helix direction. 0 gives a
                            // spur gear with undefined direction, 1 a left-hand helical gear and 2
                            // a right-hand helical gear.
                            switch (xmlFile.HelicalDirection)
                            {
                                case 0:
                                    this.cylinderGear.BasicParams.GearType = CYGearType.Spur;
                                    this.cylinderGear.BasicParams.HelixDirection = CYGearHelixDirection.Undefined;
                                    break;

                                case 1:
                                    this.cylinderGear.BasicParams.GearType = CYGearType.Helical;
                                    this.cylinderGear.BasicParams.HelixDirection = CYGearHelixDirection.Left;
                                    break;

                                case 2:
                                    this.cylinderGear.BasicParams.GearType = CYGearType.Helical;
                                    this.cylinderGear.BasicParams.HelixDirection = CYGearHelixDirection.Right;
                                    break;
                            }
                            // In the legacy encoding 0 means inch and 1 means millimetre. Other
                            // values leave Unit unchanged, and the clearance defaults further down
                            // depend on this value.
                            switch (xmlFile.Unit)
                            {
                                case 0:
                                    this.cylinderGear.BasicParams.Unit = CYGearUnit.INCH;
                                    break;

                                case 1:
                                    this.cylinderGear.BasicParams.Unit = CYGearUnit.MM;
                                    break;
                            }
                            this.logWriter.WriteLine("Create mesCylGear object.");
                            // The measure is built from the gear after its basic parameters are
                            // set. The feature objects below are then taken from the measure's
                            // measFeatures.
                            this.mesCylGear = new CYGMeasure(this.cylinderGear);
                            featProfile = this.mesCylGear.measFeatures.featProfile;
                            featProfile.TeethNumber = xmlFile.ProfileNumTeeth;
                            // The tooth list is derived from the feature's teeth count and the
                            // gear's total tooth count. It must follow the assignments of both,
                            // here and at the ToothNum copy above.
                            featProfile.TeethList = this.CalcTeethListString(featProfile.TeethNumber, this.cylinderGear.BasicParams.ToothNum);
                            featProfile.StartDiameter = xmlFile.ProfileStartDiam;
                            featProfile.EndDiameter = xmlFile.ProfileEndDiam;
                            featProfile.ZCoordMeas = xmlFile.ProfileMeasDepth;
                            featProfile.ScanSpeed = xmlFile.ProfileScanSpeed;
                            featProfile.ScanDensity = xmlFile.ProfileScanDensity;
                            featProfile.EvaParams.StartEvalRange = xmlFile.ProfileStartEval;
                            featProfile.EvaParams.EndEvalRange = xmlFile.ProfileEndEval;
                            featProfile.EvaParams.EvalCrown = xmlFile.ProfileEvalCrowning == 1;
                            featProfile.EvaParams.MaxCrown = xmlFile.ProfileMaxCrown;
                            featProfile.EvaParams.MinCrown = xmlFile.ProfileMinCrown;
                            featProfile.EvaParams.MagnDev = xmlFile.ProfileMagDev;
                            featProfile.EvaParams.MagnRange = xmlFile.ProfileMagRange;
                            featProfile.EvaParams.TolTotalDev = xmlFile.ProfileTolFA;
                            featProfile.EvaParams.TolProfError = xmlFile.ProfileTolAGMA;
                            featProfile.EvaParams.TolFormDev = xmlFile.ProfileTolFFA;
                            featProfile.EvaParams.TolAngleDev = xmlFile.ProfileTolFHA;
                            featProfile.MeasureNow = xmlFile.ProfileIfMeasure == 1;
                            // Measured point data is not imported; the list is emptied.
                            // IsProfileMeasured only records whether the legacy file reported
                            // measured teeth. For example, 0 gives false and 4 gives true.
                            featProfile.MeasuredData.Clear();
                            this.logWriter.WriteLine("Reading profile data...");
                            if (xmlFile.ProfileMeasNumTeeth <= 0)
                            {
                                this.mesCylGear.IsProfileMeasured = false;
                            }
                            else
                            {
                                this.mesCylGear.IsProfileMeasured = true;
                            }
                            // The helix feature is filled the same way as the profile. Its tooth
                            // list uses the helix teeth count, and its measured flag comes from
                            // HelixMeasNumTeeth.
                            CYGHelix featHelix = this.mesCylGear.measFeatures.featHelix;
                            featHelix.TeethNumber = xmlFile.HelixNumTeeth;
                            featHelix.TeethList = this.CalcTeethListString(featHelix.TeethNumber, this.cylinderGear.BasicParams.ToothNum);
                            featHelix.StartZCoord = xmlFile.HelixStartZ;
                            featHelix.EndZCoord = xmlFile.HelixEndZ;
                            featHelix.MeasDiameter = xmlFile.HelixMeasDiam;
                            featHelix.ScanSpeed = xmlFile.HelixScanSpeed;
                            featHelix.ScanDensity = xmlFile.HelixScanDensity;
                            featHelix.EvaParams.StartEvalRange = xmlFile.HelixStartEval;
                            featHelix.EvaParams.EndEvalRange = xmlFile.HelixEndEval;
                            featHelix.EvaParams.EvalCrown = xmlFile.HelixEvalCrowning == 1;
                            featHelix.EvaParams.MaxCrown = xmlFile.HelixMaxCrown;
                            featHelix.EvaParams.MinCrown = xmlFile.HelixMinCrown;
                            featHelix.EvaParams.MagnDev = xmlFile.HelixMagDev;
                            featHelix.EvaParams.MagnRange = xmlFile.HelixMagRange;
                            featHelix.EvaParams.TolTotalDev = xmlFile.HelixTolFA;
                            featHelix.EvaParams.TolHelixError = xmlFile.HelixTolAGMA;
                            featHelix.EvaParams.TolFormDev = xmlFile.HelixTolFFA;
                            featHelix.EvaParams.TolAngleDev = xmlFile.HelixTolFHA;
                            featHelix.MeasureNow = xmlFile.HelixIfMeasure == 1;
                            featHelix.MeasuredData.Clear();
                            this.logWriter.WriteLine("Reading helix data...");
                            if (xmlFile.HelixMeasNumTeeth <= 0)
                            {
                                this.mesCylGear.IsHelixMeasured = false;
                            }
                            else
                            {
                                this.mesCylGear.IsHelixMeasured = true;
                            }
                            // Pitch feature settings and tolerances. The two plot magnifications
                            // are cast to the long type of their fields.
                            CYGPitch featPitch = this.mesCylGear.measFeatures.featPitch;
                            featPitch.MeasDiameter = xmlFile.PRDiam;
                            featPitch.MeasZCoord = xmlFile.PRZ;
                            featPitch.EvaParams.BallSize = xmlFile.PRBallSize;
                            featPitch.EvaParams.MaxOverBall = xmlFile.PRMaxOverBalls;
                            featPitch.EvaParams.MinOverBall = xmlFile.PRMinOverBalls;
                            featPitch.EvaParams.PlotMagnPitch = (long) xmlFile.PRMagPitchErr;
                            featPitch.EvaParams.PlotMagnRunout = (long) xmlFile.PRMagRunout;
                            featPitch.EvaParams.TolAdjPitchError = xmlFile.PRTolAPE;
                            featPitch.EvaParams.TolCumPitchError = xmlFile.PRTolCPE;
                            featPitch.EvaParams.TolIndPitchError = xmlFile.PRTolIPE;
                            featPitch.EvaParams.TolRunout = xmlFile.PRTolRunout;
                            featPitch.EvaParams.ThickNom = xmlFile.PRThickness;
                            featPitch.EvaParams.ThickMax = xmlFile.PRThicknessUT;
                            featPitch.EvaParams.ThickMin = xmlFile.PRThicknessLT;
                            featPitch.MeasureNow = xmlFile.PRIfMeasure == 1;
                            GearPoint pitchPointsLeft = (GearPoint) xmlFile.PitchPointsLeft;
                            GearPoint pitchPointsRight = (GearPoint) xmlFile.PitchPointsRight;
                            // Both pitch point lists are emptied, so no pitch points carry over
                            // from the legacy file.
                            featPitch.LeftPoints.Clear();
                            featPitch.RightPoints.Clear();
                            this.logWriter.WriteLine("Reading pitch data...");
                            // The pitch measured flag follows the same rule as profile and helix:
                            // a count greater than zero gives true.
                            if (xmlFile.PRMeasNumTeeth <= 0)
                            {
                                this.mesCylGear.IsPitchMeasured = false;
                            }
                            else
                            {
                                this.mesCylGear.IsPitchMeasured = true;
                            }
                            // Tip and root circle settings. Each has its own tooth list, built
                            // from its own teeth count and the gear's tooth count.
                            CYGTipRoot featTipRoot = this.mesCylGear.measFeatures.featTipRoot;
                            featTipRoot.TipDiamCircle = xmlFile.TipCirDiam;
                            featTipRoot.TipMeasZCoord = xmlFile.TipCirZ;
                            featTipRoot.TipTeethNumber = xmlFile.TipCirNumTeeth;
                            featTipRoot.TipTeethList = this.CalcTeethListString(featTipRoot.TipTeethNumber, this.cylinderGear.BasicParams.ToothNum);
                            featTipRoot.TipLowerTol = xmlFile.TipCirLowerTol;
                            featTipRoot.TipUpperTol = xmlFile.TipCirUpperTol;
                            featTipRoot.RootDiamCircle = xmlFile.RootCirDiam;
                            featTipRoot.RootMeasZCoord = xmlFile.RootCirZ;
                            featTipRoot.RootTeethNumber = xmlFile.RootCirNumTeeth;
                            featTipRoot.RootTeethList = this.CalcTeethListString(featTipRoot.RootTeethNumber, this.cylinderGear.BasicParams.ToothNum);
                            featTipRoot.RootLowerTol = xmlFile.RootCirLowerTol;
                            featTipRoot.RootUpperTol = xmlFile.RootCirUpperTol;
                            featTipRoot.MeasureNow = xmlFile.TRIfMeasure == 1;
                            // The tip and root diameters are also copied into the gear's basic
                            // parameters, so the gear and the tip/root feature start with the same
                            // values.
                            this.cylinderGear.BasicParams.TipCircleDiam = xmlFile.TipCirDiam;
                            this.cylinderGear.BasicParams.RootCircleDiam = xmlFile.RootCirDiam;
                            // AlignFileName and AlignAlignFile are both set from the one legacy
                            // AlignFile field.
                            this.mesCylGear.measParams.AlignFileName = xmlFile.AlignFile;
                            this.mesCylGear.measParams.AlignAlignFile = xmlFile.AlignFile;
                            this.mesCylGear.measParams.AlignProbeFile = xmlFile.AlignProbeID;
                            this.mesCylGear.measParams.UserSingleOneTip = xmlFile.UseSingleAngle == 1;
                            this.mesCylGear.measParams.ProbeFile = xmlFile.ProbeID;
                            this.mesCylGear.measParams.AAngle = xmlFile.AAngle;
                            this.mesCylGear.measParams.UseDiffPrb4ProfNLead = xmlFile.DiffPrb4ProfNLead == 1;
                            this.mesCylGear.measParams.ProbeFile4ProfNLead = xmlFile.ProfNLeadPrbID;
                            this.mesCylGear.measParams.PartProgramFile = xmlFile.ProgramName;
                            this.mesCylGear.measParams.UseAnalogProbe = xmlFile.AnalogProbe == 1;
                            this.mesCylGear.measParams.MoveSpeed = xmlFile.MoveSpeed;
                            this.mesCylGear.measParams.TouchSpeed = xmlFile.TouchSpeed;
                            this.mesCylGear.measParams.PrehitDist = xmlFile.PrehitDist;
                            this.mesCylGear.measParams.RetractDist = xmlFile.RetractDist;
                            // A clearance of 0 in the legacy file counts as unset and is replaced
                            // by a default that depends on the unit. Millimetre gears get 10.0.
                            // Inch gears get 0.3937007874015748, which is 10 / 25.4, the same 10
                            // mm written in inches.
                            if (xmlFile.ClrCircle != 0.0)
                            {
                                this.mesCylGear.measParams.ClearanceDistance = xmlFile.ClrCircle;
                            }
                            else if (this.cylinderGear.BasicParams.Unit == CYGearUnit.MM)
                            {
                                this.mesCylGear.measParams.ClearanceDistance = 10.0;
                            }
                            else
                            {
                                this.mesCylGear.measParams.ClearanceDistance = 0.3937007874015748;
                            }
                            // The alignment clearance follows the same rule: zero is replaced by
                            // 10 mm or its inch equivalent.
                            if (xmlFile.AlignClr != 0.0)
                            {
                                this.mesCylGear.measParams.AlignClearanceDist = xmlFile.AlignClr;
                            }
                            else if (this.cylinderGear.BasicParams.Unit == CYGearUnit.MM)
                            {
                                this.mesCylGear.measParams.AlignClearanceDist = 10.0;
                            }
                            else
                            {
                                this.mesCylGear.measParams.AlignClearanceDist = 0.3937007874015748;
                            }
                            // The alignment speeds are cast to int to fit the measure parameter
                            // fields.
                            this.mesCylGear.measParams.AlignMoveSpeed = (int) xmlFile.AlignMoveSpeed;
                            this.mesCylGear.measParams.AlignTouchSpeed = (int) xmlFile.AlignTouchSpeed;
                            this.mesCylGear.measParams.AlignPrehitDist = xmlFile.AlignPrehitDist;
                            this.mesCylGear.measParams.AlignRetractDist = xmlFile.AlignRetractDist;
                            this.mesCylGear.measParams.alignPlnPointNum = xmlFile.PlnNumPts;
                            this.mesCylGear.measParams.alignPlnStartAng = xmlFile.PlnStrtAng;
                            this.mesCylGear.measParams.alignPlnEndAng = xmlFile.PlnEndAng;
                            this.mesCylGear.measParams.alignCirPointNum = xmlFile.CirNumPts;
                            this.mesCylGear.measParams.alignCirStartAng = xmlFile.CirStrtAng;
                            this.mesCylGear.measParams.alignCirEndAng = xmlFile.CirEndAng;
                            this.mesCylGear.measParams.alignCylPointNum = xmlFile.CylNumPts;
                            this.mesCylGear.measParams.alignCylStartAng = xmlFile.CylStrtAng;
                            this.mesCylGear.measParams.alignCylEndAng = xmlFile.CylEndAng;
                            this.mesCylGear.measParams.ProbeHasWrist = xmlFile.HasWrist == 1;
                            this.mesCylGear.measParams.AlignProbeHasWrist = xmlFile.AlnHasWrist == 1;
                            // BoundaryType is matched as an exact, case-sensitive string. For
                            // example, "plane" in lower case matches no case and leaves
                            // TypeOfBoundary unchanged.
                            switch (xmlFile.BoundaryType)
                            {
                                case "Plane":
                                    this.mesCylGear.measParams.TypeOfBoundary = BoundaryType.Plane;
                                    break;

                                case "Sphere":
                                    this.mesCylGear.measParams.TypeOfBoundary = BoundaryType.Sphere;
                                    break;

                                case "Cylinder":
                                    this.mesCylGear.measParams.TypeOfBoundary = BoundaryType.Cylinder;
                                    break;

                                case "Cone":
                                    this.mesCylGear.measParams.TypeOfBoundary = BoundaryType.Cone;
                                    break;
                            }
                            // The legacy radius-or-angle value goes into BoundaryRadius whichever
                            // boundary type was selected.
                            this.mesCylGear.measParams.BoundaryRadius = xmlFile.BoundaryRadiusAngle;
                            this.mesCylGear.measParams.CrossingNumber = xmlFile.BoundaryCrossingNum;
                            this.mesCylGear.measParams.MeasureNow = xmlFile.IfMeasure == 1;
                            this.mesCylGear.measParams.CreateNewPartProgram = xmlFile.NewPrg == 1;
                            this.mesCylGear.measParams.IsAnalogScan = xmlFile.ScanMode == 1;
                            this.mesCylGear.measParams.AutoEvaluate = xmlFile.IfEvalueAfterMeasure == 1;
                            this.mesCylGear.measParams.AlignType = xmlFile.AlignGearType;
                            this.mesCylGear.measParams.AlignPartProgramFile = xmlFile.AlignPrgFile;
                            this.mesCylGear.measParams.AlignCreateNewPP = xmlFile.newAlnPrg == 1;
                            this.mesCylGear.measParams.AlignFlyOn = xmlFile.AlignFlyOn == 1;
                            this.mesCylGear.measParams.FlyMode = xmlFile.MeasFlyOn == 1;
                            this.mesCylGear.measParams.alignIsCircleExt = xmlFile.AlignCircleType == 1;
                            this.mesCylGear.measParams.alignIsCylinderExt = xmlFile.AlignCylinderType == 1;
                            this.mesCylGear.measParams.AlignUseMultipleTipsDccCyl = xmlFile.AlignUseMultiTipsInCYL == 1;
                            this.mesCylGear.measParams.AlignUseMultipleTipsZPoint = xmlFile.AlignUseMultiTipsInZPoint == 1;
                            this.mesCylGear.measParams.AlignAAngleDccCyl = xmlFile.AlignAAngCyl;
                            this.mesCylGear.measParams.AlignAAngleZPoint = xmlFile.AlignAAngZPoint;
                            // Only the exact string "RELEARN" selects execute mode 1. Any other
                            // text, and also null, gives mode 0.
                            if (xmlFile.ExecMode == "RELEARN")
                            {
                                this.mesCylGear.measParams.ExecuteMode = 1;
                            }
                            else
                            {
                                this.mesCylGear.measParams.ExecuteMode = 0;
                            }
                            this.logWriter.WriteLine("Create evaCylGear object.");
                            // The analysis wraps the finished measure. The plot header fields are
                            // copied from the legacy file's report information.
                            this.evaCylGear = new CYGAnalysis(this.mesCylGear);
                            this.evaCylGear.plotInfo.PartNumber = xmlFile.PartName;
                            this.evaCylGear.plotInfo.SerialNumber = xmlFile.SerialNumber;
                            this.evaCylGear.plotInfo.Inspector = xmlFile.Inspector;
                            this.evaCylGear.plotInfo.MachineID = xmlFile.MachineID;
                            this.evaCylGear.plotInfo.Notation = xmlFile.Notation;
                            this.evaCylGear.plotInfo.DateTime = xmlFile.DateTime;
                            this.evaCylGear.plotInfo.ProgramNo = xmlFile.ProgNum;
                        }
                        else
                        {
                            MessageBox.Show("the specified file cannot be opened.");
                            return;
                        }
                    }
                    catch (Exception exception2)
                    {
                        this.logWriter.WriteLine("Error message : " + exception2.Message);
                        MessageBox.Show(exception2.Message);
                    }
                    this.isFileOpened = true;
                    this.isDirty = false;
                }
                // The shared tail runs after whichever loader ran, unless that loader returned
                // early.
                this.logWriter.WriteLine("Reading gear file is complete.");
                this.Product = "PC-DMIS GEAR";
                // The window title takes the form Product + " v" + Version + " - [" + full file
                // path + "]".
                this.Text = this.Product + " v" + this.Version + " - [" + this.ActiveFileName + "]";
                // The items tree is rebuilt from the newly loaded fields, so it must run after the
                // loader has set them.
                this.UpdateItemsTree();
                this.isDirty = false;
                this.closeToolStripMenuItem.Enabled = true;
            }
            // Clears the "open gear file" prompt set before the dialog. This happens whether the
            // dialog was cancelled or a file was loaded.
            this.lblMessage.Text = "";
        }
    }
}
