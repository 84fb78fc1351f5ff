// Stand-in for MODGEARHXFILELib, the COM reader of the older gear program's .gear files: a small
// working replacement. OpenReadFile reads a plain text file of `Name=Value` lines (one property a
// line, numbers with '.' as decimal separator, '#' starts a comment line) and returns 1 when the
// file was read, 0 when it could not be. Each property below returns the value of the line with
// its name; a name the file lacks gives 0 or "".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MODGEARHXFILELib
{
    /// <summary>The point list the reader returns for the pitch points of one flank.</summary>
    public class GearPoint
    {
    }

    public interface ModGearHXImp
    {
        int OpenReadFile(string fileName);
        int TeethNum { get; }
        int IfSegmentGear { get; }
        int Standard { get; }
        int QualityGrade { get; }
        int GearType { get; }
        int HelicalDirection { get; }
        int Unit { get; }
        int ProfileNumTeeth { get; }
        int ProfileEvalCrowning { get; }
        int ProfileIfMeasure { get; }
        int ProfileMeasNumTeeth { get; }
        int HelixNumTeeth { get; }
        int HelixEvalCrowning { get; }
        int HelixIfMeasure { get; }
        int HelixMeasNumTeeth { get; }
        int PRIfMeasure { get; }
        int PRMeasNumTeeth { get; }
        int TipCirNumTeeth { get; }
        int RootCirNumTeeth { get; }
        int TRIfMeasure { get; }
        int UseSingleAngle { get; }
        int DiffPrb4ProfNLead { get; }
        int AnalogProbe { get; }
        int PlnNumPts { get; }
        int CirNumPts { get; }
        int CylNumPts { get; }
        int HasWrist { get; }
        int AlnHasWrist { get; }
        int BoundaryCrossingNum { get; }
        int IfMeasure { get; }
        int NewPrg { get; }
        int ScanMode { get; }
        int IfEvalueAfterMeasure { get; }
        int AlignGearType { get; }
        int newAlnPrg { get; }
        int AlignFlyOn { get; }
        int MeasFlyOn { get; }
        int AlignCircleType { get; }
        int AlignCylinderType { get; }
        int AlignUseMultiTipsInCYL { get; }
        int AlignUseMultiTipsInZPoint { get; }
        double NormMod { get; }
        double FaceWidth { get; }
        double AddenModifier { get; }
        double PressAng { get; }
        double HelixAngle { get; }
        double ProfileStartDiam { get; }
        double ProfileEndDiam { get; }
        double ProfileMeasDepth { get; }
        double ProfileScanSpeed { get; }
        double ProfileScanDensity { get; }
        double ProfileStartEval { get; }
        double ProfileEndEval { get; }
        double ProfileMaxCrown { get; }
        double ProfileMinCrown { get; }
        double ProfileMagDev { get; }
        double ProfileMagRange { get; }
        double ProfileTolFA { get; }
        double ProfileTolAGMA { get; }
        double ProfileTolFFA { get; }
        double ProfileTolFHA { get; }
        double HelixStartZ { get; }
        double HelixEndZ { get; }
        double HelixMeasDiam { get; }
        double HelixScanSpeed { get; }
        double HelixScanDensity { get; }
        double HelixStartEval { get; }
        double HelixEndEval { get; }
        double HelixMaxCrown { get; }
        double HelixMinCrown { get; }
        double HelixMagDev { get; }
        double HelixMagRange { get; }
        double HelixTolFA { get; }
        double HelixTolAGMA { get; }
        double HelixTolFFA { get; }
        double HelixTolFHA { get; }
        double PRDiam { get; }
        double PRZ { get; }
        double PRBallSize { get; }
        double PRMaxOverBalls { get; }
        double PRMinOverBalls { get; }
        double PRMagPitchErr { get; }
        double PRMagRunout { get; }
        double PRTolAPE { get; }
        double PRTolCPE { get; }
        double PRTolIPE { get; }
        double PRTolRunout { get; }
        double PRThickness { get; }
        double PRThicknessUT { get; }
        double PRThicknessLT { get; }
        double TipCirDiam { get; }
        double TipCirZ { get; }
        double TipCirLowerTol { get; }
        double TipCirUpperTol { get; }
        double RootCirDiam { get; }
        double RootCirZ { get; }
        double RootCirLowerTol { get; }
        double RootCirUpperTol { get; }
        double AAngle { get; }
        double MoveSpeed { get; }
        double TouchSpeed { get; }
        double PrehitDist { get; }
        double RetractDist { get; }
        double ClrCircle { get; }
        double AlignClr { get; }
        double AlignMoveSpeed { get; }
        double AlignTouchSpeed { get; }
        double AlignPrehitDist { get; }
        double AlignRetractDist { get; }
        double PlnStrtAng { get; }
        double PlnEndAng { get; }
        double CirStrtAng { get; }
        double CirEndAng { get; }
        double CylStrtAng { get; }
        double CylEndAng { get; }
        double BoundaryRadiusAngle { get; }
        double AlignAAngCyl { get; }
        double AlignAAngZPoint { get; }
        string Interval { get; }
        string AlignFile { get; }
        string AlignProbeID { get; }
        string ProbeID { get; }
        string ProfNLeadPrbID { get; }
        string ProgramName { get; }
        string BoundaryType { get; }
        string AlignPrgFile { get; }
        string ExecMode { get; }
        string PartName { get; }
        string SerialNumber { get; }
        string Inspector { get; }
        string MachineID { get; }
        string Notation { get; }
        string DateTime { get; }
        string ProgNum { get; }
        object PitchPointsLeft { get; }
        object PitchPointsRight { get; }
    }

    public class ModGearHXImpClass : ModGearHXImp
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int OpenReadFile(string fileName)
        {
            values.Clear();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (Exception)
            {
                return 0;
            }
            foreach (string line in lines)
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                if (text.Length == 0 || text[0] == '#' || eq <= 0) continue;
                values[text.Substring(0, eq).Trim()] = text.Substring(eq + 1).Trim();
            }
            return 1;
        }

        private string Text(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "";
        }

        private int Int(string name)
        {
            string text = Text(name);
            return text.Length == 0 ? 0 : (int)Math.Round(double.Parse(text, CultureInfo.InvariantCulture));
        }

        private double Double(string name)
        {
            string text = Text(name);
            return text.Length == 0 ? 0.0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        public int TeethNum { get { return Int("TeethNum"); } }
        public int IfSegmentGear { get { return Int("IfSegmentGear"); } }
        public int Standard { get { return Int("Standard"); } }
        public int QualityGrade { get { return Int("QualityGrade"); } }
        public int GearType { get { return Int("GearType"); } }
        public int HelicalDirection { get { return Int("HelicalDirection"); } }
        public int Unit { get { return Int("Unit"); } }
        public int ProfileNumTeeth { get { return Int("ProfileNumTeeth"); } }
        public int ProfileEvalCrowning { get { return Int("ProfileEvalCrowning"); } }
        public int ProfileIfMeasure { get { return Int("ProfileIfMeasure"); } }
        public int ProfileMeasNumTeeth { get { return Int("ProfileMeasNumTeeth"); } }
        public int HelixNumTeeth { get { return Int("HelixNumTeeth"); } }
        public int HelixEvalCrowning { get { return Int("HelixEvalCrowning"); } }
        public int HelixIfMeasure { get { return Int("HelixIfMeasure"); } }
        public int HelixMeasNumTeeth { get { return Int("HelixMeasNumTeeth"); } }
        public int PRIfMeasure { get { return Int("PRIfMeasure"); } }
        public int PRMeasNumTeeth { get { return Int("PRMeasNumTeeth"); } }
        public int TipCirNumTeeth { get { return Int("TipCirNumTeeth"); } }
        public int RootCirNumTeeth { get { return Int("RootCirNumTeeth"); } }
        public int TRIfMeasure { get { return Int("TRIfMeasure"); } }
        public int UseSingleAngle { get { return Int("UseSingleAngle"); } }
        public int DiffPrb4ProfNLead { get { return Int("DiffPrb4ProfNLead"); } }
        public int AnalogProbe { get { return Int("AnalogProbe"); } }
        public int PlnNumPts { get { return Int("PlnNumPts"); } }
        public int CirNumPts { get { return Int("CirNumPts"); } }
        public int CylNumPts { get { return Int("CylNumPts"); } }
        public int HasWrist { get { return Int("HasWrist"); } }
        public int AlnHasWrist { get { return Int("AlnHasWrist"); } }
        public int BoundaryCrossingNum { get { return Int("BoundaryCrossingNum"); } }
        public int IfMeasure { get { return Int("IfMeasure"); } }
        public int NewPrg { get { return Int("NewPrg"); } }
        public int ScanMode { get { return Int("ScanMode"); } }
        public int IfEvalueAfterMeasure { get { return Int("IfEvalueAfterMeasure"); } }
        public int AlignGearType { get { return Int("AlignGearType"); } }
        public int newAlnPrg { get { return Int("newAlnPrg"); } }
        public int AlignFlyOn { get { return Int("AlignFlyOn"); } }
        public int MeasFlyOn { get { return Int("MeasFlyOn"); } }
        public int AlignCircleType { get { return Int("AlignCircleType"); } }
        public int AlignCylinderType { get { return Int("AlignCylinderType"); } }
        public int AlignUseMultiTipsInCYL { get { return Int("AlignUseMultiTipsInCYL"); } }
        public int AlignUseMultiTipsInZPoint { get { return Int("AlignUseMultiTipsInZPoint"); } }
        public double NormMod { get { return Double("NormMod"); } }
        public double FaceWidth { get { return Double("FaceWidth"); } }
        public double AddenModifier { get { return Double("AddenModifier"); } }
        public double PressAng { get { return Double("PressAng"); } }
        public double HelixAngle { get { return Double("HelixAngle"); } }
        public double ProfileStartDiam { get { return Double("ProfileStartDiam"); } }
        public double ProfileEndDiam { get { return Double("ProfileEndDiam"); } }
        public double ProfileMeasDepth { get { return Double("ProfileMeasDepth"); } }
        public double ProfileScanSpeed { get { return Double("ProfileScanSpeed"); } }
        public double ProfileScanDensity { get { return Double("ProfileScanDensity"); } }
        public double ProfileStartEval { get { return Double("ProfileStartEval"); } }
        public double ProfileEndEval { get { return Double("ProfileEndEval"); } }
        public double ProfileMaxCrown { get { return Double("ProfileMaxCrown"); } }
        public double ProfileMinCrown { get { return Double("ProfileMinCrown"); } }
        public double ProfileMagDev { get { return Double("ProfileMagDev"); } }
        public double ProfileMagRange { get { return Double("ProfileMagRange"); } }
        public double ProfileTolFA { get { return Double("ProfileTolFA"); } }
        public double ProfileTolAGMA { get { return Double("ProfileTolAGMA"); } }
        public double ProfileTolFFA { get { return Double("ProfileTolFFA"); } }
        public double ProfileTolFHA { get { return Double("ProfileTolFHA"); } }
        public double HelixStartZ { get { return Double("HelixStartZ"); } }
        public double HelixEndZ { get { return Double("HelixEndZ"); } }
        public double HelixMeasDiam { get { return Double("HelixMeasDiam"); } }
        public double HelixScanSpeed { get { return Double("HelixScanSpeed"); } }
        public double HelixScanDensity { get { return Double("HelixScanDensity"); } }
        public double HelixStartEval { get { return Double("HelixStartEval"); } }
        public double HelixEndEval { get { return Double("HelixEndEval"); } }
        public double HelixMaxCrown { get { return Double("HelixMaxCrown"); } }
        public double HelixMinCrown { get { return Double("HelixMinCrown"); } }
        public double HelixMagDev { get { return Double("HelixMagDev"); } }
        public double HelixMagRange { get { return Double("HelixMagRange"); } }
        public double HelixTolFA { get { return Double("HelixTolFA"); } }
        public double HelixTolAGMA { get { return Double("HelixTolAGMA"); } }
        public double HelixTolFFA { get { return Double("HelixTolFFA"); } }
        public double HelixTolFHA { get { return Double("HelixTolFHA"); } }
        public double PRDiam { get { return Double("PRDiam"); } }
        public double PRZ { get { return Double("PRZ"); } }
        public double PRBallSize { get { return Double("PRBallSize"); } }
        public double PRMaxOverBalls { get { return Double("PRMaxOverBalls"); } }
        public double PRMinOverBalls { get { return Double("PRMinOverBalls"); } }
        public double PRMagPitchErr { get { return Double("PRMagPitchErr"); } }
        public double PRMagRunout { get { return Double("PRMagRunout"); } }
        public double PRTolAPE { get { return Double("PRTolAPE"); } }
        public double PRTolCPE { get { return Double("PRTolCPE"); } }
        public double PRTolIPE { get { return Double("PRTolIPE"); } }
        public double PRTolRunout { get { return Double("PRTolRunout"); } }
        public double PRThickness { get { return Double("PRThickness"); } }
        public double PRThicknessUT { get { return Double("PRThicknessUT"); } }
        public double PRThicknessLT { get { return Double("PRThicknessLT"); } }
        public double TipCirDiam { get { return Double("TipCirDiam"); } }
        public double TipCirZ { get { return Double("TipCirZ"); } }
        public double TipCirLowerTol { get { return Double("TipCirLowerTol"); } }
        public double TipCirUpperTol { get { return Double("TipCirUpperTol"); } }
        public double RootCirDiam { get { return Double("RootCirDiam"); } }
        public double RootCirZ { get { return Double("RootCirZ"); } }
        public double RootCirLowerTol { get { return Double("RootCirLowerTol"); } }
        public double RootCirUpperTol { get { return Double("RootCirUpperTol"); } }
        public double AAngle { get { return Double("AAngle"); } }
        public double MoveSpeed { get { return Double("MoveSpeed"); } }
        public double TouchSpeed { get { return Double("TouchSpeed"); } }
        public double PrehitDist { get { return Double("PrehitDist"); } }
        public double RetractDist { get { return Double("RetractDist"); } }
        public double ClrCircle { get { return Double("ClrCircle"); } }
        public double AlignClr { get { return Double("AlignClr"); } }
        public double AlignMoveSpeed { get { return Double("AlignMoveSpeed"); } }
        public double AlignTouchSpeed { get { return Double("AlignTouchSpeed"); } }
        public double AlignPrehitDist { get { return Double("AlignPrehitDist"); } }
        public double AlignRetractDist { get { return Double("AlignRetractDist"); } }
        public double PlnStrtAng { get { return Double("PlnStrtAng"); } }
        public double PlnEndAng { get { return Double("PlnEndAng"); } }
        public double CirStrtAng { get { return Double("CirStrtAng"); } }
        public double CirEndAng { get { return Double("CirEndAng"); } }
        public double CylStrtAng { get { return Double("CylStrtAng"); } }
        public double CylEndAng { get { return Double("CylEndAng"); } }
        public double BoundaryRadiusAngle { get { return Double("BoundaryRadiusAngle"); } }
        public double AlignAAngCyl { get { return Double("AlignAAngCyl"); } }
        public double AlignAAngZPoint { get { return Double("AlignAAngZPoint"); } }
        public string Interval { get { return Text("Interval"); } }
        public string AlignFile { get { return Text("AlignFile"); } }
        public string AlignProbeID { get { return Text("AlignProbeID"); } }
        public string ProbeID { get { return Text("ProbeID"); } }
        public string ProfNLeadPrbID { get { return Text("ProfNLeadPrbID"); } }
        public string ProgramName { get { return Text("ProgramName"); } }
        public string BoundaryType { get { return Text("BoundaryType"); } }
        public string AlignPrgFile { get { return Text("AlignPrgFile"); } }
        public string ExecMode { get { return Text("ExecMode"); } }
        public string PartName { get { return Text("PartName"); } }
        public string SerialNumber { get { return Text("SerialNumber"); } }
        public string Inspector { get { return Text("Inspector"); } }
        public string MachineID { get { return Text("MachineID"); } }
        public string Notation { get { return Text("Notation"); } }
        public string DateTime { get { return Text("DateTime"); } }
        public string ProgNum { get { return Text("ProgNum"); } }
        public object PitchPointsLeft { get { return new GearPoint(); } }
        public object PitchPointsRight { get { return new GearPoint(); } }
    }
}
