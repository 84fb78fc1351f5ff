/*
 * Lets the user pick which bevel-gear evaluations to run (topography, pitch), edit their
 * tolerances and plot magnification, and enter plot header text, then runs the analysis and builds
 * reports. Every handler reaches shared state by casting MdiParent to FormMain. That state
 * includes the analysis object evaBevel, the report server svrBevelReport and the flags
 * isPlotSvrLoading, isPlotSvrLoaded, isPlotSvrInited, isDirty and isAnalysisDlgOpened. Both
 * parameter buttons reuse FormGearParams with only one tab page left, and write values back only
 * after OK and a full parse check. OK copies the header text, runs CalcDev, then starts the report
 * server on a worker thread and waits for it before creating one report per checked item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear {
	/// <summary>
	/// FormAnalysis Class.
	/// PURPOSE:
	/// - User interface.
	/// - Create report document.
	/// FUNCTION:
	/// - User can set quality analysis parameters.
	/// </summary>
	public class FormAnalysis: System.Windows.Forms.Form
	{
		public Button btnPitchParams;
		public CheckBox chkTopograph;
		private GroupBox grpAnalysisOptions;
		private GroupBox grpPlotInformation;
		private Button btnOK;
		private Button btnCancel;
		private Label lblPartNumber;
		public TextBox txtProgNumber;
		private Label lblNotation;
		public TextBox txtNotation;
		public TextBox txtSerialNumber;
		private Label lblSerialNumber;
		private Label lblInspector;
		public TextBox txtInspector;
		private Label lblMachineID;
		public TextBox txtMachineID;
		private Label lblDateTime;
		public TextBox txtDateTime;
		private Label lblDisplayPrint;
		public ComboBox cboDisplayPrint;
		public Button btnTopographParams;
		public CheckBox chkPitch;
		public TextBox txtPartMachineNo;
		private Label lblPartMachineNo;
		public TextBox txtDrawingNo;
		private Label lblDrawingNo;
		/// <summary>
		/// Stays null because InitializeComponent adds nothing to it; Dispose checks for null
		/// before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public CheckBox chkProfile;
		public CheckBox chkFlankLine;
		
		#region Form Initialization
		/// <summary>
		/// The parent must be a FormMain: every handler casts MdiParent back to FormMain, and any
		/// other parent makes those casts throw InvalidCastException.
		/// </summary>
		public FormAnalysis(FormMain main) 
		{
			InitializeComponent();
			
			this.MdiParent = main;
		}	// FormAnalysis()
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAnalysis));
			this.grpAnalysisOptions = new System.Windows.Forms.GroupBox();
			this.btnTopographParams = new System.Windows.Forms.Button();
			this.chkTopograph = new System.Windows.Forms.CheckBox();
			this.btnPitchParams = new System.Windows.Forms.Button();
			this.chkPitch = new System.Windows.Forms.CheckBox();
			this.grpPlotInformation = new System.Windows.Forms.GroupBox();
			this.txtPartMachineNo = new System.Windows.Forms.TextBox();
			this.lblPartMachineNo = new System.Windows.Forms.Label();
			this.txtDrawingNo = new System.Windows.Forms.TextBox();
			this.lblDrawingNo = new System.Windows.Forms.Label();
			this.txtDateTime = new System.Windows.Forms.TextBox();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.txtMachineID = new System.Windows.Forms.TextBox();
			this.lblMachineID = new System.Windows.Forms.Label();
			this.txtInspector = new System.Windows.Forms.TextBox();
			this.lblInspector = new System.Windows.Forms.Label();
			this.txtSerialNumber = new System.Windows.Forms.TextBox();
			this.txtNotation = new System.Windows.Forms.TextBox();
			this.lblNotation = new System.Windows.Forms.Label();
			this.txtProgNumber = new System.Windows.Forms.TextBox();
			this.lblPartNumber = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDisplayPrint = new System.Windows.Forms.Label();
			this.cboDisplayPrint = new System.Windows.Forms.ComboBox();
			this.grpAnalysisOptions.SuspendLayout();
			this.grpPlotInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpAnalysisOptions
			// 
			this.grpAnalysisOptions.Controls.Add(this.btnTopographParams);
			this.grpAnalysisOptions.Controls.Add(this.chkTopograph);
			this.grpAnalysisOptions.Controls.Add(this.btnPitchParams);
			this.grpAnalysisOptions.Controls.Add(this.chkPitch);
			resources.ApplyResources(this.grpAnalysisOptions, "grpAnalysisOptions");
			this.grpAnalysisOptions.Name = "grpAnalysisOptions";
			this.grpAnalysisOptions.TabStop = false;
			// 
			// btnTopographParams
			// 
			resources.ApplyResources(this.btnTopographParams, "btnTopographParams");
			this.btnTopographParams.Name = "btnTopographParams";
			this.btnTopographParams.Click += new System.EventHandler(this.btnTopographParams_Click);
			// 
			// chkTopograph
			// 
			resources.ApplyResources(this.chkTopograph, "chkTopograph");
			this.chkTopograph.Name = "chkTopograph";
			this.chkTopograph.CheckedChanged += new System.EventHandler(this.chkTopograph_CheckedChanged);
			this.chkTopograph.Validating += new System.ComponentModel.CancelEventHandler(this.chkEvalItems_Validating);
			// 
			// btnPitchParams
			// 
			resources.ApplyResources(this.btnPitchParams, "btnPitchParams");
			this.btnPitchParams.Name = "btnPitchParams";
			this.btnPitchParams.Click += new System.EventHandler(this.btnPitchParams_Click);
			// 
			// chkPitch
			// 
			resources.ApplyResources(this.chkPitch, "chkPitch");
			this.chkPitch.Name = "chkPitch";
			this.chkPitch.CheckedChanged += new System.EventHandler(this.chkPitch_CheckedChanged);
			this.chkPitch.Validating += new System.ComponentModel.CancelEventHandler(this.chkEvalItems_Validating);
			// 
			// grpPlotInformation
			// 
			this.grpPlotInformation.Controls.Add(this.txtPartMachineNo);
			this.grpPlotInformation.Controls.Add(this.lblPartMachineNo);
			this.grpPlotInformation.Controls.Add(this.txtDrawingNo);
			this.grpPlotInformation.Controls.Add(this.lblDrawingNo);
			this.grpPlotInformation.Controls.Add(this.txtDateTime);
			this.grpPlotInformation.Controls.Add(this.lblDateTime);
			this.grpPlotInformation.Controls.Add(this.txtMachineID);
			this.grpPlotInformation.Controls.Add(this.lblMachineID);
			this.grpPlotInformation.Controls.Add(this.txtInspector);
			this.grpPlotInformation.Controls.Add(this.lblInspector);
			this.grpPlotInformation.Controls.Add(this.txtSerialNumber);
			this.grpPlotInformation.Controls.Add(this.txtNotation);
			this.grpPlotInformation.Controls.Add(this.lblNotation);
			this.grpPlotInformation.Controls.Add(this.txtProgNumber);
			this.grpPlotInformation.Controls.Add(this.lblPartNumber);
			this.grpPlotInformation.Controls.Add(this.lblSerialNumber);
			resources.ApplyResources(this.grpPlotInformation, "grpPlotInformation");
			this.grpPlotInformation.Name = "grpPlotInformation";
			this.grpPlotInformation.TabStop = false;
			// 
			// txtPartMachineNo
			// 
			resources.ApplyResources(this.txtPartMachineNo, "txtPartMachineNo");
			this.txtPartMachineNo.Name = "txtPartMachineNo";
			// 
			// lblPartMachineNo
			// 
			resources.ApplyResources(this.lblPartMachineNo, "lblPartMachineNo");
			this.lblPartMachineNo.Name = "lblPartMachineNo";
			// 
			// txtDrawingNo
			// 
			resources.ApplyResources(this.txtDrawingNo, "txtDrawingNo");
			this.txtDrawingNo.Name = "txtDrawingNo";
			// 
			// lblDrawingNo
			// 
			resources.ApplyResources(this.lblDrawingNo, "lblDrawingNo");
			this.lblDrawingNo.Name = "lblDrawingNo";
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
			// txtProgNumber
			// 
			resources.ApplyResources(this.txtProgNumber, "txtProgNumber");
			this.txtProgNumber.Name = "txtProgNumber";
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
			// lblDisplayPrint
			// 
			resources.ApplyResources(this.lblDisplayPrint, "lblDisplayPrint");
			this.lblDisplayPrint.Name = "lblDisplayPrint";
			// 
			// cboDisplayPrint
			// 
			this.cboDisplayPrint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboDisplayPrint, "cboDisplayPrint");
			this.cboDisplayPrint.Items.AddRange(new object[] {
																 resources.GetString("cboDisplayPrint.Items"),
																 resources.GetString("cboDisplayPrint.Items1")});
			this.cboDisplayPrint.Name = "cboDisplayPrint";
			// 
			// FormAnalysis
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cboDisplayPrint);
			this.Controls.Add(this.lblDisplayPrint);
			this.Controls.Add(this.grpAnalysisOptions);
			this.Controls.Add(this.grpPlotInformation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAnalysis";
			this.grpAnalysisOptions.ResumeLayout(false);
			this.grpPlotInformation.ResumeLayout(false);
			this.grpPlotInformation.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		
		/// <summary>
		/// True when the plot magnification reads as an integer and every tolerance as a number.
		/// </summary>
		private static bool ParsesAll(string magnification, params string[] tolerances)
		{
			int    magn;
			double val;
			// The magnification must be a whole number in int range, so "2.5", "" or "99999999999"
			// all fail here.
			bool   valid = int.TryParse(magnification, out magn);
			foreach (string s in tolerances)
			{
				// Once valid is false, && short-circuits and the remaining strings are not parsed.
				// For ("3", "0.02", "x", "0.01") the results are true, true, false, so the method
				// returns false. With no tolerances the result is the magnification check alone.
				valid = valid && double.TryParse(s, out val);
			}
			return valid;
		}

		private void btnTopographParams_Click(object sender, System.EventArgs e)
		{
			FormMain	main = (FormMain) this.MdiParent;	
			TopographEvalParams params_ = main.evaBevel.bvMeasure.measFeatures.featTopograph.EvalParams;
			// The dialog is built from the gear's basic parameters and master flank data taken
			// from the main form's measurement object.
			FormGearParams dlg = new FormGearParams(((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.BasicParams, ((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.MasterFlk);
			
			// Remove TangoNC pages that is not needed.
			dlg.tabCtrlParams.TabPages.Clear();
			// Clearing all pages and adding back only the topography page makes the dialog show
			// just this page.
			dlg.tabCtrlParams.TabPages.Add(dlg.tabPageTopography);			
			// Only the evaluation part of the page is editable here; the measurement group is
			// disabled and the measure-now box is forced on.
			dlg.grpTopographMeas.Enabled = false;
			
			// Topography Analysis parameters
			dlg.chkTopoMeasureNow.Checked = true;
			dlg.grpTopographEval.Enabled = true;
			dlg.txtTopoEvalPlotMagn.Text      = params_.PlotMagnication.ToString();		
			dlg.txtTopoTolTotalDevCV.Text     = params_.Tolerance.totalDeviationCV.ToString();	
			dlg.txtTopoTolTotalDevCC.Text     = params_.Tolerance.totalDeviationCC.ToString();	
			dlg.txtTopoTolLineAtFaceCV.Text   = params_.Tolerance.lineAtFaceCV.ToString();	
			dlg.txtTopoTolLineAtFaceCC.Text   = params_.Tolerance.lineAtFaceCC.ToString();	
			dlg.txtTopoTolLineAtRootCV.Text   = params_.Tolerance.lineAtRootCV.ToString();	
			dlg.txtTopoTolLineAtRootCC.Text   = params_.Tolerance.lineAtRootCC.ToString();	
			dlg.txtTopoTolProfileAtToeCV.Text = params_.Tolerance.profileAtToeCV.ToString();	
			dlg.txtTopoTolProfileAtToeCC.Text = params_.Tolerance.profileAtToeCC.ToString();	
			dlg.txtTopoTolProfileAtHeelCV.Text= params_.Tolerance.profileAtHeelCV.ToString();	
			dlg.txtTopoTolProfileAtHeelCC.Text= params_.Tolerance.profileAtHeelCC.ToString();
				
			// Any result other than OK leaves every topography parameter unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)	// User click Apply button to save print settings.
			{
				// The plot magnification is read as an integer; text that does not parse (such as
				// "2.5" or an empty field) is refused before any parameter is written.
				if (!ParsesAll(dlg.txtTopoEvalPlotMagn.Text,
					dlg.txtTopoTolTotalDevCV.Text, dlg.txtTopoTolTotalDevCC.Text,
					dlg.txtTopoTolLineAtFaceCV.Text, dlg.txtTopoTolLineAtFaceCC.Text,
					dlg.txtTopoTolLineAtRootCV.Text, dlg.txtTopoTolLineAtRootCC.Text,
					dlg.txtTopoTolProfileAtToeCV.Text, dlg.txtTopoTolProfileAtToeCC.Text,
					dlg.txtTopoTolProfileAtHeelCV.Text, dlg.txtTopoTolProfileAtHeelCC.Text))
				{
					// The check runs before any assignment, so on failure none of the eleven
					// values has been changed.
					MessageBox.Show("Invalid parameter value.");
					return;
				}
				params_.PlotMagnication           = Convert.ToInt32(dlg.txtTopoEvalPlotMagn.Text);
				params_.Tolerance.totalDeviationCV   = Convert.ToDouble(dlg.txtTopoTolTotalDevCV.Text);
				params_.Tolerance.totalDeviationCC   = Convert.ToDouble(dlg.txtTopoTolTotalDevCC.Text);
				params_.Tolerance.lineAtFaceCV       = Convert.ToDouble(dlg.txtTopoTolLineAtFaceCV.Text);
				params_.Tolerance.lineAtFaceCC       = Convert.ToDouble(dlg.txtTopoTolLineAtFaceCC.Text);
				params_.Tolerance.lineAtRootCV       = Convert.ToDouble(dlg.txtTopoTolLineAtRootCV.Text);
				params_.Tolerance.lineAtRootCC       = Convert.ToDouble(dlg.txtTopoTolLineAtRootCC.Text);
				params_.Tolerance.profileAtToeCV     = Convert.ToDouble(dlg.txtTopoTolProfileAtToeCV.Text);
				params_.Tolerance.profileAtToeCC     = Convert.ToDouble(dlg.txtTopoTolProfileAtToeCC.Text);
				params_.Tolerance.profileAtHeelCV    = Convert.ToDouble(dlg.txtTopoTolProfileAtHeelCV.Text);
				params_.Tolerance.profileAtHeelCC    = Convert.ToDouble(dlg.txtTopoTolProfileAtHeelCC.Text);
			}
		}	// btnTopographParams_Click()
		
		private void btnPitchParams_Click(object sender, System.EventArgs e)
		{
			FormMain	main = (FormMain) this.MdiParent;
			FormGearParams dlg = new FormGearParams(((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.BasicParams, ((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.MasterFlk);
			
			// Holds eight pitch tolerances (CV and CC pairs), one runout tolerance and the plot
			// magnification, all shown in and read back from the dialog.
			PitchRunoutEvalParams	epp = main.evaBevel.bvMeasure.measFeatures.featPitch.EvaParams;

			// Remove TangoNC pages that is not needed.
			dlg.tabCtrlParams.TabPages.Clear();
			// Only the pitch page remains, and its measurement group is disabled below, so only
			// the evaluation values can be edited.
			dlg.tabCtrlParams.TabPages.Add(dlg.tabPagePitch);
			
			// Measurement path is not needed.
			dlg.grpPitchMeas.Enabled = false;
				
			// Pitch Analysis parameters
			dlg.chkCYGPitchMeasureNow.Checked = true;
			dlg.grpPitchEval.Enabled = true;
			dlg.txtPitchEvalTolTotalIndexVariationCV.Text = epp.tolPitch.totalIndexVariationCV.ToString();	
			dlg.txtPitchEvalTolTotalIndexVariationCC.Text = epp.tolPitch.totalIndexVariationCC.ToString();	
			dlg.txtPitchEvalTolAdjacentPitchVariationCV.Text = epp.tolPitch.adjacentPitchVariationCV.ToString();	
			dlg.txtPitchEvalTolAdjacentPitchVariationCC.Text = epp.tolPitch.adjacentPitchVariationCC.ToString();	
			dlg.txtPitchEvalTolPitchVariationCV.Text = epp.tolPitch.pitchVariationCV.ToString();	
			dlg.txtPitchEvalTolPitchVariationCC.Text = epp.tolPitch.pitchVariationCC.ToString();	
			dlg.txtPitchEvalTolSpacingVariationCV.Text = epp.tolPitch.spacingVariationCV.ToString();	
			dlg.txtPitchEvalTolSpacingVariationCC.Text = epp.tolPitch.spacingVariationCC.ToString();	
			
			dlg.txtPitchEvalTolRunout.Text = epp.tolRunout.totalRunoutErr.ToString();	
			
			dlg.txtPitchEvalPlotMagn.Text = epp.PlotMagnication.ToString();
			
			if (dlg.ShowDialog() == DialogResult.OK)	// User click Apply button to save print settings.
			{
				// The same all-or-nothing check covers the magnification as an integer and the
				// nine tolerances, including runout, before anything is stored.
				if (!ParsesAll(dlg.txtPitchEvalPlotMagn.Text,
					dlg.txtPitchEvalTolTotalIndexVariationCV.Text, dlg.txtPitchEvalTolTotalIndexVariationCC.Text,
					dlg.txtPitchEvalTolAdjacentPitchVariationCV.Text, dlg.txtPitchEvalTolAdjacentPitchVariationCC.Text,
					dlg.txtPitchEvalTolPitchVariationCV.Text, dlg.txtPitchEvalTolPitchVariationCC.Text,
					dlg.txtPitchEvalTolSpacingVariationCV.Text, dlg.txtPitchEvalTolSpacingVariationCC.Text,
					dlg.txtPitchEvalTolRunout.Text))
				{
					MessageBox.Show("Invalid parameter value.");
					return;
				}
				// Writing starts only after every field has parsed, so a single bad entry never
				// leaves the pitch tolerances half updated.
				epp.PlotMagnication                         = Convert.ToInt32(dlg.txtPitchEvalPlotMagn.Text); 
				
				epp.tolPitch.totalIndexVariationCV   = Convert.ToDouble(dlg.txtPitchEvalTolTotalIndexVariationCV.Text);
				epp.tolPitch.totalIndexVariationCC   = Convert.ToDouble(dlg.txtPitchEvalTolTotalIndexVariationCC.Text);
				epp.tolPitch.adjacentPitchVariationCV= Convert.ToDouble(dlg.txtPitchEvalTolAdjacentPitchVariationCV.Text);
				epp.tolPitch.adjacentPitchVariationCC= Convert.ToDouble(dlg.txtPitchEvalTolAdjacentPitchVariationCC.Text);
				epp.tolPitch.pitchVariationCV        = Convert.ToDouble(dlg.txtPitchEvalTolPitchVariationCV.Text);
				epp.tolPitch.pitchVariationCC        = Convert.ToDouble(dlg.txtPitchEvalTolPitchVariationCC.Text);
				epp.tolPitch.spacingVariationCV      = Convert.ToDouble(dlg.txtPitchEvalTolSpacingVariationCV.Text);
				epp.tolPitch.spacingVariationCC      = Convert.ToDouble(dlg.txtPitchEvalTolSpacingVariationCC.Text);
				
				epp.tolRunout.totalRunoutErr               = Convert.ToDouble(dlg.txtPitchEvalTolRunout.Text);
			}
		}	// btnPitchParams_Click()
		
		/// <summary>
		/// Enable/disable the topography parameter button and the OK button.
		/// </summary>
		private void chkTopograph_CheckedChanged(object sender, System.EventArgs e)
		{
			// The parameter button follows the check box; ValidateAll then recomputes whether OK
			// may be pressed.
			CheckBox	chkbox = (CheckBox) sender;
			
			if (chkbox.Checked == true)
			{
				btnTopographParams.Enabled = true;
			}
			else 
			{
				btnTopographParams.Enabled = false;
			}
			ValidateAll ( );
		}
		
		private void chkPitch_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox	chkbox = (CheckBox) sender;
			
			if (chkbox.Checked == true)
			{
				// Same rule as the topography box: the pitch parameter button is usable only while
				// pitch evaluation is checked.
				btnPitchParams.Enabled = true;
			}
			else 
			{
				btnPitchParams.Enabled = false;
			}
			ValidateAll ( );
		}

		private void btnFaceRootParams_Click(object sender, EventArgs e)
		{
			FormGearParams dlg = new FormGearParams(((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.BasicParams, ((FormMain) this.MdiParent).evaBevel.bvMeasure.bvGear.MasterFlk);
			dlg.ShowDialog();
		}	// btnFaceRootParams_Click()
		/// <summary>
		/// DeleteAllPages.
		/// </summary>
		private void DeleteAllPages ( )
		{
			FormMain	main = (FormMain) this.MdiParent;
			
			int	i;
			int	nPage = main.svrBevelReport.PageNumber;
			long count = 0;
			for (i = 1; i <= nPage; i++)
			{
				main.svrBevelReport.DeletePage(i);
				for( long j = 0; j < 1000000; j++) 
				{
					count ++;
				}
			}
			main.isExecuting = false;
			return;
		}	// DeleteAllPages()
		
		private void StartPlotSvr ( )
		{
			// Runs on the worker thread started by CreateReport. A server is created only when
			// none is loaded and initialized only once, so later OK clicks reuse the same server.
			FormMain	main = (FormMain) this.MdiParent;
			
			if (! main.isPlotSvrLoaded)  
			{
				main.svrBevelReport = new RalraNor.Gear.SpiralBevelGear.Plot.BevelReportServer ( );
			}
			if (! main.isPlotSvrInited)  
			{
				main.svrBevelReport.Initialize(Application.StartupPath);
			}
			// Clearing this flag is what releases the wait loop in CreateReport.
			main.isPlotSvrLoading = false;
			main.isPlotSvrLoaded = true;
			main.isPlotSvrInited = true;
		}
		
		private void CreateReport (Analysis evaBevel)
		{
			FormMain	main = (FormMain) this.MdiParent;
			
			// The flag is set before the thread starts, so the loop below cannot see a false value
			// left from an earlier run and skip the wait.
			main.isPlotSvrLoading = true;	// Start the plot server on a separate thread.
			ThreadStart startplotSvr = new ThreadStart(StartPlotSvr);
			Thread t = new Thread(startplotSvr);
			t.Start();
			
			// Wait until the plot server is ready.
			while (main.isPlotSvrLoading) 
			{
				// Pumps pending window messages so the UI keeps responding while the loop spins
				// until StartPlotSvr clears isPlotSvrLoading.
				Application.DoEvents();
			}
			
			// Create reports for the selected items.
			if (this.chkTopograph.Checked == true)
			{
				// Topography and pitch reports are made by separate calls; when both boxes are
				// checked both run, topography first.
				main.svrBevelReport.CreateReports(	evaBevel.bvMeasure.bvGear,
													evaBevel.plotInfo, evaBevel.bvMeasure.measFeatures.featTopograph);
			}

			if (this.chkPitch.Checked == true)
			{
				// Passes the pitch feature instead of the topography feature, with the same gear
				// and header info as the call above.
				main.svrBevelReport.CreateReports(	evaBevel.bvMeasure.bvGear,
				                                  	evaBevel.plotInfo, evaBevel.bvMeasure.measFeatures.featPitch);
			}
		}
		
		private void Analyze (Analysis evaBevel)
		{
			// Must run before CreateReport: btnOK_Click calls it first, so the reports are built
			// from the deviations it computes.
			evaBevel.CalcDev ( );
		}
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			FormMain   main = (FormMain) this.MdiParent;
			
			//評価用パラメータをクラスオブジェクトにセット
			main.evaBevel.plotInfo.Inspector    = this.txtInspector.Text;
			main.evaBevel.plotInfo.MachineID    = this.txtMachineID.Text;
			main.evaBevel.plotInfo.Notation     = this.txtNotation.Text;
			main.evaBevel.plotInfo.ProgramNo    = this.txtProgNumber.Text;
			main.evaBevel.plotInfo.SerialNumber = this.txtSerialNumber.Text;
			main.evaBevel.plotInfo.DrawingNo = this.txtDrawingNo.Text;
			main.evaBevel.plotInfo.PartNumber = this.txtPartMachineNo.Text;
			
			// Records which evaluations were requested; CreateReport later reads the same two
			// check boxes directly.
			main.evaBevel.IsTopographyNeeded    = this.chkTopograph.Checked;
			main.evaBevel.IsPitchNeeded   = this.chkPitch.Checked;
			
			// Marks the main document as modified before the analysis runs.
			main.isDirty = true;
			
			// Analysis first, then reports. The form stays open afterwards, so OK can be pressed
			// again with new settings.
			Analyze(main.evaBevel);
			CreateReport(main.evaBevel);
			// Clears the main window's status text once report creation has returned.
			main.lblMessage.Text = "";
		}	// btnOK_Click()

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			FormMain   main = (FormMain) this.MdiParent;
			this.Close();
			// The main form's open-dialog flag is cleared only on Cancel. OK leaves the form and
			// the flag as they are.
			main.isAnalysisDlgOpened = false;
			main.lblMessage.Text = "";
			return;
		}

		/// <summary>
		/// ValidateAll: Check inupt parameter completeness
		/// </summary>
		private void ValidateAll()
		{	
			// OK is enabled when at least one evaluation is checked. With both boxes unchecked
			// there is nothing to analyze, so OK is disabled.
			this.btnOK.Enabled = (this.chkTopograph.Checked || this.chkPitch.Checked);
		}	// ValidateAll()
		
		/// <summary>
		/// Validating the input is null or not.
		/// </summary>
		private void txtQualityNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox  txt       = (TextBox) sender;
			if (txt.Text.Length == 0)
			{
				txt.BackColor = Color.Orange;				
				txt.Tag = false;				
			}
			else
			{
				txt.BackColor = SystemColors.Window;				
				txt.Tag = true;				
			}
			ValidateAll();
			return;
		}	// txtQualityNumber_Validating()

		/// <summary>
		/// txtQualityNumber_TextChanged: Enable/disable OK button
		/// </summary> 
		private void txtQualityNumber_TextChanged(object sender, System.EventArgs e)
		{ 
			TextBox  txt       = (TextBox) sender;
			
			// Remove white spcae at both ends.
			txt.Text = txt.Text.Trim ( );
			
			if (txt.Text.Length > 0 && txt.Text!= "")
			{
				txt.BackColor = Color.White;
				txt.Tag = true;
				ValidateAll();
				return;
			}
			
			txt.BackColor = Color.Orange;
			txt.Tag = false;
			ValidateAll();
			return;
		}	// txtQualityNumber_TextChanged()
		
		private void chkEvalItems_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CheckBox     chk = (CheckBox) sender;
			// The check box's current state is kept in Tag, then ValidateAll applies the OK rule
			// again.
			chk.Tag     = chk.Checked;
			ValidateAll ( );
			return;
		}	// chkEvalItems_Validating()
	}	// FormAnalysis Class
}
