using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;


using System.Resources;

using RalraNor.Gear.SpiralBevelGear.Lib;





namespace RalraNor.Gear {
	/// <summary>
	/// Settings dialog for one spiral bevel gear. It covers basic geometry, quality standard and
	/// grade, pitch and topography settings, master flank grid, and report details. OnApply writes
	/// them into basicParams, measFeatures and plotInfo.
	/// </summary>
	public class FormGearParams: Form {
		public BasicParam basicParams = new BasicParam();
		public MasterFlank masterFlank;
		public MeasFeature measFeatures = new MeasFeature();
		public FormNew parent;
		public bool isMasterGridCreated;
		public PlotInformation plotInfo = new PlotInformation();
		private EvaluationStandards evaStandards;

		public bool nonNumberEntered;
		/// <summary>
		/// Set by the caller after construction. None of the constructors assigns it, and
		/// btnOK_Click and btnCancel_Click branch on 1 and 0.
		/// </summary>
		public int nCallingDlg = -1;
		private int qualityNumberCV = 6;
		private int qualityNumberCC = 6;

		public EvaluationStandards EvalStandard
		{
			get{
				return evaStandards;
			}	
			set{
				evaStandards = value;
			}
		}

		public int QualityNumberCV
		{
			get
			{
				return qualityNumberCV;
			}
			set
			{
				qualityNumberCV = value;
			}
		}

		public int QualityNumberCC
		{
			get
			{
				return qualityNumberCC;
			}
			set
			{
				qualityNumberCC = value;
			}
		}

		private System.Windows.Forms.Label lblProbeFile;
		
		
		private System.Windows.Forms.ListView lstVwMasterFlank;
		private System.Windows.Forms.ColumnHeader colFlank;
		private System.Windows.Forms.ColumnHeader colX;
		private System.Windows.Forms.ColumnHeader colY;
		private System.Windows.Forms.ColumnHeader colZ;
		private System.Windows.Forms.ColumnHeader colI;
		private System.Windows.Forms.ColumnHeader colJ;
		private System.Windows.Forms.ColumnHeader colK;
		private System.Windows.Forms.Button btnBrowseMasterFlank;
		public System.Windows.Forms.TextBox txtMasterFlankFile;
		private System.Windows.Forms.ColumnHeader colLine;
		private System.Windows.Forms.ColumnHeader colColumn;
		public System.Windows.Forms.TextBox txtNumberOfTeeth;
		public System.Windows.Forms.Label lblNumberOfTeeth;
		public System.Windows.Forms.GroupBox grpPitchCone;
		public System.Windows.Forms.TextBox txtZCoordOfPitchCome;
		public System.Windows.Forms.Label lblZCoordOfPitchCome;
		public System.Windows.Forms.TextBox txtHalfPitchConeAng;
		public System.Windows.Forms.Label lblHalfPitchConeAng;
		public System.Windows.Forms.GroupBox grpFaceCone;		
		public System.Windows.Forms.Label lblZCoordOfFaceCone;
		public System.Windows.Forms.TextBox txtHalfFaceConeAng;
		public System.Windows.Forms.Label lblHalfFaceConeAng;
		public System.Windows.Forms.GroupBox grpRootCone;
		public System.Windows.Forms.TextBox txtZCoordOfRootCone;
		public System.Windows.Forms.Label lblZCoordOfRootCone;
		public System.Windows.Forms.TextBox txtHalfRootConeAng;
		public System.Windows.Forms.Label lblHalfRootConeAng;

		public System.Windows.Forms.TabPage tabPageBasicParameters;
		public System.Windows.Forms.TabControl tabCtrlParams;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;


		public System.Windows.Forms.TextBox txtPitchConeDist;
		public System.Windows.Forms.Label lblOuterPitchConeDist;
		public System.Windows.Forms.TextBox txtZCoordOfFaceCone;
		public System.Windows.Forms.TextBox txtNormModule;
		public System.Windows.Forms.TextBox txtToothWidth;
		public System.Windows.Forms.Label lblToothWidth;
		public System.Windows.Forms.Label lblNormModule;
		public System.Windows.Forms.Label lblMountingDist;
		public System.Windows.Forms.Label lblDiffAngle;
		public System.Windows.Forms.TextBox txtMeanSpiralAngle;
		public System.Windows.Forms.TextBox txtMountingDist;
		public System.Windows.Forms.TextBox txtDiffAngle;
		public System.Windows.Forms.ComboBox cboGearOrientation;
		public System.Windows.Forms.ComboBox cboGearType;
		public System.Windows.Forms.ComboBox cboUnits;
		public System.Windows.Forms.CheckBox chkConvexOnRightSide;
		public System.Windows.Forms.Label lblSpiralAngle;
		public System.Windows.Forms.Label lblUnits;
		public System.Windows.Forms.Label lblGearType;
		public System.Windows.Forms.Label lblOrientation;
        public System.Windows.Forms.TextBox txtPressAngle;
        public System.Windows.Forms.ComboBox cboEvalStandard;
		public System.Windows.Forms.TextBox txtQualityClass;
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.TabPage tabPageTopography;
		public System.Windows.Forms.TabPage tabPagePitch;
		public System.Windows.Forms.GroupBox grpDelLineMasterFlank;
		public System.Windows.Forms.Label lblTopoDelOnFace;
		public System.Windows.Forms.TextBox txtTopoDelOnFace;
		public System.Windows.Forms.Label lblTopoDelOnRoot;
		public System.Windows.Forms.TextBox txtTopoDelOnRoot;
		public System.Windows.Forms.Label lblTopoDelInside;
		public System.Windows.Forms.Label lblTopoDelOutside;
		public System.Windows.Forms.TextBox txtTopoDelOnToe;
		public System.Windows.Forms.TextBox txtTopoDelOnHeel;
		
		public System.Windows.Forms.CheckBox chkTopoDelLine;
		public System.Windows.Forms.TextBox txtTopoTeethNumber;
		public System.Windows.Forms.Label lblTopoTeethNumber;
		public System.Windows.Forms.ComboBox cboTopoFlankSelection;
		public System.Windows.Forms.Label lblTopoFlankSelection;
		public System.Windows.Forms.TextBox txtTopoEvalPlotMagn;
		private System.Windows.Forms.Label lblTopoEvalPlotMagn;
		public System.Windows.Forms.GroupBox grpTopoTol;
		public System.Windows.Forms.TextBox txtTopoTolProfileAtHeelCC;
		public System.Windows.Forms.TextBox txtTopoTolProfileAtHeelCV;
		public System.Windows.Forms.TextBox txtTopoTolProfileAtToeCC;
		public System.Windows.Forms.TextBox txtTopoTolProfileAtToeCV;
		public System.Windows.Forms.TextBox txtTopoTolLineAtRootCC;
		public System.Windows.Forms.TextBox txtTopoTolLineAtRootCV;
		public System.Windows.Forms.TextBox txtTopoTolLineAtFaceCC;
		public System.Windows.Forms.TextBox txtTopoTolLineAtFaceCV;
		public System.Windows.Forms.TextBox txtTopoTolTotalDevCC;
		public System.Windows.Forms.Label lblTopoTolProfileAtHeel;
		public System.Windows.Forms.Label lblTopoTolProfileAtToe;
		public System.Windows.Forms.Label lblTopoTolLineAtRoot;
		public System.Windows.Forms.Label lblTopoTolLineAtFace;
		public System.Windows.Forms.Label lblTopoTolTotalDev;
		public System.Windows.Forms.TextBox txtTopoTolTotalDevCV;
		public System.Windows.Forms.Label lblTopoTolCV;
		public System.Windows.Forms.Label lblTopoTolCC;
		public System.Windows.Forms.GroupBox grpTopographMeas;
		public System.Windows.Forms.Label lblTopoMeasTeethNum;
		public System.Windows.Forms.Label lblTopoMeasFlankSel;
		public System.Windows.Forms.GroupBox grpTopographEval;
		public System.Windows.Forms.TextBox txtTopoPlotMagn;
		private System.Windows.Forms.Label lblTopoEvalPlotMag;
		public System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.Label lblTopoProfileAtHeel;
		public System.Windows.Forms.Label lblProfileAtToe;
		public System.Windows.Forms.Label lblTopoLineAtRoot;
		public System.Windows.Forms.Label lblTopoLineAtFace;
		public System.Windows.Forms.Label lblTopoTotalDev;
		public System.Windows.Forms.Label label13;
		public System.Windows.Forms.Label label14;
		public System.Windows.Forms.GroupBox grpPitchMeas;
		public System.Windows.Forms.TextBox txtPitchMeasConvexRow;
		public System.Windows.Forms.Label lblCCCol;

		public System.Windows.Forms.TextBox txtPitchMeasConcaveCol;
		public System.Windows.Forms.Label lblCVRow;
		public System.Windows.Forms.TextBox txtPitchMeasConvexCol;
		public System.Windows.Forms.TextBox txtPitchMeasConcaveRow;
		public System.Windows.Forms.Label lblPitchMeasColumnNo;
		public System.Windows.Forms.Label lblPitchMeasLineNo;
		public System.Windows.Forms.Label lblCCRow;
		public System.Windows.Forms.Label lblCVCol;
		public System.Windows.Forms.Button btnPitchCalcTols;
		public System.Windows.Forms.GroupBox grpPitchEval;
		public System.Windows.Forms.TextBox txtPitchEvalPlotMagn;
		private System.Windows.Forms.Label lblPitchEvalPlotMagn;
		public System.Windows.Forms.GroupBox grpPitchEvalTol;
		public System.Windows.Forms.TextBox txtPitchEvalTolTotalIndexVariationCV;
		public System.Windows.Forms.TextBox txtPitchEvalTolRunout;
		public System.Windows.Forms.Label label15;
		public System.Windows.Forms.TextBox txtPitchEvalTolSpacingVariationCC;
		public System.Windows.Forms.TextBox txtPitchEvalTolSpacingVariationCV;
		public System.Windows.Forms.TextBox txtPitchEvalTolAdjacentPitchVariationCC;
		public System.Windows.Forms.TextBox txtPitchEvalTolAdjacentPitchVariationCV;
		public System.Windows.Forms.TextBox txtPitchEvalTolPitchVariationCC;
		public System.Windows.Forms.TextBox txtPitchEvalTolPitchVariationCV;
		public System.Windows.Forms.TextBox txtPitchEvalTolTotalIndexVariationCC;
		public System.Windows.Forms.Label lblPitchEvalTolFluctuation;
		public System.Windows.Forms.Label lblPitchEvalTolAdjacentErr;
		public System.Windows.Forms.Label lblPitchEvalTolIndividualErr;
		public System.Windows.Forms.Label lblPitchEvalTolTotalErr;
		public System.Windows.Forms.Label lblPitchTolCC;
		public System.Windows.Forms.Label lblPitchTolCV;
		public System.Windows.Forms.CheckBox chkCYGPitchMeasureNow;
		public System.Windows.Forms.CheckBox chkTopoMeasureNow;
		public System.Windows.Forms.TextBox txtTopoMeasTeethNum;
		public System.Windows.Forms.ComboBox cboTopoMeasFlankSel;
		public System.Windows.Forms.TextBox txtTopoProfileAtHeelCC;
		public System.Windows.Forms.TextBox txtTopoProfileAtHeelCV;
		public System.Windows.Forms.TextBox txtTopoProfileAtToeCC;
		public System.Windows.Forms.TextBox txtTopoProfileAtToeCV;
		public System.Windows.Forms.TextBox txtTopoLineAtRootCC;
		public System.Windows.Forms.TextBox txtTopoLineAtRootCV;
		public System.Windows.Forms.TextBox txtTopoLineAtFaceCC;
		public System.Windows.Forms.TextBox txtTopoLineAtFaceCV;
		public System.Windows.Forms.TextBox txtTopoTotalDevCC;
		public System.Windows.Forms.TextBox txtTopoTotalDevCV;
		public System.Windows.Forms.TabPage tabPageMasterFlank;
		public System.Windows.Forms.TextBox txtMasterLineRefPointConvex;
		public System.Windows.Forms.Label lblLineRefPointConvex;
		public System.Windows.Forms.TextBox txtMasterColumnRefPointConvex;
		public System.Windows.Forms.Label lblColumnRefPointConvex;
		public System.Windows.Forms.TextBox txtMasterLinesNumConvex;
		public System.Windows.Forms.Label lblMasterLinesNumConvex;
		public System.Windows.Forms.TextBox txtMasterColumnsNumConvex;
		public System.Windows.Forms.Label lblMasterColumnsNumConvex;
		public System.Windows.Forms.TextBox txtMasterLineRefPointConcave;
		public System.Windows.Forms.Label lblLineRefPointConcave;
		public System.Windows.Forms.TextBox txtMasterColumnRefPointConcave;
		public System.Windows.Forms.Label lblColumnRefPointConcave;
		public System.Windows.Forms.TextBox txtMasterLinesNumConcave;
		public System.Windows.Forms.Label lblMasterLinesNumConcave;
		public System.Windows.Forms.TextBox txtMasterColumnsNumConcave;
		public System.Windows.Forms.Label lblMasterColumnsNumConcave;
		public System.Windows.Forms.Label lblTeethNumbers;
		public System.Windows.Forms.ComboBox cboMasterFlankSelection;
		public System.Windows.Forms.Label lblFlankSelection;
		public System.Windows.Forms.TextBox txtMasterFlankTeethNumbers;
		public System.Windows.Forms.GroupBox grpFlankConvex;
		public System.Windows.Forms.TextBox txtMasterFlankCVLineIndex;
		public System.Windows.Forms.Label lblMasterFlankCVLineIndex;
		public System.Windows.Forms.TextBox txtMasterFlankCVColIndex;
		public System.Windows.Forms.Label lblMasterFlankCVColIndex;
		public System.Windows.Forms.TextBox txtMasterFlankCVLineNum;
		public System.Windows.Forms.Label lblMasterFlankCVLineNum;
		public System.Windows.Forms.TextBox txtMasterFlankCVColNum;
		public System.Windows.Forms.Label lblMasterFlankCVColNum;
		public System.Windows.Forms.GroupBox grpFlankConcave;
		public System.Windows.Forms.TextBox txtlMasterFlankCCLineIndex;
		public System.Windows.Forms.Label lblMasterFlankCCLineIndex;
		public System.Windows.Forms.TextBox txtlMasterFlankCCColIndex;
		public System.Windows.Forms.Label lbllMasterFlankCCColIndex;
		public System.Windows.Forms.TextBox txtMasterFlankCCLineNum;
		public System.Windows.Forms.Label lblMasterFlankCCLineNum;
		public System.Windows.Forms.TextBox txtMasterFlankCCColNum;
		public System.Windows.Forms.Label lblMasterFlankCCColNum;
		private System.Windows.Forms.Button btnMasterFlankGleasonFileSave;
		public System.Windows.Forms.TextBox txtMasterFlankGleasonFileName;
		private System.Windows.Forms.Label lblSaveGleasonFile;
		public System.Windows.Forms.Button btnApply;
		public System.Windows.Forms.TabPage tabPageAnalysis;
		private System.Windows.Forms.GroupBox grpPlotInformation;
		public System.Windows.Forms.TextBox txtDateTime;
		private System.Windows.Forms.Label lblDateTime;
		public System.Windows.Forms.TextBox txtMachineID;
		private System.Windows.Forms.Label lblMachineID;
		public System.Windows.Forms.TextBox txtInspector;
		private System.Windows.Forms.Label lblInspector;
		public System.Windows.Forms.TextBox txtSerialNumber;
		public System.Windows.Forms.TextBox txtNotation;
		private System.Windows.Forms.Label lblNotation;
		public System.Windows.Forms.TextBox txtPartNumber;
		private System.Windows.Forms.Label lblPartNumber;
		private System.Windows.Forms.Label lblSerialNumber;
		public System.Windows.Forms.GroupBox grpQualStandard;

		public System.Windows.Forms.RadioButton rdoDIN3965;
		public System.Windows.Forms.RadioButton rdoAGMA290;
		public System.Windows.Forms.RadioButton rdoAGMA2009;
		public System.Windows.Forms.Label lblGrade;
		public System.Windows.Forms.TextBox txtGrade;
		public System.Windows.Forms.NumericUpDown numTopoTeethNum;
		public System.Windows.Forms.Label lblTopoMeasTeethNumber;
	

		/// <summary>
		/// MdiParent is not set here. Handlers that cast MdiParent to FormMain need it assigned
		/// before they run.
		/// </summary>
		public FormGearParams(BasicParam basicParam, MasterFlank masterFlank) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			basicParams = basicParam;
			this.masterFlank = masterFlank;
		}

		/// <summary>
		/// Starts from empty parameters and a new MasterFlank for a gear being created from
		/// FormNew. parent.MdiParent must be a FormMain.
		/// </summary>
		public FormGearParams(FormNew parent) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.parent = parent;
			this.MdiParent = (FormMain)parent.MdiParent;
			basicParams = new BasicParam();
			masterFlank = new MasterFlank();
			
		}

		/// <summary>
		/// Edits the first gear of FormMain and its measure features. MdiParent is set here, which
		/// btnOK_Click and btnPitchCalcTols_Click need.
		/// </summary>
		public FormGearParams(FormMain main) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MdiParent = main;
			BevelGear bevelGear = (BevelGear) main.bevelGears[0];
			Measure measure = main.mesBevel;
			basicParams = bevelGear.BasicParams;
			masterFlank = bevelGear.MasterFlk;
			measFeatures = measure.measFeatures;
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// GleasonFile and isMasterGridCreated change only after ImportGleasonData returns. A
		/// failed import leaves them as they were.
		/// </summary>
		public void ReadMasterFlank(string FileName) {
			masterFlank.ImportGleasonData(FileName);
			masterFlank.GleasonFile = FileName;
	
			isMasterGridCreated = true;
			UpdateListView(masterFlank);
		}

		
		/// <summary>
		/// Lists convex points first, then concave, with 1-based line and column numbers. The
		/// sub-item order must follow the columns: flank, line, column, X, Y, Z, I, J, K. A null
		/// flank or matrix leaves the list empty.
		/// </summary>
		public void UpdateListView(MasterFlank masterFlk) {
			lstVwMasterFlank.Items.Clear();

			if (masterFlk==null 
				|| masterFlk.NominalPointsMatrix==null) return;

			for (int i=0; i<masterFlk.NominalPointsMatrix.CV_Rows; i++){
				for (int j=0; j<masterFlk.NominalPointsMatrix.CV_Columns; j++){
					DrarenoBevelPoint pt = masterFlk.NominalPointsMatrix.ConvexPoints[i, j];
					ListViewItem item = new ListViewItem("CV");
					item.SubItems.Add((i+1).ToString());
					item.SubItems.Add((j+1).ToString());
					item.SubItems.Add(pt.X.ToString());
					item.SubItems.Add(pt.Y.ToString());
					item.SubItems.Add(pt.Z.ToString());
					item.SubItems.Add(pt.I.ToString());
					item.SubItems.Add(pt.J.ToString());
					item.SubItems.Add(pt.K.ToString());
					lstVwMasterFlank.Items.Add(item);
				}
			}
			for (int i=0; i<masterFlk.NominalPointsMatrix.CC_Rows; i++){
				for (int j=0; j<masterFlk.NominalPointsMatrix.CC_Columns; j++){
					DrarenoBevelPoint pt = masterFlk.NominalPointsMatrix.ConcavePoints[i, j];
					ListViewItem item = new ListViewItem("CC");
					item.SubItems.Add((i+1).ToString());
					item.SubItems.Add((j+1).ToString());
					item.SubItems.Add(pt.X.ToString());
					item.SubItems.Add(pt.Y.ToString());
					item.SubItems.Add(pt.Z.ToString());
					item.SubItems.Add(pt.I.ToString());
					item.SubItems.Add(pt.J.ToString());
					item.SubItems.Add(pt.K.ToString());
					lstVwMasterFlank.Items.Add(item);
				}
			}
		}

		private void btnBrowseMasterFlank_Click(object sender, System.EventArgs e) {
			FormMain main=(FormMain)MdiParent;
			OpenFileDialog fileDlg = new OpenFileDialog();
			fileDlg.Filter = "Gleason file(*.dat)|*.dat";

			if (fileDlg.ShowDialog() == DialogResult.OK){
				txtMasterFlankFile.Text = fileDlg.FileName;
				ReadMasterFlank(txtMasterFlankFile.Text);
									
			}

		}

		private void btnApply_Click(object sender, System.EventArgs e) {
			if (Modal) return;
			OnApply();
		}

		/// <summary>
		/// Copies every field into the bound objects in order. Convert throws FormatException on
		/// empty or non-numeric text, and assignments made before the failing field remain in
		/// place. Parsing follows the current culture's decimal separator.
		/// </summary>
		private void OnApply() {
			basicParams.ToothNum =  Convert.ToInt32(txtNumberOfTeeth.Text);
			basicParams.NormModule =  Convert.ToDouble(txtNormModule.Text);
			basicParams.MeanSpiralAngle =  Convert.ToDouble(txtMeanSpiralAngle.Text);
			basicParams.ToothWidth =  Convert.ToDouble(txtToothWidth.Text);
			basicParams.OuterPitchConeDist =  Convert.ToDouble(txtPitchConeDist.Text);
			basicParams.ConePitch.halfAngle =  Convert.ToDouble(txtHalfPitchConeAng.Text);
			basicParams.ConePitch.zCoordOfApex = Convert.ToDouble(txtZCoordOfPitchCome.Text);
			basicParams.ConeRoot.halfAngle = Convert.ToDouble(txtHalfRootConeAng.Text);
			basicParams.ConeRoot.zCoordOfApex = Convert.ToDouble(txtZCoordOfRootCone.Text);
			basicParams.ConeFace.halfAngle = Convert.ToDouble(txtHalfFaceConeAng.Text);
			basicParams.ConeFace.zCoordOfApex = Convert.ToDouble(txtZCoordOfFaceCone.Text);
			basicParams.MountingDist = Convert.ToDouble(txtMountingDist.Text);
			basicParams.DifferenceAngle = Convert.ToDouble(txtDiffAngle.Text);
			basicParams.IsConvexOnRightSide = chkConvexOnRightSide.Checked;
			// The radio buttons share one group, so at most one is checked. If none is checked,
			// EvalStandard keeps its previous value.
			if(rdoAGMA2009.Checked){
				basicParams.EvalStandard = EvaluationStandards.AGMA2009;
			}
			if (rdoAGMA290.Checked){
				basicParams.EvalStandard = EvaluationStandards.AGMA290;
			}
			if(rdoDIN3965.Checked){
				basicParams.EvalStandard = EvaluationStandards.DIN3965;
			}
			basicParams.QualityNumber = Convert.ToInt32(txtGrade.Text);

			// A SelectedIndex of -1 (nothing chosen) matches no case and leaves the stored value
			// unchanged. The same holds for the orientation, unit and flank combos.
			switch(cboGearType.SelectedIndex ) {
				case 0:
					basicParams.GearType = SpiralBevelType.Spiral;
					break;
				case 1:
					basicParams.GearType = SpiralBevelType.Hypoid;
					break;
			}

			switch(cboGearOrientation.SelectedIndex ) {
				case 0:
					basicParams.Orientation = GearOrientation.Right;
					break;
				case 1:
					basicParams.Orientation = GearOrientation.Left;
					break;
			}

			switch(cboUnits.SelectedIndex ) {
				case 0:
					basicParams.Unit  = BevelUnit.Metric;
					break;
				case 1:
					basicParams.Unit = BevelUnit.English;
					break;
			}

			//Pitch measure features
			measFeatures.featPitch.MeasureNow = chkCYGPitchMeasureNow.Checked;
			measFeatures.featPitch.RowInMasterGridConvex = Convert.ToInt32(txtPitchMeasConvexRow.Text);
			measFeatures.featPitch.ColInMasterGridConvex = Convert.ToInt32(txtPitchMeasConvexCol.Text);
			measFeatures.featPitch.RowInMasterGridConcave = Convert.ToInt32(txtPitchMeasConcaveRow.Text);
			measFeatures.featPitch.ColInMasterGridConcave = Convert.ToInt32(txtPitchMeasConcaveCol.Text);

			// Pitch evaluation parameters
			measFeatures.featPitch.EvaParams.PlotMagnication = Convert.ToInt32(txtPitchEvalPlotMagn.Text);

			//Pitch evaluation tolerances
			measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCV = Convert.ToDouble(txtPitchEvalTolTotalIndexVariationCV.Text);
			measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCC = Convert.ToDouble(txtPitchEvalTolTotalIndexVariationCC.Text);
			measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCV = Convert.ToDouble(txtPitchEvalTolPitchVariationCV.Text);
			measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCC = Convert.ToDouble(txtPitchEvalTolPitchVariationCC.Text);
			measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCV = Convert.ToDouble(txtPitchEvalTolAdjacentPitchVariationCV.Text);
			measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCC = Convert.ToDouble(txtPitchEvalTolAdjacentPitchVariationCC.Text);
			measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCV = Convert.ToDouble(txtPitchEvalTolSpacingVariationCV.Text);
			measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCC = Convert.ToDouble(txtPitchEvalTolSpacingVariationCC.Text);
			measFeatures.featPitch.EvaParams.tolRunout.totalRunoutErr = Convert.ToDouble(txtPitchEvalTolRunout.Text);

			switch(cboTopoMeasFlankSel.SelectedIndex) {
				case 0:
					measFeatures.featTopograph.Flank = FlankMode.Convex;
					break;
				case 1:
					measFeatures.featTopograph.Flank = FlankMode.Concave;
					break;
				case 2:
					measFeatures.featTopograph.Flank = FlankMode.Convex_Concave;
					break;
			}

			char[] delimiters = new char[]{'/', ','};
			txtTopoMeasTeethNum.Text.Trim();
			// "*" selects every tooth from 1 to ToothNum. An empty text selects none.
			if (txtTopoMeasTeethNum.Text == "*") {
				measFeatures.featTopograph.TeethNumbers = new int[basicParams.ToothNum];
				for (int i=0; i<basicParams.ToothNum; i++)	{
					measFeatures.featTopograph.TeethNumbers[i] = i+1;
				}
				measFeatures.featTopograph.NumOfTeeth = basicParams.ToothNum;
			}
			else if (txtTopoMeasTeethNum.Text == "") {
				measFeatures.featTopograph.NumOfTeeth = 0;
			}
			else {
				// At most ToothNum pieces are produced, so any teeth beyond that count stay in the
				// last piece. A ToothNum of 0 yields an empty array. "1,5/9" gives [1, 5, 9].
				string[] splitNT = txtTopoMeasTeethNum.Text.Split(delimiters, basicParams.ToothNum);
				measFeatures.featTopograph.TeethNumbers = new int[splitNT.Length];
				for (int i=0; i<splitNT.Length; i++) {
					measFeatures.featTopograph.TeethNumbers[i] = Convert.ToInt32(splitNT[i]);
				}
				measFeatures.featTopograph.NumOfTeeth = splitNT.Length;
			}

			// Whatever the text produced, NumOfTeeth ends up as the spinner value, and the
			// MeasureNow check below tests that value.
			measFeatures.featTopograph.NumOfTeeth = (int)numTopoTeethNum.Value;

			// Topography evaluation parameters
			measFeatures.featTopograph.EvalParams.PlotMagnication = Convert.ToInt32(txtTopoPlotMagn.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCV = Convert.ToDouble(txtTopoTotalDevCV.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCC = Convert.ToDouble(txtTopoTotalDevCC.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCV = Convert.ToDouble(txtTopoLineAtFaceCV.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCC = Convert.ToDouble(txtTopoLineAtFaceCC.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCV = Convert.ToDouble(txtTopoLineAtRootCV.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCC = Convert.ToDouble(txtTopoLineAtRootCC.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCV = Convert.ToDouble(txtTopoProfileAtToeCV.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCC = Convert.ToDouble(txtTopoProfileAtToeCC.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCV = Convert.ToDouble(txtTopoProfileAtHeelCV.Text);
			measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCC = Convert.ToDouble(txtTopoProfileAtHeelCC.Text);

			measFeatures.featTopograph.MeasureNow = chkTopoMeasureNow.Checked;
			// Topography is never marked for measurement with zero teeth, even if its box is
			// ticked.
			if (measFeatures.featTopograph.NumOfTeeth == 0) measFeatures.featTopograph.MeasureNow = false;

			// Plot information
			plotInfo.SerialNumber = txtSerialNumber.Text;
			plotInfo.PartNumber = txtPartNumber.Text;
			plotInfo.Inspector = txtInspector.Text;
			plotInfo.MachineID = txtMachineID.Text;
			plotInfo.DateTime = txtDateTime.Text;
			plotInfo.Notation = txtNotation.Text;
		}

		private void numTopoTeethNum_ValueChanged(object sender, System.EventArgs e) {
			int numberOfTeeth = 0;
			int numberOfTeethInMeasurement = 0;
            
			NumericUpDown nudTemp = (NumericUpDown)sender;
			numberOfTeethInMeasurement = (int)nudTemp.Value;

			if(this.txtNumberOfTeeth.Text.Trim()!=""){
				numberOfTeeth = Convert.ToInt32(this.txtNumberOfTeeth.Text);
			}
			else {numberOfTeeth = 0;}
			
			if((numberOfTeethInMeasurement == 0) || (numberOfTeeth == 0) ){
				this.txtTopoMeasTeethNum.Text = "0";

			}
			else{
				// step spreads the measured teeth evenly over the gear, starting at tooth 1.
				// Convert.ToInt32 rounds halves to the even integer: 20 teeth, 4 measured gives
				// step 5 and "1,6,11,16"; 10 teeth, 4 measured gives step 2.5, so 3.5→4, 6→6,
				// 8.5→8 and "1,4,6,8".
				double step = numberOfTeeth/(double)numberOfTeethInMeasurement;
				string txtTemp;
				string txtBuf;
				
				if(numberOfTeethInMeasurement>1){
					txtBuf = "1,";
				}
				else if(numberOfTeethInMeasurement == 1){
					txtBuf = "1";
				}
				else //(numberOfTeethInMeasurement == 0)
				{
					txtBuf = "";
				}

				for(int index =1 ; index < numberOfTeethInMeasurement; index++){
					if(index != numberOfTeethInMeasurement-1){
						txtTemp = String.Format("{0},", Convert.ToInt32(index*step+1));
					}
					else{
						txtTemp = String.Format("{0}", Convert.ToInt32(index*step+1));
					
					}
					txtBuf = txtBuf+ txtTemp;
				}
				this.txtTopoMeasTeethNum.Text = txtBuf;
			}
			
			
		}

		private void txtNumberOfTeeth_TextChanged(object sender, System.EventArgs e) {
			TextBox textBox = (TextBox) sender;
			// Writing Text inside its own TextChanged raises the event again when trimming changed
			// it. The second pass finds nothing to trim and stops.
			textBox.Text = textBox.Text.Trim();

			if (textBox.Text.Length != 0 && textBox.Text != "") {
				textBox.BackColor = Color.White;
				textBox.Tag = true;
				ValidateAll();
				// Lowering Maximum below the spinner's current Value pulls Value down to it, which
				// raises ValueChanged and rebuilds the teeth list. Convert.ToInt32 throws here if
				// the text is not an integer, for example pasted text.
				numTopoTeethNum.Maximum = Convert.ToInt32(textBox.Text);
			}
			else {
				textBox.BackColor = Color.Orange;
				textBox.Tag = false;
				ValidateAll();
			}
		}

		/// <summary>
		/// Only enables or disables the groups. OnApply still reads the disabled boxes.
		/// </summary>
		private void chkTopoMeasureNow_CheckedChanged(object sender, System.EventArgs e) {
            CheckBox chk = (CheckBox)sender;
			grpTopographMeas.Enabled = chk.Checked;
			grpTopographEval.Enabled = chk.Checked;
			
		}

		/// <summary>
		/// Only enables or disables the groups. OnApply still parses the pitch boxes when they are
		/// disabled.
		/// </summary>
		private void chkCYGPitchMeasureNow_CheckedChanged(object sender, System.EventArgs e) {
            CheckBox chk = (CheckBox)sender;
			grpPitchMeas.Enabled = chk.Checked;
			grpPitchEval.Enabled = chk.Checked;
		}

		#region "Control events handling"

		#region "Basic parameters tab page"
		/// <summary>
		/// The designer already sets these Tags to true. txtMountingDist and txtDiffAngle are not
		/// repeated here and rely on their designer value.
		/// </summary>
		private void FormBevelParams_Load(object sender, System.EventArgs e) {
			// Basic Parameters
			
			txtNumberOfTeeth.Tag = true;
			txtNormModule.Tag = true;
			txtMeanSpiralAngle.Tag = true;
			txtToothWidth.Tag = true;
			txtPitchConeDist.Tag = true;
			txtHalfPitchConeAng.Tag = true;
			txtZCoordOfPitchCome.Tag = true;
			txtHalfFaceConeAng.Tag = true;
			txtZCoordOfFaceCone.Tag = true;
			txtHalfFaceConeAng.Tag = true;
			txtZCoordOfFaceCone.Tag = true;
			txtHalfRootConeAng.Tag = true;
			txtZCoordOfRootCone.Tag = true;
		}
		#endregion


		#region "My codes"
		/// <summary>
		/// Never sets e.Cancel, so focus can leave an empty box. It only marks the box orange and
		/// refreshes the OK state.
		/// </summary>
		private void txtBasicParams_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			TextBox textBox = (TextBox) sender;
			if (textBox.Text.Length == 0) {
				textBox.BackColor = Color.Orange;
				textBox.Tag = false;
			}
			else {
				textBox.BackColor = SystemColors.Window;
				textBox.Tag = true;
			}
			ValidateAll();
		}

		/// <summary>
		/// Enables OK only when every listed basic-parameter box has a non-empty value. Each Tag
		/// must be a boxed bool, because unboxing any other type throws InvalidCastException. Only
		/// btnOK is toggled here.
		/// </summary>
		private void ValidateAll() {
			if ((bool)txtNumberOfTeeth.Tag &&
				(bool)txtNormModule.Tag &&
				(bool) txtMeanSpiralAngle.Tag &&
				(bool) txtToothWidth.Tag &&
				(bool) txtPitchConeDist.Tag &&
				(bool) txtMountingDist.Tag &&
				(bool) txtDiffAngle.Tag &&
				(bool) txtHalfPitchConeAng.Tag &&
				(bool) txtZCoordOfPitchCome.Tag &&
				(bool) txtHalfFaceConeAng.Tag &&
				(bool) txtZCoordOfFaceCone.Tag &&
				(bool) txtHalfFaceConeAng.Tag &&
				(bool) txtZCoordOfFaceCone.Tag &&
				(bool) txtHalfRootConeAng.Tag &&
				(bool) txtZCoordOfRootCone.Tag) {
				btnOK.Enabled = true;
			}
			else {
				btnOK.Enabled = false;
			}
		}

		private void txtBasicParams_TextChanged(object sender, System.EventArgs e) {
			TextBox textBox = (TextBox) sender;
			textBox.Text = textBox.Text.Trim();

			if (textBox.Text.Length != 0 && textBox.Text != "") {
				textBox.BackColor = Color.White;
				textBox.Tag = true;
				ValidateAll();
			}
			else {
				textBox.BackColor = Color.Orange;
				textBox.Tag = false;
				ValidateAll();
			}
		}

		/// <summary>
		/// KeyDown fires before KeyPress for the same key. This flag tells txtBasicParams_KeyPress
		/// whether to swallow the character. It allows digits, keypad digits, backspace and the
		/// decimal point.
		/// </summary>
		private void txtBasicParamsReal_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			nonNumberEntered = false;
			if ((e.KeyCode < System.Windows.Forms.Keys.D0 || e.KeyCode > System.Windows.Forms.Keys.D9) &&
				(e.KeyCode < System.Windows.Forms.Keys.NumPad0 || e.KeyCode > System.Windows.Forms.Keys.NumPad9) &&
				e.KeyCode != Keys.Back && e.KeyCode != System.Windows.Forms.Keys.OemPeriod && e.KeyCode != System.Windows.Forms.Keys.Decimal) {
				nonNumberEntered = true;
			}
		}

		/// <summary>
		/// Same filter as the real-number one, but it also lets the minus sign through for values
		/// that may be negative.
		/// </summary>
		private void txtBasicParamsRealWithSig_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			nonNumberEntered = false;
			if ((e.KeyCode < System.Windows.Forms.Keys.D0 || e.KeyCode > System.Windows.Forms.Keys.D9) &&
				(e.KeyCode < System.Windows.Forms.Keys.NumPad0 || e.KeyCode > System.Windows.Forms.Keys.NumPad9) &&
				e.KeyCode != Keys.Back && e.KeyCode != System.Windows.Forms.Keys.OemPeriod && e.KeyCode != System.Windows.Forms.Keys.Decimal && 
				e.KeyCode != Keys.Subtract && e.KeyCode != Keys.OemMinus) {
				nonNumberEntered = true;
			}
		}

		/// <summary>
		/// Integer boxes accept only digits and backspace.
		/// </summary>
		private void txtBasicParamsInteger_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			nonNumberEntered = false;
			if ((e.KeyCode < System.Windows.Forms.Keys.D0 || e.KeyCode > System.Windows.Forms.Keys.D9) &&
				(e.KeyCode < System.Windows.Forms.Keys.NumPad0 || e.KeyCode > System.Windows.Forms.Keys.NumPad9) &&
				e.KeyCode != Keys.Back) {
				nonNumberEntered = true;
			}
		}

		private void txtBasicParamsIntegerWithSig_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			nonNumberEntered = false;
			if ((e.KeyCode < System.Windows.Forms.Keys.D0 || e.KeyCode > System.Windows.Forms.Keys.D9) &&
				(e.KeyCode < System.Windows.Forms.Keys.NumPad0 || e.KeyCode > System.Windows.Forms.Keys.NumPad9) &&
				e.KeyCode != Keys.Back && e.KeyCode != System.Windows.Forms.Keys.Subtract && e.KeyCode != Keys.OemMinus) {
				nonNumberEntered = true;
			}
		}

		/// <summary>
		/// Shared by every filtered box. nonNumberEntered is reset on each KeyDown, so one box's
		/// rejected key does not carry over to the next.
		/// </summary>
		private void txtBasicParams_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if (nonNumberEntered) {
				e.Handled = true;
			}
		}

		private void cboUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
			ResourceManager stringTable = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			ComboBox comb = (ComboBox) sender;
			switch(comb.SelectedIndex) {
				case 0:
					lblNormModule.Text = stringTable.GetString("NormalModule");
					break;
				case 1:
					// With English units the module box holds diametral pitch. The pitch tolerance
					// calculation relies on this when it applies 25.4/value. GetString returns
					// null for a missing key, which leaves the label empty.
					lblNormModule.Text = stringTable.GetString("DiametralPitch");
					break;
			}
		}
		#endregion

		#region "Button events handling"
		private void btnOK_Click(object sender, System.EventArgs e) {
			// Shown modally (analysis parameters, master flank settings): the caller reads the boxes.
			if (Modal) { DialogResult = DialogResult.OK; return; }
			OnApply(); 

			FormMain main = (FormMain) MdiParent;
			//after gear parameters accepted and added to the bevelGear. Information on bevelGear need to be feedback to the parent forms.
			if (nCallingDlg == 1) {
				FormNew frmNew = parent;
				frmNew.basicParam = basicParams;
				frmNew.masterFlank = masterFlank;
				frmNew.isMasterGridCreated = isMasterGridCreated;
				frmNew.measBVGFeature = this.measFeatures;
				frmNew.isGearParamsDefined = true;
				frmNew.plotInfo = this.plotInfo;
				frmNew.Show();
			}
			
			if (nCallingDlg == 0) {
				BevelGear tempBevelGear = (BevelGear) main.bevelGears[0];
				Measure measure = main.mesBevel;
				Analysis eva = main.evaBevel;
				//Assign the basic parameters and masterflank to bevelgear.
				tempBevelGear.BasicParams = this.basicParams;
				tempBevelGear.MasterFlk = this.masterFlank;
				measure.measFeatures = this.measFeatures;
				eva.plotInfo = plotInfo;
			}


			// main was taken from MdiParent before closing, so the flag can still be cleared on it
			// afterwards. MdiParent must be a FormMain.
			Close();
			main.isModifyDlgOpened = false;
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			if (Modal) { DialogResult = DialogResult.Cancel; return; }
			FormMain main = (FormMain) MdiParent;
			// Mirrors btnOK: a FormNew caller is shown again, but nothing from the dialog is
			// copied back.
			if(nCallingDlg == 1) {
				FormNew formNew = parent;
				formNew.Show();
			}
			Close();
			main.isModifyDlgOpened = false;
		}
		#endregion
		#region "Topography"

		private void btnGleasonFile_Click(object sender, System.EventArgs e) {
			OpenFileDialog ofdOpenGleasonFile = new OpenFileDialog();
			ofdOpenGleasonFile.Filter = "Gleason File(*.dat)|*.dat|All Files(*.*)|*.*";
			if (ofdOpenGleasonFile.ShowDialog() == DialogResult.OK) {
				this.masterFlank.ImportGleasonData(ofdOpenGleasonFile.FileName);
				masterFlank.GleasonFile = ofdOpenGleasonFile.FileName;
				isMasterGridCreated = true;
			}
		}

		#endregion

		private void btnPitchCalcTols_Click(object sender, System.EventArgs e) {
			FormMain main = (FormMain) MdiParent;
			// Reads the gear stored in main.bevelGears[0], not the fields of this dialog.
			// Geometry, units, standard and grade typed here count only once they have reached
			// that gear. AGMA2009 reads its reference point through main.evaBevel instead.
			BevelGear bevelGear = (BevelGear) main.bevelGears[0];
			BasicParam param = bevelGear.BasicParams;

			PitchRunoutEvalParams evalParam = main.evaBevel.bvMeasure.measFeatures.featPitch.EvaParams;

			// Unit flag passed to the tolerance server: "N" for metric, "Y" for English. Any other
			// unit keeps "N".
			String txtBevelUnit="N";
			if(param.Unit == BevelUnit.Metric)
			{
				txtBevelUnit = "N";
			}   
			else if(param.Unit == BevelUnit.English)
			{
				txtBevelUnit = "Y";
			}

			int qualityNumber = param.QualityNumber;
			int evaStandard = 0;
			// The integer passed to GearBVTolQua: 0 = AGMA2009, 1 = AGMA290, 2 = DIN3965. The
			// length branches below test these same codes.
			switch(param.EvalStandard){
				case EvaluationStandards.AGMA2009:	evaStandard = 0; break;
				case EvaluationStandards.AGMA290:	evaStandard = 1; break;
				case EvaluationStandards.DIN3965:	evaStandard = 2; break;
			}

			// Calculate the length of pitch line by diameter of pitch circle
			double dlLength = 0.0;
			// Calculate the length of pitch line by radius of pitch circle and normal module
			double dlRadius = 0.0;
			double dlHalfAngle = param.ConePitch.halfAngle;
			double dNormMod = param.NormModule;
			double dlToothWidth = param.ToothWidth;
			double dlOuterPitchConeDist = param.OuterPitchConeDist;

			//By diameter of the pitch circle
			if (evaStandard == 2) {
				// DIN3965: the diameter at mid face, 2·(R − b/2)·sin δ. With R = 100, b = 30 and δ
				// = 30° this is 2·85·0.5 = 85. In English units the length is converted to mm, and
				// the diametral pitch becomes a module, so P = 5 gives 25.4/5 = 5.08.
				dlLength = 2 * (dlOuterPitchConeDist - 0.5 * dlToothWidth) * Math.Sin(dlHalfAngle * Math.PI/180.0);
				if (txtBevelUnit == "Y") {
					dNormMod = 25.4/dNormMod;
					dlLength = 25.4 * dlLength;
				}
			}

			//By the normal module and the number of teeth
			if(evaStandard == 1) {
				// AGMA290 uses the same mid-face diameter, but in inches, and passes diametral
				// pitch in dlRadius. Metric input is converted, so module 5.08 becomes 25.4/5.08 =
				// 5. English input already holds diametral pitch.
				dlLength = 2 * (dlOuterPitchConeDist - 0.5 * dlToothWidth) * Math.Sin(dlHalfAngle * Math.PI/180.0);
				dlRadius = dNormMod;
				if (txtBevelUnit == "N") {
					dlLength /= 25.4;
					dlRadius = 25.4/dNormMod;
				}
			}

			//dlLength should be the distance between the actual start point of pitch line
			//and the actual end of pitch line.
			if (evaStandard == 0) {
				int indexOfCol = main.evaBevel.bvMeasure.bvGear.MasterFlk.ConcaveRefPointColumn;
				int indexOfLine = main.evaBevel.bvMeasure.bvGear.MasterFlk.ConcaveRefPointLine;
				PointsMatrix tPointMatrix = main.evaBevel.bvMeasure.bvGear.MasterFlk.NominalPointsMatrix;

				// AGMA2009: the diameter through the concave reference point, 2·√(x² + y²). A
				// point at x = 30, y = 40 gives 100. The reference indices are 1-based. The
				// coordinates pass through float, so only about seven significant digits survive.
				// Without that point (no master flank yet, or the reference point outside its grid)
				// the mid-face diameter is used, as Analysis.ToleranceGeometry does.
				dlLength = 2 * (dlOuterPitchConeDist - 0.5 * dlToothWidth) * Math.Sin(dlHalfAngle * Math.PI/180.0);
				if (tPointMatrix != null && indexOfLine >= 1 && indexOfCol >= 1 && indexOfLine <= tPointMatrix.CC_Rows
					&& indexOfCol <= tPointMatrix.CC_Columns && tPointMatrix.ConcavePoints[indexOfLine - 1, indexOfCol - 1] != null) {
					double xt = (float) tPointMatrix.ConcavePoints[indexOfLine - 1, indexOfCol - 1].X;
					double yt = (float) tPointMatrix.ConcavePoints[indexOfLine - 1, indexOfCol - 1].Y;
					dlLength = 2*Math.Sqrt(xt*xt + yt*yt);
				}
				if (txtBevelUnit == "Y") {
					dlLength = dlLength*25.4;
					dNormMod = 25.4/dNormMod;
				}
			}
			
			
			string txtGearType = "T";

			string txtCalculateType;
			double tmpfp1 = 0.0;
			double tmpfp2 = 0.0;
			double tmpFp1 = 0.0;
			double tmpFp2 = 0.0;
			double dlfu1 = 0.0;
			double dlfu2 = 0.0;
			double dlRp1 = 0.0;
			double dlRp2 = 0.0;
			double dlFr = 0.0;

			double tmpfp1Init = 0.0;
			double tmpfp2Init = 0.0;
			double tmpFp1Init = 0.0;
			double tmpFp2Init = 0.0;
			double dlfu1Init = 0.0;
			double dlfu2Init = 0.0;
			double dlRp1Init = 0.0;
			double dlRp2Init = 0.0;
			double dlFrInit = 0.0;

			SpiralBevelGear.DrarenoServer.DrarenoBevelQualityNumber objDrarenoBevelQualityNum = new SpiralBevelGear.DrarenoServer.DrarenoBevelQualityNumber();
			// A negative grade skips every call. All nine boxes are then filled with 0.0000.
			if (qualityNumber >= 0) {
				//**********For CV flank**********
				//Calculate fp for convex flank
				txtCalculateType = "fp";
				// qualityNumber is passed by ref, so each call gets whatever value the previous
				// call left in it. The order of the nine calls can therefore matter.
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref tmpfp1, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					tmpfp1Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate Fp for convex flank
				txtCalculateType = "Fp";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref tmpFp1, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					tmpFp1Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate fu for convex flank
				txtCalculateType = "fu";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref dlfu1, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					dlfu1Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate Rp for convex flank
				txtCalculateType = "Rp";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref dlRp1, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					dlRp1Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//**********For CC flank**********
				//Calculate fp for concave flank
				txtCalculateType = "fp";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref tmpfp2, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					tmpfp2Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate Fp for concave flank
				txtCalculateType = "Fp";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref tmpFp2, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					tmpFp2Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate fu for concave flank
				txtCalculateType = "fu";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref dlfu2, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					dlfu2Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				//Calculate Rp for concave flank
				txtCalculateType = "Rp";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref dlRp2, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					dlRp2Init, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);

				txtCalculateType = "Fr";
				objDrarenoBevelQualityNum.GearBVTolQua
					(ref qualityNumber, 
					ref dlFr, 
					evaStandard, 
					txtGearType, 
					txtCalculateType, 
					dlFrInit, 
					dlLength, 
					dNormMod, 
					dlRadius, 
					txtBevelUnit);
			}

			// Upper-case Fp fills total index, lower-case fp fills pitch, fu adjacent pitch, Rp
			// spacing, and Fr runout. F4 formatting uses the current culture, which is also what
			// OnApply parses with.
			txtPitchEvalTolTotalIndexVariationCV.Text = String.Format("{0:F4}", tmpFp1);
			txtPitchEvalTolTotalIndexVariationCC.Text = String.Format("{0:F4}", tmpFp2);
			txtPitchEvalTolPitchVariationCV.Text = String.Format("{0:F4}", tmpfp1);
			txtPitchEvalTolPitchVariationCC.Text = String.Format("{0:F4}", tmpfp2);
			txtPitchEvalTolAdjacentPitchVariationCV.Text = String.Format("{0:F4}", dlfu1);
			txtPitchEvalTolAdjacentPitchVariationCC.Text = String.Format("{0:F4}", dlfu2);
			txtPitchEvalTolSpacingVariationCV.Text = String.Format("{0:F4}", dlRp1);
			txtPitchEvalTolSpacingVariationCC.Text = String.Format("{0:F4}", dlRp2);
			txtPitchEvalTolRunout.Text = String.Format("{0:F4}", dlFr);
		}

		#endregion



		/// <summary>
		/// Designer-maintained. Text and layout come from the resx through ApplyResources. Tags are
		/// boxed bools except numTopoTeethNum, whose Tag is the string "false".
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGearParams));
			this.tabCtrlParams = new System.Windows.Forms.TabControl();
			this.tabPageBasicParameters = new System.Windows.Forms.TabPage();
			this.grpQualStandard = new System.Windows.Forms.GroupBox();
			this.rdoDIN3965 = new System.Windows.Forms.RadioButton();
			this.rdoAGMA290 = new System.Windows.Forms.RadioButton();
			this.rdoAGMA2009 = new System.Windows.Forms.RadioButton();
			this.txtGrade = new System.Windows.Forms.TextBox();
			this.lblGrade = new System.Windows.Forms.Label();
			this.lstVwMasterFlank = new System.Windows.Forms.ListView();
			this.colFlank = new System.Windows.Forms.ColumnHeader();
			this.colLine = new System.Windows.Forms.ColumnHeader();
			this.colColumn = new System.Windows.Forms.ColumnHeader();
			this.colX = new System.Windows.Forms.ColumnHeader();
			this.colY = new System.Windows.Forms.ColumnHeader();
			this.colZ = new System.Windows.Forms.ColumnHeader();
			this.colI = new System.Windows.Forms.ColumnHeader();
			this.colJ = new System.Windows.Forms.ColumnHeader();
			this.colK = new System.Windows.Forms.ColumnHeader();
			this.btnBrowseMasterFlank = new System.Windows.Forms.Button();
			this.txtMasterFlankFile = new System.Windows.Forms.TextBox();
			this.chkConvexOnRightSide = new System.Windows.Forms.CheckBox();
			this.lblProbeFile = new System.Windows.Forms.Label();
			this.cboUnits = new System.Windows.Forms.ComboBox();
			this.lblUnits = new System.Windows.Forms.Label();
			this.cboGearType = new System.Windows.Forms.ComboBox();
			this.lblGearType = new System.Windows.Forms.Label();
			this.cboGearOrientation = new System.Windows.Forms.ComboBox();
			this.lblOrientation = new System.Windows.Forms.Label();
			this.txtDiffAngle = new System.Windows.Forms.TextBox();
			this.lblDiffAngle = new System.Windows.Forms.Label();
			this.txtMountingDist = new System.Windows.Forms.TextBox();
			this.lblMountingDist = new System.Windows.Forms.Label();
			this.txtPitchConeDist = new System.Windows.Forms.TextBox();
			this.lblToothWidth = new System.Windows.Forms.Label();
			this.txtToothWidth = new System.Windows.Forms.TextBox();
			this.lblOuterPitchConeDist = new System.Windows.Forms.Label();
			this.txtMeanSpiralAngle = new System.Windows.Forms.TextBox();
			this.lblSpiralAngle = new System.Windows.Forms.Label();
			this.txtNormModule = new System.Windows.Forms.TextBox();
			this.lblNormModule = new System.Windows.Forms.Label();
			this.txtNumberOfTeeth = new System.Windows.Forms.TextBox();
			this.lblNumberOfTeeth = new System.Windows.Forms.Label();
			this.grpPitchCone = new System.Windows.Forms.GroupBox();
			this.txtZCoordOfPitchCome = new System.Windows.Forms.TextBox();
			this.lblZCoordOfPitchCome = new System.Windows.Forms.Label();
			this.txtHalfPitchConeAng = new System.Windows.Forms.TextBox();
			this.lblHalfPitchConeAng = new System.Windows.Forms.Label();
			this.grpFaceCone = new System.Windows.Forms.GroupBox();
			this.txtZCoordOfFaceCone = new System.Windows.Forms.TextBox();
			this.lblZCoordOfFaceCone = new System.Windows.Forms.Label();
			this.txtHalfFaceConeAng = new System.Windows.Forms.TextBox();
			this.lblHalfFaceConeAng = new System.Windows.Forms.Label();
			this.grpRootCone = new System.Windows.Forms.GroupBox();
			this.txtZCoordOfRootCone = new System.Windows.Forms.TextBox();
			this.lblZCoordOfRootCone = new System.Windows.Forms.Label();
			this.txtHalfRootConeAng = new System.Windows.Forms.TextBox();
			this.lblHalfRootConeAng = new System.Windows.Forms.Label();
			this.tabPagePitch = new System.Windows.Forms.TabPage();
			this.chkCYGPitchMeasureNow = new System.Windows.Forms.CheckBox();
			this.btnPitchCalcTols = new System.Windows.Forms.Button();
			this.grpPitchEval = new System.Windows.Forms.GroupBox();
			this.txtPitchEvalPlotMagn = new System.Windows.Forms.TextBox();
			this.lblPitchEvalPlotMagn = new System.Windows.Forms.Label();
			this.grpPitchEvalTol = new System.Windows.Forms.GroupBox();
			this.txtPitchEvalTolTotalIndexVariationCV = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolRunout = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtPitchEvalTolSpacingVariationCC = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolSpacingVariationCV = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolAdjacentPitchVariationCC = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolAdjacentPitchVariationCV = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolPitchVariationCC = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolPitchVariationCV = new System.Windows.Forms.TextBox();
			this.txtPitchEvalTolTotalIndexVariationCC = new System.Windows.Forms.TextBox();
			this.lblPitchEvalTolFluctuation = new System.Windows.Forms.Label();
			this.lblPitchEvalTolAdjacentErr = new System.Windows.Forms.Label();
			this.lblPitchEvalTolIndividualErr = new System.Windows.Forms.Label();
			this.lblPitchEvalTolTotalErr = new System.Windows.Forms.Label();
			this.lblPitchTolCC = new System.Windows.Forms.Label();
			this.lblPitchTolCV = new System.Windows.Forms.Label();
			this.grpPitchMeas = new System.Windows.Forms.GroupBox();
			this.txtPitchMeasConvexRow = new System.Windows.Forms.TextBox();
			this.lblCCCol = new System.Windows.Forms.Label();
			this.txtPitchMeasConcaveCol = new System.Windows.Forms.TextBox();
			this.lblCVRow = new System.Windows.Forms.Label();
			this.lblPitchMeasLineNo = new System.Windows.Forms.Label();
			this.txtPitchMeasConvexCol = new System.Windows.Forms.TextBox();
			this.lblCVCol = new System.Windows.Forms.Label();
			this.txtPitchMeasConcaveRow = new System.Windows.Forms.TextBox();
			this.lblCCRow = new System.Windows.Forms.Label();
			this.lblPitchMeasColumnNo = new System.Windows.Forms.Label();
			this.tabPageTopography = new System.Windows.Forms.TabPage();
			this.chkTopoMeasureNow = new System.Windows.Forms.CheckBox();
			this.grpTopographEval = new System.Windows.Forms.GroupBox();
			this.txtTopoPlotMagn = new System.Windows.Forms.TextBox();
			this.lblTopoEvalPlotMag = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtTopoProfileAtHeelCC = new System.Windows.Forms.TextBox();
			this.txtTopoProfileAtHeelCV = new System.Windows.Forms.TextBox();
			this.txtTopoProfileAtToeCC = new System.Windows.Forms.TextBox();
			this.txtTopoProfileAtToeCV = new System.Windows.Forms.TextBox();
			this.txtTopoLineAtRootCC = new System.Windows.Forms.TextBox();
			this.txtTopoLineAtRootCV = new System.Windows.Forms.TextBox();
			this.txtTopoLineAtFaceCC = new System.Windows.Forms.TextBox();
			this.txtTopoLineAtFaceCV = new System.Windows.Forms.TextBox();
			this.txtTopoTotalDevCC = new System.Windows.Forms.TextBox();
			this.txtTopoTotalDevCV = new System.Windows.Forms.TextBox();
			this.lblTopoProfileAtHeel = new System.Windows.Forms.Label();
			this.lblProfileAtToe = new System.Windows.Forms.Label();
			this.lblTopoLineAtRoot = new System.Windows.Forms.Label();
			this.lblTopoLineAtFace = new System.Windows.Forms.Label();
			this.lblTopoTotalDev = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.grpTopographMeas = new System.Windows.Forms.GroupBox();
			this.numTopoTeethNum = new System.Windows.Forms.NumericUpDown();
			this.lblTopoMeasTeethNumber = new System.Windows.Forms.Label();
			this.txtTopoMeasTeethNum = new System.Windows.Forms.TextBox();
			this.cboTopoMeasFlankSel = new System.Windows.Forms.ComboBox();
			this.lblTopoMeasTeethNum = new System.Windows.Forms.Label();
			this.lblTopoMeasFlankSel = new System.Windows.Forms.Label();
			this.tabPageMasterFlank = new System.Windows.Forms.TabPage();
			this.btnMasterFlankGleasonFileSave = new System.Windows.Forms.Button();
			this.txtMasterFlankGleasonFileName = new System.Windows.Forms.TextBox();
			this.lblSaveGleasonFile = new System.Windows.Forms.Label();
			this.grpFlankConvex = new System.Windows.Forms.GroupBox();
			this.txtMasterFlankCVLineIndex = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCVLineIndex = new System.Windows.Forms.Label();
			this.txtMasterFlankCVColIndex = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCVColIndex = new System.Windows.Forms.Label();
			this.txtMasterFlankCVLineNum = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCVLineNum = new System.Windows.Forms.Label();
			this.txtMasterFlankCVColNum = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCVColNum = new System.Windows.Forms.Label();
			this.grpFlankConcave = new System.Windows.Forms.GroupBox();
			this.txtlMasterFlankCCLineIndex = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCCLineIndex = new System.Windows.Forms.Label();
			this.txtlMasterFlankCCColIndex = new System.Windows.Forms.TextBox();
			this.lbllMasterFlankCCColIndex = new System.Windows.Forms.Label();
			this.txtMasterFlankCCLineNum = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCCLineNum = new System.Windows.Forms.Label();
			this.txtMasterFlankCCColNum = new System.Windows.Forms.TextBox();
			this.lblMasterFlankCCColNum = new System.Windows.Forms.Label();
			this.lblTeethNumbers = new System.Windows.Forms.Label();
			this.cboMasterFlankSelection = new System.Windows.Forms.ComboBox();
			this.lblFlankSelection = new System.Windows.Forms.Label();
			this.txtMasterFlankTeethNumbers = new System.Windows.Forms.TextBox();
			this.tabPageAnalysis = new System.Windows.Forms.TabPage();
			this.grpPlotInformation = new System.Windows.Forms.GroupBox();
			this.txtDateTime = new System.Windows.Forms.TextBox();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.txtMachineID = new System.Windows.Forms.TextBox();
			this.lblMachineID = new System.Windows.Forms.Label();
			this.txtInspector = new System.Windows.Forms.TextBox();
			this.lblInspector = new System.Windows.Forms.Label();
			this.txtSerialNumber = new System.Windows.Forms.TextBox();
			this.txtNotation = new System.Windows.Forms.TextBox();
			this.lblNotation = new System.Windows.Forms.Label();
			this.txtPartNumber = new System.Windows.Forms.TextBox();
			this.lblPartNumber = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpDelLineMasterFlank = new System.Windows.Forms.GroupBox();
			this.lblTopoDelOnFace = new System.Windows.Forms.Label();
			this.txtTopoDelOnFace = new System.Windows.Forms.TextBox();
			this.lblTopoDelOnRoot = new System.Windows.Forms.Label();
			this.txtTopoDelOnRoot = new System.Windows.Forms.TextBox();
			this.lblTopoDelInside = new System.Windows.Forms.Label();
			this.lblTopoDelOutside = new System.Windows.Forms.Label();
			this.txtTopoDelOnToe = new System.Windows.Forms.TextBox();
			this.txtTopoDelOnHeel = new System.Windows.Forms.TextBox();
			this.chkTopoDelLine = new System.Windows.Forms.CheckBox();
			this.txtTopoTeethNumber = new System.Windows.Forms.TextBox();
			this.lblTopoTeethNumber = new System.Windows.Forms.Label();
			this.cboTopoFlankSelection = new System.Windows.Forms.ComboBox();
			this.lblTopoFlankSelection = new System.Windows.Forms.Label();
			this.txtTopoEvalPlotMagn = new System.Windows.Forms.TextBox();
			this.lblTopoEvalPlotMagn = new System.Windows.Forms.Label();
			this.grpTopoTol = new System.Windows.Forms.GroupBox();
			this.txtTopoTolProfileAtHeelCC = new System.Windows.Forms.TextBox();
			this.txtTopoTolProfileAtHeelCV = new System.Windows.Forms.TextBox();
			this.txtTopoTolProfileAtToeCC = new System.Windows.Forms.TextBox();
			this.txtTopoTolProfileAtToeCV = new System.Windows.Forms.TextBox();
			this.txtTopoTolLineAtRootCC = new System.Windows.Forms.TextBox();
			this.txtTopoTolLineAtRootCV = new System.Windows.Forms.TextBox();
			this.txtTopoTolLineAtFaceCC = new System.Windows.Forms.TextBox();
			this.txtTopoTolLineAtFaceCV = new System.Windows.Forms.TextBox();
			this.txtTopoTolTotalDevCC = new System.Windows.Forms.TextBox();
			this.lblTopoTolProfileAtHeel = new System.Windows.Forms.Label();
			this.lblTopoTolProfileAtToe = new System.Windows.Forms.Label();
			this.lblTopoTolLineAtRoot = new System.Windows.Forms.Label();
			this.lblTopoTolLineAtFace = new System.Windows.Forms.Label();
			this.lblTopoTolTotalDev = new System.Windows.Forms.Label();
			this.txtTopoTolTotalDevCV = new System.Windows.Forms.TextBox();
			this.lblTopoTolCV = new System.Windows.Forms.Label();
			this.lblTopoTolCC = new System.Windows.Forms.Label();
			this.txtMasterLineRefPointConvex = new System.Windows.Forms.TextBox();
			this.lblLineRefPointConvex = new System.Windows.Forms.Label();
			this.txtMasterColumnRefPointConvex = new System.Windows.Forms.TextBox();
			this.lblColumnRefPointConvex = new System.Windows.Forms.Label();
			this.txtMasterLinesNumConvex = new System.Windows.Forms.TextBox();
			this.lblMasterLinesNumConvex = new System.Windows.Forms.Label();
			this.txtMasterColumnsNumConvex = new System.Windows.Forms.TextBox();
			this.lblMasterColumnsNumConvex = new System.Windows.Forms.Label();
			this.txtMasterLineRefPointConcave = new System.Windows.Forms.TextBox();
			this.lblLineRefPointConcave = new System.Windows.Forms.Label();
			this.txtMasterColumnRefPointConcave = new System.Windows.Forms.TextBox();
			this.lblColumnRefPointConcave = new System.Windows.Forms.Label();
			this.txtMasterLinesNumConcave = new System.Windows.Forms.TextBox();
			this.lblMasterLinesNumConcave = new System.Windows.Forms.Label();
			this.txtMasterColumnsNumConcave = new System.Windows.Forms.TextBox();
			this.lblMasterColumnsNumConcave = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.tabCtrlParams.SuspendLayout();
			this.tabPageBasicParameters.SuspendLayout();
			this.grpQualStandard.SuspendLayout();
			this.grpPitchCone.SuspendLayout();
			this.grpFaceCone.SuspendLayout();
			this.grpRootCone.SuspendLayout();
			this.tabPagePitch.SuspendLayout();
			this.grpPitchEval.SuspendLayout();
			this.grpPitchEvalTol.SuspendLayout();
			this.grpPitchMeas.SuspendLayout();
			this.tabPageTopography.SuspendLayout();
			this.grpTopographEval.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.grpTopographMeas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTopoTeethNum)).BeginInit();
			this.tabPageMasterFlank.SuspendLayout();
			this.grpFlankConvex.SuspendLayout();
			this.grpFlankConcave.SuspendLayout();
			this.tabPageAnalysis.SuspendLayout();
			this.grpPlotInformation.SuspendLayout();
			this.grpDelLineMasterFlank.SuspendLayout();
			this.grpTopoTol.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabCtrlParams
			// 
			this.tabCtrlParams.Controls.Add(this.tabPageBasicParameters);
			this.tabCtrlParams.Controls.Add(this.tabPagePitch);
			this.tabCtrlParams.Controls.Add(this.tabPageTopography);
			this.tabCtrlParams.Controls.Add(this.tabPageMasterFlank);
			this.tabCtrlParams.Controls.Add(this.tabPageAnalysis);
			resources.ApplyResources(this.tabCtrlParams, "tabCtrlParams");
			this.tabCtrlParams.Name = "tabCtrlParams";
			this.tabCtrlParams.SelectedIndex = 0;
			// 
			// tabPageBasicParameters
			// 
			this.tabPageBasicParameters.Controls.Add(this.grpQualStandard);
			this.tabPageBasicParameters.Controls.Add(this.lstVwMasterFlank);
			this.tabPageBasicParameters.Controls.Add(this.btnBrowseMasterFlank);
			this.tabPageBasicParameters.Controls.Add(this.txtMasterFlankFile);
			this.tabPageBasicParameters.Controls.Add(this.chkConvexOnRightSide);
			this.tabPageBasicParameters.Controls.Add(this.lblProbeFile);
			this.tabPageBasicParameters.Controls.Add(this.cboUnits);
			this.tabPageBasicParameters.Controls.Add(this.lblUnits);
			this.tabPageBasicParameters.Controls.Add(this.cboGearType);
			this.tabPageBasicParameters.Controls.Add(this.lblGearType);
			this.tabPageBasicParameters.Controls.Add(this.cboGearOrientation);
			this.tabPageBasicParameters.Controls.Add(this.lblOrientation);
			this.tabPageBasicParameters.Controls.Add(this.txtDiffAngle);
			this.tabPageBasicParameters.Controls.Add(this.lblDiffAngle);
			this.tabPageBasicParameters.Controls.Add(this.txtMountingDist);
			this.tabPageBasicParameters.Controls.Add(this.lblMountingDist);
			this.tabPageBasicParameters.Controls.Add(this.txtPitchConeDist);
			this.tabPageBasicParameters.Controls.Add(this.lblToothWidth);
			this.tabPageBasicParameters.Controls.Add(this.txtToothWidth);
			this.tabPageBasicParameters.Controls.Add(this.lblOuterPitchConeDist);
			this.tabPageBasicParameters.Controls.Add(this.txtMeanSpiralAngle);
			this.tabPageBasicParameters.Controls.Add(this.lblSpiralAngle);
			this.tabPageBasicParameters.Controls.Add(this.txtNormModule);
			this.tabPageBasicParameters.Controls.Add(this.lblNormModule);
			this.tabPageBasicParameters.Controls.Add(this.txtNumberOfTeeth);
			this.tabPageBasicParameters.Controls.Add(this.lblNumberOfTeeth);
			this.tabPageBasicParameters.Controls.Add(this.grpPitchCone);
			this.tabPageBasicParameters.Controls.Add(this.grpFaceCone);
			this.tabPageBasicParameters.Controls.Add(this.grpRootCone);
			resources.ApplyResources(this.tabPageBasicParameters, "tabPageBasicParameters");
			this.tabPageBasicParameters.Name = "tabPageBasicParameters";
			this.tabPageBasicParameters.UseVisualStyleBackColor = true;
			// 
			// grpQualStandard
			// 
			this.grpQualStandard.Controls.Add(this.rdoDIN3965);
			this.grpQualStandard.Controls.Add(this.rdoAGMA290);
			this.grpQualStandard.Controls.Add(this.rdoAGMA2009);
			this.grpQualStandard.Controls.Add(this.txtGrade);
			this.grpQualStandard.Controls.Add(this.lblGrade);
			resources.ApplyResources(this.grpQualStandard, "grpQualStandard");
			this.grpQualStandard.Name = "grpQualStandard";
			this.grpQualStandard.TabStop = false;
			// 
			// rdoDIN3965
			// 
			resources.ApplyResources(this.rdoDIN3965, "rdoDIN3965");
			this.rdoDIN3965.Name = "rdoDIN3965";
			// 
			// rdoAGMA290
			// 
			this.rdoAGMA290.Checked = true;
			resources.ApplyResources(this.rdoAGMA290, "rdoAGMA290");
			this.rdoAGMA290.Name = "rdoAGMA290";
			this.rdoAGMA290.TabStop = true;
			// 
			// rdoAGMA2009
			// 
			resources.ApplyResources(this.rdoAGMA2009, "rdoAGMA2009");
			this.rdoAGMA2009.Name = "rdoAGMA2009";
			// 
			// txtGrade
			// 
			resources.ApplyResources(this.txtGrade, "txtGrade");
			this.txtGrade.Name = "txtGrade";
			this.txtGrade.Tag = true;
			// 
			// lblGrade
			// 
			resources.ApplyResources(this.lblGrade, "lblGrade");
			this.lblGrade.Name = "lblGrade";
			// 
			// lstVwMasterFlank
			// 
			this.lstVwMasterFlank.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFlank,
            this.colLine,
            this.colColumn,
            this.colX,
            this.colY,
            this.colZ,
            this.colI,
            this.colJ,
            this.colK});
			resources.ApplyResources(this.lstVwMasterFlank, "lstVwMasterFlank");
			this.lstVwMasterFlank.Name = "lstVwMasterFlank";
			this.lstVwMasterFlank.UseCompatibleStateImageBehavior = false;
			this.lstVwMasterFlank.View = System.Windows.Forms.View.Details;
			// 
			// colFlank
			// 
			resources.ApplyResources(this.colFlank, "colFlank");
			// 
			// colLine
			// 
			resources.ApplyResources(this.colLine, "colLine");
			// 
			// colColumn
			// 
			resources.ApplyResources(this.colColumn, "colColumn");
			// 
			// colX
			// 
			resources.ApplyResources(this.colX, "colX");
			// 
			// colY
			// 
			resources.ApplyResources(this.colY, "colY");
			// 
			// colZ
			// 
			resources.ApplyResources(this.colZ, "colZ");
			// 
			// colI
			// 
			resources.ApplyResources(this.colI, "colI");
			// 
			// colJ
			// 
			resources.ApplyResources(this.colJ, "colJ");
			// 
			// colK
			// 
			resources.ApplyResources(this.colK, "colK");
			// 
			// btnBrowseMasterFlank
			// 
			resources.ApplyResources(this.btnBrowseMasterFlank, "btnBrowseMasterFlank");
			this.btnBrowseMasterFlank.Name = "btnBrowseMasterFlank";
			this.btnBrowseMasterFlank.Click += new System.EventHandler(this.btnBrowseMasterFlank_Click);
			// 
			// txtMasterFlankFile
			// 
			resources.ApplyResources(this.txtMasterFlankFile, "txtMasterFlankFile");
			this.txtMasterFlankFile.Name = "txtMasterFlankFile";
			this.txtMasterFlankFile.Tag = false;
			// 
			// chkConvexOnRightSide
			// 
			this.chkConvexOnRightSide.Checked = true;
			this.chkConvexOnRightSide.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkConvexOnRightSide, "chkConvexOnRightSide");
			this.chkConvexOnRightSide.Name = "chkConvexOnRightSide";
			// 
			// lblProbeFile
			// 
			resources.ApplyResources(this.lblProbeFile, "lblProbeFile");
			this.lblProbeFile.Name = "lblProbeFile";
			// 
			// cboUnits
			// 
			this.cboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboUnits, "cboUnits");
			this.cboUnits.Items.AddRange(new object[] {
            resources.GetString("cboUnits.Items"),
            resources.GetString("cboUnits.Items1")});
			this.cboUnits.Name = "cboUnits";
			this.cboUnits.SelectedIndexChanged += new System.EventHandler(this.cboUnits_SelectedIndexChanged);
			// 
			// lblUnits
			// 
			resources.ApplyResources(this.lblUnits, "lblUnits");
			this.lblUnits.Name = "lblUnits";
			// 
			// cboGearType
			// 
			this.cboGearType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboGearType, "cboGearType");
			this.cboGearType.Items.AddRange(new object[] {
            resources.GetString("cboGearType.Items"),
            resources.GetString("cboGearType.Items1")});
			this.cboGearType.Name = "cboGearType";
			// 
			// lblGearType
			// 
			resources.ApplyResources(this.lblGearType, "lblGearType");
			this.lblGearType.Name = "lblGearType";
			// 
			// cboGearOrientation
			// 
			this.cboGearOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboGearOrientation, "cboGearOrientation");
			this.cboGearOrientation.Items.AddRange(new object[] {
            resources.GetString("cboGearOrientation.Items"),
            resources.GetString("cboGearOrientation.Items1")});
			this.cboGearOrientation.Name = "cboGearOrientation";
			// 
			// lblOrientation
			// 
			resources.ApplyResources(this.lblOrientation, "lblOrientation");
			this.lblOrientation.Name = "lblOrientation";
			// 
			// txtDiffAngle
			// 
			resources.ApplyResources(this.txtDiffAngle, "txtDiffAngle");
			this.txtDiffAngle.Name = "txtDiffAngle";
			this.txtDiffAngle.Tag = true;
			this.txtDiffAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtDiffAngle.Validated += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtDiffAngle.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtDiffAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsRealWithSig_KeyDown);
			// 
			// lblDiffAngle
			// 
			resources.ApplyResources(this.lblDiffAngle, "lblDiffAngle");
			this.lblDiffAngle.Name = "lblDiffAngle";
			// 
			// txtMountingDist
			// 
			resources.ApplyResources(this.txtMountingDist, "txtMountingDist");
			this.txtMountingDist.Name = "txtMountingDist";
			this.txtMountingDist.Tag = true;
			this.txtMountingDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtMountingDist.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtMountingDist.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtMountingDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblMountingDist
			// 
			resources.ApplyResources(this.lblMountingDist, "lblMountingDist");
			this.lblMountingDist.Name = "lblMountingDist";
			// 
			// txtPitchConeDist
			// 
			resources.ApplyResources(this.txtPitchConeDist, "txtPitchConeDist");
			this.txtPitchConeDist.Name = "txtPitchConeDist";
			this.txtPitchConeDist.Tag = true;
			this.txtPitchConeDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtPitchConeDist.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtPitchConeDist.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtPitchConeDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblToothWidth
			// 
			resources.ApplyResources(this.lblToothWidth, "lblToothWidth");
			this.lblToothWidth.Name = "lblToothWidth";
			// 
			// txtToothWidth
			// 
			resources.ApplyResources(this.txtToothWidth, "txtToothWidth");
			this.txtToothWidth.Name = "txtToothWidth";
			this.txtToothWidth.Tag = true;
			this.txtToothWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtToothWidth.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtToothWidth.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtToothWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblOuterPitchConeDist
			// 
			resources.ApplyResources(this.lblOuterPitchConeDist, "lblOuterPitchConeDist");
			this.lblOuterPitchConeDist.Name = "lblOuterPitchConeDist";
			// 
			// txtMeanSpiralAngle
			// 
			resources.ApplyResources(this.txtMeanSpiralAngle, "txtMeanSpiralAngle");
			this.txtMeanSpiralAngle.Name = "txtMeanSpiralAngle";
			this.txtMeanSpiralAngle.Tag = true;
			this.txtMeanSpiralAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtMeanSpiralAngle.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtMeanSpiralAngle.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtMeanSpiralAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblSpiralAngle
			// 
			resources.ApplyResources(this.lblSpiralAngle, "lblSpiralAngle");
			this.lblSpiralAngle.Name = "lblSpiralAngle";
			// 
			// txtNormModule
			// 
			resources.ApplyResources(this.txtNormModule, "txtNormModule");
			this.txtNormModule.Name = "txtNormModule";
			this.txtNormModule.Tag = true;
			this.txtNormModule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtNormModule.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtNormModule.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtNormModule.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblNormModule
			// 
			resources.ApplyResources(this.lblNormModule, "lblNormModule");
			this.lblNormModule.Name = "lblNormModule";
			// 
			// txtNumberOfTeeth
			// 
			resources.ApplyResources(this.txtNumberOfTeeth, "txtNumberOfTeeth");
			this.txtNumberOfTeeth.Name = "txtNumberOfTeeth";
			this.txtNumberOfTeeth.Tag = true;
			this.txtNumberOfTeeth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtNumberOfTeeth.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtNumberOfTeeth.TextChanged += new System.EventHandler(this.txtNumberOfTeeth_TextChanged);
			this.txtNumberOfTeeth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsInteger_KeyDown);
			// 
			// lblNumberOfTeeth
			// 
			resources.ApplyResources(this.lblNumberOfTeeth, "lblNumberOfTeeth");
			this.lblNumberOfTeeth.Name = "lblNumberOfTeeth";
			// 
			// grpPitchCone
			// 
			this.grpPitchCone.Controls.Add(this.txtZCoordOfPitchCome);
			this.grpPitchCone.Controls.Add(this.lblZCoordOfPitchCome);
			this.grpPitchCone.Controls.Add(this.txtHalfPitchConeAng);
			this.grpPitchCone.Controls.Add(this.lblHalfPitchConeAng);
			resources.ApplyResources(this.grpPitchCone, "grpPitchCone");
			this.grpPitchCone.Name = "grpPitchCone";
			this.grpPitchCone.TabStop = false;
			// 
			// txtZCoordOfPitchCome
			// 
			resources.ApplyResources(this.txtZCoordOfPitchCome, "txtZCoordOfPitchCome");
			this.txtZCoordOfPitchCome.Name = "txtZCoordOfPitchCome";
			this.txtZCoordOfPitchCome.Tag = true;
			this.txtZCoordOfPitchCome.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtZCoordOfPitchCome.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtZCoordOfPitchCome.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtZCoordOfPitchCome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsRealWithSig_KeyDown);
			// 
			// lblZCoordOfPitchCome
			// 
			resources.ApplyResources(this.lblZCoordOfPitchCome, "lblZCoordOfPitchCome");
			this.lblZCoordOfPitchCome.Name = "lblZCoordOfPitchCome";
			// 
			// txtHalfPitchConeAng
			// 
			resources.ApplyResources(this.txtHalfPitchConeAng, "txtHalfPitchConeAng");
			this.txtHalfPitchConeAng.Name = "txtHalfPitchConeAng";
			this.txtHalfPitchConeAng.Tag = true;
			this.txtHalfPitchConeAng.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtHalfPitchConeAng.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtHalfPitchConeAng.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtHalfPitchConeAng.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblHalfPitchConeAng
			// 
			resources.ApplyResources(this.lblHalfPitchConeAng, "lblHalfPitchConeAng");
			this.lblHalfPitchConeAng.Name = "lblHalfPitchConeAng";
			// 
			// grpFaceCone
			// 
			this.grpFaceCone.Controls.Add(this.txtZCoordOfFaceCone);
			this.grpFaceCone.Controls.Add(this.lblZCoordOfFaceCone);
			this.grpFaceCone.Controls.Add(this.txtHalfFaceConeAng);
			this.grpFaceCone.Controls.Add(this.lblHalfFaceConeAng);
			resources.ApplyResources(this.grpFaceCone, "grpFaceCone");
			this.grpFaceCone.Name = "grpFaceCone";
			this.grpFaceCone.TabStop = false;
			// 
			// txtZCoordOfFaceCone
			// 
			resources.ApplyResources(this.txtZCoordOfFaceCone, "txtZCoordOfFaceCone");
			this.txtZCoordOfFaceCone.Name = "txtZCoordOfFaceCone";
			this.txtZCoordOfFaceCone.Tag = true;
			this.txtZCoordOfFaceCone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtZCoordOfFaceCone.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtZCoordOfFaceCone.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtZCoordOfFaceCone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsRealWithSig_KeyDown);
			// 
			// lblZCoordOfFaceCone
			// 
			resources.ApplyResources(this.lblZCoordOfFaceCone, "lblZCoordOfFaceCone");
			this.lblZCoordOfFaceCone.Name = "lblZCoordOfFaceCone";
			// 
			// txtHalfFaceConeAng
			// 
			resources.ApplyResources(this.txtHalfFaceConeAng, "txtHalfFaceConeAng");
			this.txtHalfFaceConeAng.Name = "txtHalfFaceConeAng";
			this.txtHalfFaceConeAng.Tag = true;
			this.txtHalfFaceConeAng.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtHalfFaceConeAng.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtHalfFaceConeAng.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtHalfFaceConeAng.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblHalfFaceConeAng
			// 
			resources.ApplyResources(this.lblHalfFaceConeAng, "lblHalfFaceConeAng");
			this.lblHalfFaceConeAng.Name = "lblHalfFaceConeAng";
			// 
			// grpRootCone
			// 
			this.grpRootCone.Controls.Add(this.txtZCoordOfRootCone);
			this.grpRootCone.Controls.Add(this.lblZCoordOfRootCone);
			this.grpRootCone.Controls.Add(this.txtHalfRootConeAng);
			this.grpRootCone.Controls.Add(this.lblHalfRootConeAng);
			resources.ApplyResources(this.grpRootCone, "grpRootCone");
			this.grpRootCone.Name = "grpRootCone";
			this.grpRootCone.TabStop = false;
			// 
			// txtZCoordOfRootCone
			// 
			resources.ApplyResources(this.txtZCoordOfRootCone, "txtZCoordOfRootCone");
			this.txtZCoordOfRootCone.Name = "txtZCoordOfRootCone";
			this.txtZCoordOfRootCone.Tag = true;
			this.txtZCoordOfRootCone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtZCoordOfRootCone.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtZCoordOfRootCone.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtZCoordOfRootCone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsRealWithSig_KeyDown);
			// 
			// lblZCoordOfRootCone
			// 
			resources.ApplyResources(this.lblZCoordOfRootCone, "lblZCoordOfRootCone");
			this.lblZCoordOfRootCone.Name = "lblZCoordOfRootCone";
			// 
			// txtHalfRootConeAng
			// 
			resources.ApplyResources(this.txtHalfRootConeAng, "txtHalfRootConeAng");
			this.txtHalfRootConeAng.Name = "txtHalfRootConeAng";
			this.txtHalfRootConeAng.Tag = true;
			this.txtHalfRootConeAng.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBasicParams_KeyPress);
			this.txtHalfRootConeAng.Validating += new System.ComponentModel.CancelEventHandler(this.txtBasicParams_Validating);
			this.txtHalfRootConeAng.TextChanged += new System.EventHandler(this.txtBasicParams_TextChanged);
			this.txtHalfRootConeAng.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBasicParamsReal_KeyDown);
			// 
			// lblHalfRootConeAng
			// 
			resources.ApplyResources(this.lblHalfRootConeAng, "lblHalfRootConeAng");
			this.lblHalfRootConeAng.Name = "lblHalfRootConeAng";
			// 
			// tabPagePitch
			// 
			this.tabPagePitch.Controls.Add(this.chkCYGPitchMeasureNow);
			this.tabPagePitch.Controls.Add(this.btnPitchCalcTols);
			this.tabPagePitch.Controls.Add(this.grpPitchEval);
			this.tabPagePitch.Controls.Add(this.grpPitchMeas);
			resources.ApplyResources(this.tabPagePitch, "tabPagePitch");
			this.tabPagePitch.Name = "tabPagePitch";
			this.tabPagePitch.UseVisualStyleBackColor = true;
			// 
			// chkCYGPitchMeasureNow
			// 
			this.chkCYGPitchMeasureNow.Checked = true;
			this.chkCYGPitchMeasureNow.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkCYGPitchMeasureNow, "chkCYGPitchMeasureNow");
			this.chkCYGPitchMeasureNow.Name = "chkCYGPitchMeasureNow";
			this.chkCYGPitchMeasureNow.CheckedChanged += new System.EventHandler(this.chkCYGPitchMeasureNow_CheckedChanged);
			// 
			// btnPitchCalcTols
			// 
			resources.ApplyResources(this.btnPitchCalcTols, "btnPitchCalcTols");
			this.btnPitchCalcTols.Name = "btnPitchCalcTols";
			this.btnPitchCalcTols.Click += new System.EventHandler(this.btnPitchCalcTols_Click);
			// 
			// grpPitchEval
			// 
			this.grpPitchEval.Controls.Add(this.txtPitchEvalPlotMagn);
			this.grpPitchEval.Controls.Add(this.lblPitchEvalPlotMagn);
			this.grpPitchEval.Controls.Add(this.grpPitchEvalTol);
			resources.ApplyResources(this.grpPitchEval, "grpPitchEval");
			this.grpPitchEval.Name = "grpPitchEval";
			this.grpPitchEval.TabStop = false;
			// 
			// txtPitchEvalPlotMagn
			// 
			resources.ApplyResources(this.txtPitchEvalPlotMagn, "txtPitchEvalPlotMagn");
			this.txtPitchEvalPlotMagn.Name = "txtPitchEvalPlotMagn";
			this.txtPitchEvalPlotMagn.Tag = true;
			// 
			// lblPitchEvalPlotMagn
			// 
			resources.ApplyResources(this.lblPitchEvalPlotMagn, "lblPitchEvalPlotMagn");
			this.lblPitchEvalPlotMagn.Name = "lblPitchEvalPlotMagn";
			// 
			// grpPitchEvalTol
			// 
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolTotalIndexVariationCV);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolRunout);
			this.grpPitchEvalTol.Controls.Add(this.label15);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolSpacingVariationCC);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolSpacingVariationCV);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolAdjacentPitchVariationCC);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolAdjacentPitchVariationCV);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolPitchVariationCC);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolPitchVariationCV);
			this.grpPitchEvalTol.Controls.Add(this.txtPitchEvalTolTotalIndexVariationCC);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchEvalTolFluctuation);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchEvalTolAdjacentErr);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchEvalTolIndividualErr);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchEvalTolTotalErr);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchTolCC);
			this.grpPitchEvalTol.Controls.Add(this.lblPitchTolCV);
			resources.ApplyResources(this.grpPitchEvalTol, "grpPitchEvalTol");
			this.grpPitchEvalTol.Name = "grpPitchEvalTol";
			this.grpPitchEvalTol.TabStop = false;
			// 
			// txtPitchEvalTolTotalIndexVariationCV
			// 
			resources.ApplyResources(this.txtPitchEvalTolTotalIndexVariationCV, "txtPitchEvalTolTotalIndexVariationCV");
			this.txtPitchEvalTolTotalIndexVariationCV.Name = "txtPitchEvalTolTotalIndexVariationCV";
			this.txtPitchEvalTolTotalIndexVariationCV.Tag = true;
			// 
			// txtPitchEvalTolRunout
			// 
			resources.ApplyResources(this.txtPitchEvalTolRunout, "txtPitchEvalTolRunout");
			this.txtPitchEvalTolRunout.Name = "txtPitchEvalTolRunout";
			this.txtPitchEvalTolRunout.Tag = true;
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// txtPitchEvalTolSpacingVariationCC
			// 
			resources.ApplyResources(this.txtPitchEvalTolSpacingVariationCC, "txtPitchEvalTolSpacingVariationCC");
			this.txtPitchEvalTolSpacingVariationCC.Name = "txtPitchEvalTolSpacingVariationCC";
			this.txtPitchEvalTolSpacingVariationCC.Tag = true;
			// 
			// txtPitchEvalTolSpacingVariationCV
			// 
			resources.ApplyResources(this.txtPitchEvalTolSpacingVariationCV, "txtPitchEvalTolSpacingVariationCV");
			this.txtPitchEvalTolSpacingVariationCV.Name = "txtPitchEvalTolSpacingVariationCV";
			this.txtPitchEvalTolSpacingVariationCV.Tag = true;
			// 
			// txtPitchEvalTolAdjacentPitchVariationCC
			// 
			resources.ApplyResources(this.txtPitchEvalTolAdjacentPitchVariationCC, "txtPitchEvalTolAdjacentPitchVariationCC");
			this.txtPitchEvalTolAdjacentPitchVariationCC.Name = "txtPitchEvalTolAdjacentPitchVariationCC";
			this.txtPitchEvalTolAdjacentPitchVariationCC.Tag = true;
			// 
			// txtPitchEvalTolAdjacentPitchVariationCV
			// 
			resources.ApplyResources(this.txtPitchEvalTolAdjacentPitchVariationCV, "txtPitchEvalTolAdjacentPitchVariationCV");
			this.txtPitchEvalTolAdjacentPitchVariationCV.Name = "txtPitchEvalTolAdjacentPitchVariationCV";
			this.txtPitchEvalTolAdjacentPitchVariationCV.Tag = true;
			// 
			// txtPitchEvalTolPitchVariationCC
			// 
			resources.ApplyResources(this.txtPitchEvalTolPitchVariationCC, "txtPitchEvalTolPitchVariationCC");
			this.txtPitchEvalTolPitchVariationCC.Name = "txtPitchEvalTolPitchVariationCC";
			this.txtPitchEvalTolPitchVariationCC.Tag = true;
			// 
			// txtPitchEvalTolPitchVariationCV
			// 
			resources.ApplyResources(this.txtPitchEvalTolPitchVariationCV, "txtPitchEvalTolPitchVariationCV");
			this.txtPitchEvalTolPitchVariationCV.Name = "txtPitchEvalTolPitchVariationCV";
			this.txtPitchEvalTolPitchVariationCV.Tag = true;
			// 
			// txtPitchEvalTolTotalIndexVariationCC
			// 
			resources.ApplyResources(this.txtPitchEvalTolTotalIndexVariationCC, "txtPitchEvalTolTotalIndexVariationCC");
			this.txtPitchEvalTolTotalIndexVariationCC.Name = "txtPitchEvalTolTotalIndexVariationCC";
			this.txtPitchEvalTolTotalIndexVariationCC.Tag = true;
			// 
			// lblPitchEvalTolFluctuation
			// 
			resources.ApplyResources(this.lblPitchEvalTolFluctuation, "lblPitchEvalTolFluctuation");
			this.lblPitchEvalTolFluctuation.Name = "lblPitchEvalTolFluctuation";
			// 
			// lblPitchEvalTolAdjacentErr
			// 
			resources.ApplyResources(this.lblPitchEvalTolAdjacentErr, "lblPitchEvalTolAdjacentErr");
			this.lblPitchEvalTolAdjacentErr.Name = "lblPitchEvalTolAdjacentErr";
			// 
			// lblPitchEvalTolIndividualErr
			// 
			resources.ApplyResources(this.lblPitchEvalTolIndividualErr, "lblPitchEvalTolIndividualErr");
			this.lblPitchEvalTolIndividualErr.Name = "lblPitchEvalTolIndividualErr";
			// 
			// lblPitchEvalTolTotalErr
			// 
			resources.ApplyResources(this.lblPitchEvalTolTotalErr, "lblPitchEvalTolTotalErr");
			this.lblPitchEvalTolTotalErr.Name = "lblPitchEvalTolTotalErr";
			// 
			// lblPitchTolCC
			// 
			resources.ApplyResources(this.lblPitchTolCC, "lblPitchTolCC");
			this.lblPitchTolCC.Name = "lblPitchTolCC";
			// 
			// lblPitchTolCV
			// 
			resources.ApplyResources(this.lblPitchTolCV, "lblPitchTolCV");
			this.lblPitchTolCV.Name = "lblPitchTolCV";
			// 
			// grpPitchMeas
			// 
			this.grpPitchMeas.Controls.Add(this.txtPitchMeasConvexRow);
			this.grpPitchMeas.Controls.Add(this.lblCCCol);
			this.grpPitchMeas.Controls.Add(this.txtPitchMeasConcaveCol);
			this.grpPitchMeas.Controls.Add(this.lblCVRow);
			this.grpPitchMeas.Controls.Add(this.lblPitchMeasLineNo);
			this.grpPitchMeas.Controls.Add(this.txtPitchMeasConvexCol);
			this.grpPitchMeas.Controls.Add(this.lblCVCol);
			this.grpPitchMeas.Controls.Add(this.txtPitchMeasConcaveRow);
			this.grpPitchMeas.Controls.Add(this.lblCCRow);
			this.grpPitchMeas.Controls.Add(this.lblPitchMeasColumnNo);
			resources.ApplyResources(this.grpPitchMeas, "grpPitchMeas");
			this.grpPitchMeas.Name = "grpPitchMeas";
			this.grpPitchMeas.TabStop = false;
			// 
			// txtPitchMeasConvexRow
			// 
			resources.ApplyResources(this.txtPitchMeasConvexRow, "txtPitchMeasConvexRow");
			this.txtPitchMeasConvexRow.Name = "txtPitchMeasConvexRow";
			this.txtPitchMeasConvexRow.Tag = true;
			// 
			// lblCCCol
			// 
			resources.ApplyResources(this.lblCCCol, "lblCCCol");
			this.lblCCCol.Name = "lblCCCol";
			// 
			// txtPitchMeasConcaveCol
			// 
			resources.ApplyResources(this.txtPitchMeasConcaveCol, "txtPitchMeasConcaveCol");
			this.txtPitchMeasConcaveCol.Name = "txtPitchMeasConcaveCol";
			this.txtPitchMeasConcaveCol.Tag = true;
			// 
			// lblCVRow
			// 
			resources.ApplyResources(this.lblCVRow, "lblCVRow");
			this.lblCVRow.Name = "lblCVRow";
			// 
			// lblPitchMeasLineNo
			// 
			resources.ApplyResources(this.lblPitchMeasLineNo, "lblPitchMeasLineNo");
			this.lblPitchMeasLineNo.Name = "lblPitchMeasLineNo";
			// 
			// txtPitchMeasConvexCol
			// 
			resources.ApplyResources(this.txtPitchMeasConvexCol, "txtPitchMeasConvexCol");
			this.txtPitchMeasConvexCol.Name = "txtPitchMeasConvexCol";
			this.txtPitchMeasConvexCol.Tag = true;
			// 
			// lblCVCol
			// 
			resources.ApplyResources(this.lblCVCol, "lblCVCol");
			this.lblCVCol.Name = "lblCVCol";
			// 
			// txtPitchMeasConcaveRow
			// 
			resources.ApplyResources(this.txtPitchMeasConcaveRow, "txtPitchMeasConcaveRow");
			this.txtPitchMeasConcaveRow.Name = "txtPitchMeasConcaveRow";
			this.txtPitchMeasConcaveRow.Tag = true;
			// 
			// lblCCRow
			// 
			resources.ApplyResources(this.lblCCRow, "lblCCRow");
			this.lblCCRow.Name = "lblCCRow";
			// 
			// lblPitchMeasColumnNo
			// 
			resources.ApplyResources(this.lblPitchMeasColumnNo, "lblPitchMeasColumnNo");
			this.lblPitchMeasColumnNo.Name = "lblPitchMeasColumnNo";
			// 
			// tabPageTopography
			// 
			this.tabPageTopography.Controls.Add(this.chkTopoMeasureNow);
			this.tabPageTopography.Controls.Add(this.grpTopographEval);
			this.tabPageTopography.Controls.Add(this.grpTopographMeas);
			resources.ApplyResources(this.tabPageTopography, "tabPageTopography");
			this.tabPageTopography.Name = "tabPageTopography";
			this.tabPageTopography.UseVisualStyleBackColor = true;
			// 
			// chkTopoMeasureNow
			// 
			this.chkTopoMeasureNow.Checked = true;
			this.chkTopoMeasureNow.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkTopoMeasureNow, "chkTopoMeasureNow");
			this.chkTopoMeasureNow.Name = "chkTopoMeasureNow";
			this.chkTopoMeasureNow.CheckedChanged += new System.EventHandler(this.chkTopoMeasureNow_CheckedChanged);
			// 
			// grpTopographEval
			// 
			this.grpTopographEval.Controls.Add(this.txtTopoPlotMagn);
			this.grpTopographEval.Controls.Add(this.lblTopoEvalPlotMag);
			this.grpTopographEval.Controls.Add(this.groupBox2);
			resources.ApplyResources(this.grpTopographEval, "grpTopographEval");
			this.grpTopographEval.Name = "grpTopographEval";
			this.grpTopographEval.TabStop = false;
			// 
			// txtTopoPlotMagn
			// 
			resources.ApplyResources(this.txtTopoPlotMagn, "txtTopoPlotMagn");
			this.txtTopoPlotMagn.Name = "txtTopoPlotMagn";
			this.txtTopoPlotMagn.Tag = true;
			// 
			// lblTopoEvalPlotMag
			// 
			resources.ApplyResources(this.lblTopoEvalPlotMag, "lblTopoEvalPlotMag");
			this.lblTopoEvalPlotMag.Name = "lblTopoEvalPlotMag";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtTopoProfileAtHeelCC);
			this.groupBox2.Controls.Add(this.txtTopoProfileAtHeelCV);
			this.groupBox2.Controls.Add(this.txtTopoProfileAtToeCC);
			this.groupBox2.Controls.Add(this.txtTopoProfileAtToeCV);
			this.groupBox2.Controls.Add(this.txtTopoLineAtRootCC);
			this.groupBox2.Controls.Add(this.txtTopoLineAtRootCV);
			this.groupBox2.Controls.Add(this.txtTopoLineAtFaceCC);
			this.groupBox2.Controls.Add(this.txtTopoLineAtFaceCV);
			this.groupBox2.Controls.Add(this.txtTopoTotalDevCC);
			this.groupBox2.Controls.Add(this.txtTopoTotalDevCV);
			this.groupBox2.Controls.Add(this.lblTopoProfileAtHeel);
			this.groupBox2.Controls.Add(this.lblProfileAtToe);
			this.groupBox2.Controls.Add(this.lblTopoLineAtRoot);
			this.groupBox2.Controls.Add(this.lblTopoLineAtFace);
			this.groupBox2.Controls.Add(this.lblTopoTotalDev);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label14);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// txtTopoProfileAtHeelCC
			// 
			resources.ApplyResources(this.txtTopoProfileAtHeelCC, "txtTopoProfileAtHeelCC");
			this.txtTopoProfileAtHeelCC.Name = "txtTopoProfileAtHeelCC";
			this.txtTopoProfileAtHeelCC.Tag = true;
			// 
			// txtTopoProfileAtHeelCV
			// 
			resources.ApplyResources(this.txtTopoProfileAtHeelCV, "txtTopoProfileAtHeelCV");
			this.txtTopoProfileAtHeelCV.Name = "txtTopoProfileAtHeelCV";
			this.txtTopoProfileAtHeelCV.Tag = true;
			// 
			// txtTopoProfileAtToeCC
			// 
			resources.ApplyResources(this.txtTopoProfileAtToeCC, "txtTopoProfileAtToeCC");
			this.txtTopoProfileAtToeCC.Name = "txtTopoProfileAtToeCC";
			this.txtTopoProfileAtToeCC.Tag = true;
			// 
			// txtTopoProfileAtToeCV
			// 
			resources.ApplyResources(this.txtTopoProfileAtToeCV, "txtTopoProfileAtToeCV");
			this.txtTopoProfileAtToeCV.Name = "txtTopoProfileAtToeCV";
			this.txtTopoProfileAtToeCV.Tag = true;
			// 
			// txtTopoLineAtRootCC
			// 
			resources.ApplyResources(this.txtTopoLineAtRootCC, "txtTopoLineAtRootCC");
			this.txtTopoLineAtRootCC.Name = "txtTopoLineAtRootCC";
			this.txtTopoLineAtRootCC.Tag = true;
			// 
			// txtTopoLineAtRootCV
			// 
			resources.ApplyResources(this.txtTopoLineAtRootCV, "txtTopoLineAtRootCV");
			this.txtTopoLineAtRootCV.Name = "txtTopoLineAtRootCV";
			this.txtTopoLineAtRootCV.Tag = true;
			// 
			// txtTopoLineAtFaceCC
			// 
			resources.ApplyResources(this.txtTopoLineAtFaceCC, "txtTopoLineAtFaceCC");
			this.txtTopoLineAtFaceCC.Name = "txtTopoLineAtFaceCC";
			this.txtTopoLineAtFaceCC.Tag = true;
			// 
			// txtTopoLineAtFaceCV
			// 
			resources.ApplyResources(this.txtTopoLineAtFaceCV, "txtTopoLineAtFaceCV");
			this.txtTopoLineAtFaceCV.Name = "txtTopoLineAtFaceCV";
			this.txtTopoLineAtFaceCV.Tag = true;
			// 
			// txtTopoTotalDevCC
			// 
			resources.ApplyResources(this.txtTopoTotalDevCC, "txtTopoTotalDevCC");
			this.txtTopoTotalDevCC.Name = "txtTopoTotalDevCC";
			this.txtTopoTotalDevCC.Tag = true;
			// 
			// txtTopoTotalDevCV
			// 
			resources.ApplyResources(this.txtTopoTotalDevCV, "txtTopoTotalDevCV");
			this.txtTopoTotalDevCV.Name = "txtTopoTotalDevCV";
			this.txtTopoTotalDevCV.Tag = true;
			// 
			// lblTopoProfileAtHeel
			// 
			resources.ApplyResources(this.lblTopoProfileAtHeel, "lblTopoProfileAtHeel");
			this.lblTopoProfileAtHeel.Name = "lblTopoProfileAtHeel";
			// 
			// lblProfileAtToe
			// 
			resources.ApplyResources(this.lblProfileAtToe, "lblProfileAtToe");
			this.lblProfileAtToe.Name = "lblProfileAtToe";
			// 
			// lblTopoLineAtRoot
			// 
			resources.ApplyResources(this.lblTopoLineAtRoot, "lblTopoLineAtRoot");
			this.lblTopoLineAtRoot.Name = "lblTopoLineAtRoot";
			// 
			// lblTopoLineAtFace
			// 
			resources.ApplyResources(this.lblTopoLineAtFace, "lblTopoLineAtFace");
			this.lblTopoLineAtFace.Name = "lblTopoLineAtFace";
			// 
			// lblTopoTotalDev
			// 
			resources.ApplyResources(this.lblTopoTotalDev, "lblTopoTotalDev");
			this.lblTopoTotalDev.Name = "lblTopoTotalDev";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// grpTopographMeas
			// 
			this.grpTopographMeas.Controls.Add(this.numTopoTeethNum);
			this.grpTopographMeas.Controls.Add(this.lblTopoMeasTeethNumber);
			this.grpTopographMeas.Controls.Add(this.txtTopoMeasTeethNum);
			this.grpTopographMeas.Controls.Add(this.cboTopoMeasFlankSel);
			this.grpTopographMeas.Controls.Add(this.lblTopoMeasTeethNum);
			this.grpTopographMeas.Controls.Add(this.lblTopoMeasFlankSel);
			resources.ApplyResources(this.grpTopographMeas, "grpTopographMeas");
			this.grpTopographMeas.Name = "grpTopographMeas";
			this.grpTopographMeas.TabStop = false;
			// 
			// numTopoTeethNum
			// 
			resources.ApplyResources(this.numTopoTeethNum, "numTopoTeethNum");
			this.numTopoTeethNum.Name = "numTopoTeethNum";
			this.numTopoTeethNum.Tag = "false";
			this.numTopoTeethNum.ValueChanged += new System.EventHandler(this.numTopoTeethNum_ValueChanged);
			// 
			// lblTopoMeasTeethNumber
			// 
			resources.ApplyResources(this.lblTopoMeasTeethNumber, "lblTopoMeasTeethNumber");
			this.lblTopoMeasTeethNumber.Name = "lblTopoMeasTeethNumber";
			// 
			// txtTopoMeasTeethNum
			// 
			resources.ApplyResources(this.txtTopoMeasTeethNum, "txtTopoMeasTeethNum");
			this.txtTopoMeasTeethNum.Name = "txtTopoMeasTeethNum";
			this.txtTopoMeasTeethNum.Tag = true;
			// 
			// cboTopoMeasFlankSel
			// 
			this.cboTopoMeasFlankSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboTopoMeasFlankSel, "cboTopoMeasFlankSel");
			this.cboTopoMeasFlankSel.Items.AddRange(new object[] {
            resources.GetString("cboTopoMeasFlankSel.Items"),
            resources.GetString("cboTopoMeasFlankSel.Items1"),
            resources.GetString("cboTopoMeasFlankSel.Items2")});
			this.cboTopoMeasFlankSel.Name = "cboTopoMeasFlankSel";
			// 
			// lblTopoMeasTeethNum
			// 
			resources.ApplyResources(this.lblTopoMeasTeethNum, "lblTopoMeasTeethNum");
			this.lblTopoMeasTeethNum.Name = "lblTopoMeasTeethNum";
			// 
			// lblTopoMeasFlankSel
			// 
			resources.ApplyResources(this.lblTopoMeasFlankSel, "lblTopoMeasFlankSel");
			this.lblTopoMeasFlankSel.Name = "lblTopoMeasFlankSel";
			// 
			// tabPageMasterFlank
			// 
			this.tabPageMasterFlank.Controls.Add(this.btnMasterFlankGleasonFileSave);
			this.tabPageMasterFlank.Controls.Add(this.txtMasterFlankGleasonFileName);
			this.tabPageMasterFlank.Controls.Add(this.lblSaveGleasonFile);
			this.tabPageMasterFlank.Controls.Add(this.grpFlankConvex);
			this.tabPageMasterFlank.Controls.Add(this.grpFlankConcave);
			this.tabPageMasterFlank.Controls.Add(this.lblTeethNumbers);
			this.tabPageMasterFlank.Controls.Add(this.cboMasterFlankSelection);
			this.tabPageMasterFlank.Controls.Add(this.lblFlankSelection);
			this.tabPageMasterFlank.Controls.Add(this.txtMasterFlankTeethNumbers);
			resources.ApplyResources(this.tabPageMasterFlank, "tabPageMasterFlank");
			this.tabPageMasterFlank.Name = "tabPageMasterFlank";
			this.tabPageMasterFlank.UseVisualStyleBackColor = true;
			// 
			// btnMasterFlankGleasonFileSave
			// 
			resources.ApplyResources(this.btnMasterFlankGleasonFileSave, "btnMasterFlankGleasonFileSave");
			this.btnMasterFlankGleasonFileSave.Name = "btnMasterFlankGleasonFileSave";
			// 
			// txtMasterFlankGleasonFileName
			// 
			resources.ApplyResources(this.txtMasterFlankGleasonFileName, "txtMasterFlankGleasonFileName");
			this.txtMasterFlankGleasonFileName.Name = "txtMasterFlankGleasonFileName";
			this.txtMasterFlankGleasonFileName.Tag = false;
			// 
			// lblSaveGleasonFile
			// 
			resources.ApplyResources(this.lblSaveGleasonFile, "lblSaveGleasonFile");
			this.lblSaveGleasonFile.Name = "lblSaveGleasonFile";
			// 
			// grpFlankConvex
			// 
			this.grpFlankConvex.Controls.Add(this.txtMasterFlankCVLineIndex);
			this.grpFlankConvex.Controls.Add(this.lblMasterFlankCVLineIndex);
			this.grpFlankConvex.Controls.Add(this.txtMasterFlankCVColIndex);
			this.grpFlankConvex.Controls.Add(this.lblMasterFlankCVColIndex);
			this.grpFlankConvex.Controls.Add(this.txtMasterFlankCVLineNum);
			this.grpFlankConvex.Controls.Add(this.lblMasterFlankCVLineNum);
			this.grpFlankConvex.Controls.Add(this.txtMasterFlankCVColNum);
			this.grpFlankConvex.Controls.Add(this.lblMasterFlankCVColNum);
			resources.ApplyResources(this.grpFlankConvex, "grpFlankConvex");
			this.grpFlankConvex.Name = "grpFlankConvex";
			this.grpFlankConvex.TabStop = false;
			// 
			// txtMasterFlankCVLineIndex
			// 
			resources.ApplyResources(this.txtMasterFlankCVLineIndex, "txtMasterFlankCVLineIndex");
			this.txtMasterFlankCVLineIndex.Name = "txtMasterFlankCVLineIndex";
			this.txtMasterFlankCVLineIndex.Tag = true;
			// 
			// lblMasterFlankCVLineIndex
			// 
			resources.ApplyResources(this.lblMasterFlankCVLineIndex, "lblMasterFlankCVLineIndex");
			this.lblMasterFlankCVLineIndex.Name = "lblMasterFlankCVLineIndex";
			// 
			// txtMasterFlankCVColIndex
			// 
			resources.ApplyResources(this.txtMasterFlankCVColIndex, "txtMasterFlankCVColIndex");
			this.txtMasterFlankCVColIndex.Name = "txtMasterFlankCVColIndex";
			this.txtMasterFlankCVColIndex.Tag = true;
			// 
			// lblMasterFlankCVColIndex
			// 
			resources.ApplyResources(this.lblMasterFlankCVColIndex, "lblMasterFlankCVColIndex");
			this.lblMasterFlankCVColIndex.Name = "lblMasterFlankCVColIndex";
			// 
			// txtMasterFlankCVLineNum
			// 
			resources.ApplyResources(this.txtMasterFlankCVLineNum, "txtMasterFlankCVLineNum");
			this.txtMasterFlankCVLineNum.Name = "txtMasterFlankCVLineNum";
			this.txtMasterFlankCVLineNum.Tag = true;
			// 
			// lblMasterFlankCVLineNum
			// 
			resources.ApplyResources(this.lblMasterFlankCVLineNum, "lblMasterFlankCVLineNum");
			this.lblMasterFlankCVLineNum.Name = "lblMasterFlankCVLineNum";
			// 
			// txtMasterFlankCVColNum
			// 
			resources.ApplyResources(this.txtMasterFlankCVColNum, "txtMasterFlankCVColNum");
			this.txtMasterFlankCVColNum.Name = "txtMasterFlankCVColNum";
			this.txtMasterFlankCVColNum.Tag = true;
			// 
			// lblMasterFlankCVColNum
			// 
			resources.ApplyResources(this.lblMasterFlankCVColNum, "lblMasterFlankCVColNum");
			this.lblMasterFlankCVColNum.Name = "lblMasterFlankCVColNum";
			// 
			// grpFlankConcave
			// 
			this.grpFlankConcave.Controls.Add(this.txtlMasterFlankCCLineIndex);
			this.grpFlankConcave.Controls.Add(this.lblMasterFlankCCLineIndex);
			this.grpFlankConcave.Controls.Add(this.txtlMasterFlankCCColIndex);
			this.grpFlankConcave.Controls.Add(this.lbllMasterFlankCCColIndex);
			this.grpFlankConcave.Controls.Add(this.txtMasterFlankCCLineNum);
			this.grpFlankConcave.Controls.Add(this.lblMasterFlankCCLineNum);
			this.grpFlankConcave.Controls.Add(this.txtMasterFlankCCColNum);
			this.grpFlankConcave.Controls.Add(this.lblMasterFlankCCColNum);
			resources.ApplyResources(this.grpFlankConcave, "grpFlankConcave");
			this.grpFlankConcave.Name = "grpFlankConcave";
			this.grpFlankConcave.TabStop = false;
			// 
			// txtlMasterFlankCCLineIndex
			// 
			resources.ApplyResources(this.txtlMasterFlankCCLineIndex, "txtlMasterFlankCCLineIndex");
			this.txtlMasterFlankCCLineIndex.Name = "txtlMasterFlankCCLineIndex";
			this.txtlMasterFlankCCLineIndex.Tag = true;
			// 
			// lblMasterFlankCCLineIndex
			// 
			resources.ApplyResources(this.lblMasterFlankCCLineIndex, "lblMasterFlankCCLineIndex");
			this.lblMasterFlankCCLineIndex.Name = "lblMasterFlankCCLineIndex";
			// 
			// txtlMasterFlankCCColIndex
			// 
			resources.ApplyResources(this.txtlMasterFlankCCColIndex, "txtlMasterFlankCCColIndex");
			this.txtlMasterFlankCCColIndex.Name = "txtlMasterFlankCCColIndex";
			this.txtlMasterFlankCCColIndex.Tag = true;
			// 
			// lbllMasterFlankCCColIndex
			// 
			resources.ApplyResources(this.lbllMasterFlankCCColIndex, "lbllMasterFlankCCColIndex");
			this.lbllMasterFlankCCColIndex.Name = "lbllMasterFlankCCColIndex";
			// 
			// txtMasterFlankCCLineNum
			// 
			resources.ApplyResources(this.txtMasterFlankCCLineNum, "txtMasterFlankCCLineNum");
			this.txtMasterFlankCCLineNum.Name = "txtMasterFlankCCLineNum";
			this.txtMasterFlankCCLineNum.Tag = true;
			// 
			// lblMasterFlankCCLineNum
			// 
			resources.ApplyResources(this.lblMasterFlankCCLineNum, "lblMasterFlankCCLineNum");
			this.lblMasterFlankCCLineNum.Name = "lblMasterFlankCCLineNum";
			// 
			// txtMasterFlankCCColNum
			// 
			resources.ApplyResources(this.txtMasterFlankCCColNum, "txtMasterFlankCCColNum");
			this.txtMasterFlankCCColNum.Name = "txtMasterFlankCCColNum";
			this.txtMasterFlankCCColNum.Tag = true;
			// 
			// lblMasterFlankCCColNum
			// 
			resources.ApplyResources(this.lblMasterFlankCCColNum, "lblMasterFlankCCColNum");
			this.lblMasterFlankCCColNum.Name = "lblMasterFlankCCColNum";
			// 
			// lblTeethNumbers
			// 
			resources.ApplyResources(this.lblTeethNumbers, "lblTeethNumbers");
			this.lblTeethNumbers.Name = "lblTeethNumbers";
			// 
			// cboMasterFlankSelection
			// 
			this.cboMasterFlankSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboMasterFlankSelection, "cboMasterFlankSelection");
			this.cboMasterFlankSelection.Items.AddRange(new object[] {
            resources.GetString("cboMasterFlankSelection.Items"),
            resources.GetString("cboMasterFlankSelection.Items1"),
            resources.GetString("cboMasterFlankSelection.Items2")});
			this.cboMasterFlankSelection.Name = "cboMasterFlankSelection";
			// 
			// lblFlankSelection
			// 
			resources.ApplyResources(this.lblFlankSelection, "lblFlankSelection");
			this.lblFlankSelection.Name = "lblFlankSelection";
			// 
			// txtMasterFlankTeethNumbers
			// 
			resources.ApplyResources(this.txtMasterFlankTeethNumbers, "txtMasterFlankTeethNumbers");
			this.txtMasterFlankTeethNumbers.Name = "txtMasterFlankTeethNumbers";
			this.txtMasterFlankTeethNumbers.Tag = true;
			// 
			// tabPageAnalysis
			// 
			this.tabPageAnalysis.Controls.Add(this.grpPlotInformation);
			resources.ApplyResources(this.tabPageAnalysis, "tabPageAnalysis");
			this.tabPageAnalysis.Name = "tabPageAnalysis";
			this.tabPageAnalysis.UseVisualStyleBackColor = true;
			// 
			// grpPlotInformation
			// 
			this.grpPlotInformation.Controls.Add(this.txtDateTime);
			this.grpPlotInformation.Controls.Add(this.lblDateTime);
			this.grpPlotInformation.Controls.Add(this.txtMachineID);
			this.grpPlotInformation.Controls.Add(this.lblMachineID);
			this.grpPlotInformation.Controls.Add(this.txtInspector);
			this.grpPlotInformation.Controls.Add(this.lblInspector);
			this.grpPlotInformation.Controls.Add(this.txtSerialNumber);
			this.grpPlotInformation.Controls.Add(this.txtNotation);
			this.grpPlotInformation.Controls.Add(this.lblNotation);
			this.grpPlotInformation.Controls.Add(this.txtPartNumber);
			this.grpPlotInformation.Controls.Add(this.lblPartNumber);
			this.grpPlotInformation.Controls.Add(this.lblSerialNumber);
			resources.ApplyResources(this.grpPlotInformation, "grpPlotInformation");
			this.grpPlotInformation.Name = "grpPlotInformation";
			this.grpPlotInformation.TabStop = false;
			// 
			// txtDateTime
			// 
			resources.ApplyResources(this.txtDateTime, "txtDateTime");
			this.txtDateTime.Name = "txtDateTime";
			this.txtDateTime.ReadOnly = true;
			// 
			// lblDateTime
			// 
			resources.ApplyResources(this.lblDateTime, "lblDateTime");
			this.lblDateTime.Name = "lblDateTime";
			// 
			// txtMachineID
			// 
			resources.ApplyResources(this.txtMachineID, "txtMachineID");
			this.txtMachineID.Name = "txtMachineID";
			// 
			// lblMachineID
			// 
			resources.ApplyResources(this.lblMachineID, "lblMachineID");
			this.lblMachineID.Name = "lblMachineID";
			// 
			// txtInspector
			// 
			resources.ApplyResources(this.txtInspector, "txtInspector");
			this.txtInspector.Name = "txtInspector";
			// 
			// lblInspector
			// 
			resources.ApplyResources(this.lblInspector, "lblInspector");
			this.lblInspector.Name = "lblInspector";
			// 
			// txtSerialNumber
			// 
			resources.ApplyResources(this.txtSerialNumber, "txtSerialNumber");
			this.txtSerialNumber.Name = "txtSerialNumber";
			// 
			// txtNotation
			// 
			resources.ApplyResources(this.txtNotation, "txtNotation");
			this.txtNotation.Name = "txtNotation";
			// 
			// lblNotation
			// 
			resources.ApplyResources(this.lblNotation, "lblNotation");
			this.lblNotation.Name = "lblNotation";
			// 
			// txtPartNumber
			// 
			resources.ApplyResources(this.txtPartNumber, "txtPartNumber");
			this.txtPartNumber.Name = "txtPartNumber";
			// 
			// lblPartNumber
			// 
			resources.ApplyResources(this.lblPartNumber, "lblPartNumber");
			this.lblPartNumber.Name = "lblPartNumber";
			// 
			// lblSerialNumber
			// 
			resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
			this.lblSerialNumber.Name = "lblSerialNumber";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grpDelLineMasterFlank
			// 
			this.grpDelLineMasterFlank.Controls.Add(this.lblTopoDelOnFace);
			this.grpDelLineMasterFlank.Controls.Add(this.txtTopoDelOnFace);
			this.grpDelLineMasterFlank.Controls.Add(this.lblTopoDelOnRoot);
			this.grpDelLineMasterFlank.Controls.Add(this.txtTopoDelOnRoot);
			this.grpDelLineMasterFlank.Controls.Add(this.lblTopoDelInside);
			this.grpDelLineMasterFlank.Controls.Add(this.lblTopoDelOutside);
			this.grpDelLineMasterFlank.Controls.Add(this.txtTopoDelOnToe);
			this.grpDelLineMasterFlank.Controls.Add(this.txtTopoDelOnHeel);
			resources.ApplyResources(this.grpDelLineMasterFlank, "grpDelLineMasterFlank");
			this.grpDelLineMasterFlank.Name = "grpDelLineMasterFlank";
			this.grpDelLineMasterFlank.TabStop = false;
			// 
			// lblTopoDelOnFace
			// 
			resources.ApplyResources(this.lblTopoDelOnFace, "lblTopoDelOnFace");
			this.lblTopoDelOnFace.Name = "lblTopoDelOnFace";
			// 
			// txtTopoDelOnFace
			// 
			resources.ApplyResources(this.txtTopoDelOnFace, "txtTopoDelOnFace");
			this.txtTopoDelOnFace.Name = "txtTopoDelOnFace";
			this.txtTopoDelOnFace.Tag = true;
			// 
			// lblTopoDelOnRoot
			// 
			resources.ApplyResources(this.lblTopoDelOnRoot, "lblTopoDelOnRoot");
			this.lblTopoDelOnRoot.Name = "lblTopoDelOnRoot";
			// 
			// txtTopoDelOnRoot
			// 
			resources.ApplyResources(this.txtTopoDelOnRoot, "txtTopoDelOnRoot");
			this.txtTopoDelOnRoot.Name = "txtTopoDelOnRoot";
			this.txtTopoDelOnRoot.Tag = true;
			// 
			// lblTopoDelInside
			// 
			resources.ApplyResources(this.lblTopoDelInside, "lblTopoDelInside");
			this.lblTopoDelInside.Name = "lblTopoDelInside";
			// 
			// lblTopoDelOutside
			// 
			resources.ApplyResources(this.lblTopoDelOutside, "lblTopoDelOutside");
			this.lblTopoDelOutside.Name = "lblTopoDelOutside";
			// 
			// txtTopoDelOnToe
			// 
			resources.ApplyResources(this.txtTopoDelOnToe, "txtTopoDelOnToe");
			this.txtTopoDelOnToe.Name = "txtTopoDelOnToe";
			this.txtTopoDelOnToe.Tag = true;
			// 
			// txtTopoDelOnHeel
			// 
			resources.ApplyResources(this.txtTopoDelOnHeel, "txtTopoDelOnHeel");
			this.txtTopoDelOnHeel.Name = "txtTopoDelOnHeel";
			this.txtTopoDelOnHeel.Tag = true;
			// 
			// chkTopoDelLine
			// 
			resources.ApplyResources(this.chkTopoDelLine, "chkTopoDelLine");
			this.chkTopoDelLine.Name = "chkTopoDelLine";
			// 
			// txtTopoTeethNumber
			// 
			resources.ApplyResources(this.txtTopoTeethNumber, "txtTopoTeethNumber");
			this.txtTopoTeethNumber.Name = "txtTopoTeethNumber";
			this.txtTopoTeethNumber.Tag = true;
			// 
			// lblTopoTeethNumber
			// 
			resources.ApplyResources(this.lblTopoTeethNumber, "lblTopoTeethNumber");
			this.lblTopoTeethNumber.Name = "lblTopoTeethNumber";
			// 
			// cboTopoFlankSelection
			// 
			this.cboTopoFlankSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboTopoFlankSelection, "cboTopoFlankSelection");
			this.cboTopoFlankSelection.Items.AddRange(new object[] {
            resources.GetString("cboTopoFlankSelection.Items"),
            resources.GetString("cboTopoFlankSelection.Items1"),
            resources.GetString("cboTopoFlankSelection.Items2")});
			this.cboTopoFlankSelection.Name = "cboTopoFlankSelection";
			// 
			// lblTopoFlankSelection
			// 
			resources.ApplyResources(this.lblTopoFlankSelection, "lblTopoFlankSelection");
			this.lblTopoFlankSelection.Name = "lblTopoFlankSelection";
			// 
			// txtTopoEvalPlotMagn
			// 
			resources.ApplyResources(this.txtTopoEvalPlotMagn, "txtTopoEvalPlotMagn");
			this.txtTopoEvalPlotMagn.Name = "txtTopoEvalPlotMagn";
			this.txtTopoEvalPlotMagn.Tag = true;
			// 
			// lblTopoEvalPlotMagn
			// 
			resources.ApplyResources(this.lblTopoEvalPlotMagn, "lblTopoEvalPlotMagn");
			this.lblTopoEvalPlotMagn.Name = "lblTopoEvalPlotMagn";
			// 
			// grpTopoTol
			// 
			this.grpTopoTol.Controls.Add(this.txtTopoTolProfileAtHeelCC);
			this.grpTopoTol.Controls.Add(this.txtTopoTolProfileAtHeelCV);
			this.grpTopoTol.Controls.Add(this.txtTopoTolProfileAtToeCC);
			this.grpTopoTol.Controls.Add(this.txtTopoTolProfileAtToeCV);
			this.grpTopoTol.Controls.Add(this.txtTopoTolLineAtRootCC);
			this.grpTopoTol.Controls.Add(this.txtTopoTolLineAtRootCV);
			this.grpTopoTol.Controls.Add(this.txtTopoTolLineAtFaceCC);
			this.grpTopoTol.Controls.Add(this.txtTopoTolLineAtFaceCV);
			this.grpTopoTol.Controls.Add(this.txtTopoTolTotalDevCC);
			this.grpTopoTol.Controls.Add(this.lblTopoTolProfileAtHeel);
			this.grpTopoTol.Controls.Add(this.lblTopoTolProfileAtToe);
			this.grpTopoTol.Controls.Add(this.lblTopoTolLineAtRoot);
			this.grpTopoTol.Controls.Add(this.lblTopoTolLineAtFace);
			this.grpTopoTol.Controls.Add(this.lblTopoTolTotalDev);
			this.grpTopoTol.Controls.Add(this.txtTopoTolTotalDevCV);
			this.grpTopoTol.Controls.Add(this.lblTopoTolCV);
			this.grpTopoTol.Controls.Add(this.lblTopoTolCC);
			resources.ApplyResources(this.grpTopoTol, "grpTopoTol");
			this.grpTopoTol.Name = "grpTopoTol";
			this.grpTopoTol.TabStop = false;
			// 
			// txtTopoTolProfileAtHeelCC
			// 
			resources.ApplyResources(this.txtTopoTolProfileAtHeelCC, "txtTopoTolProfileAtHeelCC");
			this.txtTopoTolProfileAtHeelCC.Name = "txtTopoTolProfileAtHeelCC";
			this.txtTopoTolProfileAtHeelCC.Tag = true;
			// 
			// txtTopoTolProfileAtHeelCV
			// 
			resources.ApplyResources(this.txtTopoTolProfileAtHeelCV, "txtTopoTolProfileAtHeelCV");
			this.txtTopoTolProfileAtHeelCV.Name = "txtTopoTolProfileAtHeelCV";
			this.txtTopoTolProfileAtHeelCV.Tag = true;
			// 
			// txtTopoTolProfileAtToeCC
			// 
			resources.ApplyResources(this.txtTopoTolProfileAtToeCC, "txtTopoTolProfileAtToeCC");
			this.txtTopoTolProfileAtToeCC.Name = "txtTopoTolProfileAtToeCC";
			this.txtTopoTolProfileAtToeCC.Tag = true;
			// 
			// txtTopoTolProfileAtToeCV
			// 
			resources.ApplyResources(this.txtTopoTolProfileAtToeCV, "txtTopoTolProfileAtToeCV");
			this.txtTopoTolProfileAtToeCV.Name = "txtTopoTolProfileAtToeCV";
			this.txtTopoTolProfileAtToeCV.Tag = true;
			// 
			// txtTopoTolLineAtRootCC
			// 
			resources.ApplyResources(this.txtTopoTolLineAtRootCC, "txtTopoTolLineAtRootCC");
			this.txtTopoTolLineAtRootCC.Name = "txtTopoTolLineAtRootCC";
			this.txtTopoTolLineAtRootCC.Tag = true;
			// 
			// txtTopoTolLineAtRootCV
			// 
			resources.ApplyResources(this.txtTopoTolLineAtRootCV, "txtTopoTolLineAtRootCV");
			this.txtTopoTolLineAtRootCV.Name = "txtTopoTolLineAtRootCV";
			this.txtTopoTolLineAtRootCV.Tag = true;
			// 
			// txtTopoTolLineAtFaceCC
			// 
			resources.ApplyResources(this.txtTopoTolLineAtFaceCC, "txtTopoTolLineAtFaceCC");
			this.txtTopoTolLineAtFaceCC.Name = "txtTopoTolLineAtFaceCC";
			this.txtTopoTolLineAtFaceCC.Tag = true;
			// 
			// txtTopoTolLineAtFaceCV
			// 
			resources.ApplyResources(this.txtTopoTolLineAtFaceCV, "txtTopoTolLineAtFaceCV");
			this.txtTopoTolLineAtFaceCV.Name = "txtTopoTolLineAtFaceCV";
			this.txtTopoTolLineAtFaceCV.Tag = true;
			// 
			// txtTopoTolTotalDevCC
			// 
			resources.ApplyResources(this.txtTopoTolTotalDevCC, "txtTopoTolTotalDevCC");
			this.txtTopoTolTotalDevCC.Name = "txtTopoTolTotalDevCC";
			this.txtTopoTolTotalDevCC.Tag = true;
			// 
			// lblTopoTolProfileAtHeel
			// 
			resources.ApplyResources(this.lblTopoTolProfileAtHeel, "lblTopoTolProfileAtHeel");
			this.lblTopoTolProfileAtHeel.Name = "lblTopoTolProfileAtHeel";
			// 
			// lblTopoTolProfileAtToe
			// 
			resources.ApplyResources(this.lblTopoTolProfileAtToe, "lblTopoTolProfileAtToe");
			this.lblTopoTolProfileAtToe.Name = "lblTopoTolProfileAtToe";
			// 
			// lblTopoTolLineAtRoot
			// 
			resources.ApplyResources(this.lblTopoTolLineAtRoot, "lblTopoTolLineAtRoot");
			this.lblTopoTolLineAtRoot.Name = "lblTopoTolLineAtRoot";
			// 
			// lblTopoTolLineAtFace
			// 
			resources.ApplyResources(this.lblTopoTolLineAtFace, "lblTopoTolLineAtFace");
			this.lblTopoTolLineAtFace.Name = "lblTopoTolLineAtFace";
			// 
			// lblTopoTolTotalDev
			// 
			resources.ApplyResources(this.lblTopoTolTotalDev, "lblTopoTolTotalDev");
			this.lblTopoTolTotalDev.Name = "lblTopoTolTotalDev";
			// 
			// txtTopoTolTotalDevCV
			// 
			resources.ApplyResources(this.txtTopoTolTotalDevCV, "txtTopoTolTotalDevCV");
			this.txtTopoTolTotalDevCV.Name = "txtTopoTolTotalDevCV";
			this.txtTopoTolTotalDevCV.Tag = true;
			// 
			// lblTopoTolCV
			// 
			resources.ApplyResources(this.lblTopoTolCV, "lblTopoTolCV");
			this.lblTopoTolCV.Name = "lblTopoTolCV";
			// 
			// lblTopoTolCC
			// 
			resources.ApplyResources(this.lblTopoTolCC, "lblTopoTolCC");
			this.lblTopoTolCC.Name = "lblTopoTolCC";
			// 
			// txtMasterLineRefPointConvex
			// 
			resources.ApplyResources(this.txtMasterLineRefPointConvex, "txtMasterLineRefPointConvex");
			this.txtMasterLineRefPointConvex.Name = "txtMasterLineRefPointConvex";
			this.txtMasterLineRefPointConvex.Tag = true;
			// 
			// lblLineRefPointConvex
			// 
			resources.ApplyResources(this.lblLineRefPointConvex, "lblLineRefPointConvex");
			this.lblLineRefPointConvex.Name = "lblLineRefPointConvex";
			// 
			// txtMasterColumnRefPointConvex
			// 
			resources.ApplyResources(this.txtMasterColumnRefPointConvex, "txtMasterColumnRefPointConvex");
			this.txtMasterColumnRefPointConvex.Name = "txtMasterColumnRefPointConvex";
			this.txtMasterColumnRefPointConvex.Tag = true;
			// 
			// lblColumnRefPointConvex
			// 
			resources.ApplyResources(this.lblColumnRefPointConvex, "lblColumnRefPointConvex");
			this.lblColumnRefPointConvex.Name = "lblColumnRefPointConvex";
			// 
			// txtMasterLinesNumConvex
			// 
			resources.ApplyResources(this.txtMasterLinesNumConvex, "txtMasterLinesNumConvex");
			this.txtMasterLinesNumConvex.Name = "txtMasterLinesNumConvex";
			this.txtMasterLinesNumConvex.Tag = true;
			// 
			// lblMasterLinesNumConvex
			// 
			resources.ApplyResources(this.lblMasterLinesNumConvex, "lblMasterLinesNumConvex");
			this.lblMasterLinesNumConvex.Name = "lblMasterLinesNumConvex";
			// 
			// txtMasterColumnsNumConvex
			// 
			resources.ApplyResources(this.txtMasterColumnsNumConvex, "txtMasterColumnsNumConvex");
			this.txtMasterColumnsNumConvex.Name = "txtMasterColumnsNumConvex";
			this.txtMasterColumnsNumConvex.Tag = true;
			// 
			// lblMasterColumnsNumConvex
			// 
			resources.ApplyResources(this.lblMasterColumnsNumConvex, "lblMasterColumnsNumConvex");
			this.lblMasterColumnsNumConvex.Name = "lblMasterColumnsNumConvex";
			// 
			// txtMasterLineRefPointConcave
			// 
			resources.ApplyResources(this.txtMasterLineRefPointConcave, "txtMasterLineRefPointConcave");
			this.txtMasterLineRefPointConcave.Name = "txtMasterLineRefPointConcave";
			this.txtMasterLineRefPointConcave.Tag = true;
			// 
			// lblLineRefPointConcave
			// 
			resources.ApplyResources(this.lblLineRefPointConcave, "lblLineRefPointConcave");
			this.lblLineRefPointConcave.Name = "lblLineRefPointConcave";
			// 
			// txtMasterColumnRefPointConcave
			// 
			resources.ApplyResources(this.txtMasterColumnRefPointConcave, "txtMasterColumnRefPointConcave");
			this.txtMasterColumnRefPointConcave.Name = "txtMasterColumnRefPointConcave";
			this.txtMasterColumnRefPointConcave.Tag = true;
			// 
			// lblColumnRefPointConcave
			// 
			resources.ApplyResources(this.lblColumnRefPointConcave, "lblColumnRefPointConcave");
			this.lblColumnRefPointConcave.Name = "lblColumnRefPointConcave";
			// 
			// txtMasterLinesNumConcave
			// 
			resources.ApplyResources(this.txtMasterLinesNumConcave, "txtMasterLinesNumConcave");
			this.txtMasterLinesNumConcave.Name = "txtMasterLinesNumConcave";
			this.txtMasterLinesNumConcave.Tag = true;
			// 
			// lblMasterLinesNumConcave
			// 
			resources.ApplyResources(this.lblMasterLinesNumConcave, "lblMasterLinesNumConcave");
			this.lblMasterLinesNumConcave.Name = "lblMasterLinesNumConcave";
			// 
			// txtMasterColumnsNumConcave
			// 
			resources.ApplyResources(this.txtMasterColumnsNumConcave, "txtMasterColumnsNumConcave");
			this.txtMasterColumnsNumConcave.Name = "txtMasterColumnsNumConcave";
			this.txtMasterColumnsNumConcave.Tag = true;
			// 
			// lblMasterColumnsNumConcave
			// 
			resources.ApplyResources(this.lblMasterColumnsNumConcave, "lblMasterColumnsNumConcave");
			this.lblMasterColumnsNumConcave.Name = "lblMasterColumnsNumConcave";
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// FormGearParams
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tabCtrlParams);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGearParams";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormBevelParams_Load);
			this.tabCtrlParams.ResumeLayout(false);
			this.tabPageBasicParameters.ResumeLayout(false);
			this.tabPageBasicParameters.PerformLayout();
			this.grpQualStandard.ResumeLayout(false);
			this.grpQualStandard.PerformLayout();
			this.grpPitchCone.ResumeLayout(false);
			this.grpPitchCone.PerformLayout();
			this.grpFaceCone.ResumeLayout(false);
			this.grpFaceCone.PerformLayout();
			this.grpRootCone.ResumeLayout(false);
			this.grpRootCone.PerformLayout();
			this.tabPagePitch.ResumeLayout(false);
			this.grpPitchEval.ResumeLayout(false);
			this.grpPitchEval.PerformLayout();
			this.grpPitchEvalTol.ResumeLayout(false);
			this.grpPitchEvalTol.PerformLayout();
			this.grpPitchMeas.ResumeLayout(false);
			this.grpPitchMeas.PerformLayout();
			this.tabPageTopography.ResumeLayout(false);
			this.grpTopographEval.ResumeLayout(false);
			this.grpTopographEval.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.grpTopographMeas.ResumeLayout(false);
			this.grpTopographMeas.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTopoTeethNum)).EndInit();
			this.tabPageMasterFlank.ResumeLayout(false);
			this.tabPageMasterFlank.PerformLayout();
			this.grpFlankConvex.ResumeLayout(false);
			this.grpFlankConvex.PerformLayout();
			this.grpFlankConcave.ResumeLayout(false);
			this.grpFlankConcave.PerformLayout();
			this.tabPageAnalysis.ResumeLayout(false);
			this.grpPlotInformation.ResumeLayout(false);
			this.grpPlotInformation.PerformLayout();
			this.grpDelLineMasterFlank.ResumeLayout(false);
			this.grpDelLineMasterFlank.PerformLayout();
			this.grpTopoTol.ResumeLayout(false);
			this.grpTopoTol.PerformLayout();
			this.ResumeLayout(false);

		}


	}
}
