using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using PCDLRN;

namespace RalraNor.Gear
{
	/// <summary>
	/// The measuring half of FormMeasure: the Measure button, the part programs of the reference
	/// points, topography, pitch and master flank, the host events that bring the hits back and
	/// the nominal data of each measured tooth.
	/// </summary>
	public partial class FormMeasure
	{
		/// <summary>
		/// Set by the end-of-execution event: false when the run was cancelled or failed.
		/// </summary>
		private bool executeOK = true;

		/// <summary>
		/// Stores the dialog settings, makes sure the measuring host runs, then measures the master
		/// flank (master-flank mode) or the gear.
		/// </summary>
		private void btnMeasure_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			this.btnApply_Click(this.btnApply, e);
			if (!this.rdoOpenPP.Checked || this.isMasterFlanksBeingMeasured)
			{
				if (!File.Exists(this.txtProbeFile.Text))
				{
					MessageBox.Show(rm.GetString("PrbFileNotExist"), rm.GetString("Warning"));
					return;
				}
				if (!File.Exists(this.txtAlignmentFile.Text))
				{
					MessageBox.Show(rm.GetString("AlnFileNotExist"), rm.GetString("Warning"));
					return;
				}
			}

			if (!this.LoadHost())
				return;

			main.pcdApplication.Visible = main.isPcdmisVisible;
			if (this.txtProbeFile.Text != "")
				main.pcdApplication.WriteRegistryString("Option", "LoadProbeUserSearchDirectory",
					new FileInfo(this.txtProbeFile.Text).DirectoryName.ToUpper() + @"\", true);
			if (this.txtAlignmentFile.Text != "")
				main.pcdApplication.WriteRegistryString("Option", "RecallAlignUserSearchDirectory",
					new FileInfo(this.txtAlignmentFile.Text).DirectoryName.ToUpper() + @"\", true);

			PCDLRN.ApplicationObjectEvents appEvents = main.pcdApplication.ApplicationEvents;
			appEvents.OnUpdateStatusMessage += this.ApplicationEvents_OnUpdateStatusMessage;
			appEvents.OnOpenRemotePanelDialog2 += this.ApplicationEvents_OnOpenRemotePanelDialog2;

			this.Hide();
			try
			{
				if (this.isMasterFlanksBeingMeasured)
					this.MeasureMasterFlank();
				else
					this.MeasureBvGear();
			}
			finally
			{
				appEvents.OnUpdateStatusMessage -= this.ApplicationEvents_OnUpdateStatusMessage;
				appEvents.OnOpenRemotePanelDialog2 -= this.ApplicationEvents_OnOpenRemotePanelDialog2;
				main.lblMessage.Text = "";
				this.btnCancel.Text = rm.GetString("Close");
				this.Show();
			}
		}

		/// <summary>
		/// Starts the measuring host on a worker thread once, as the cylindrical measure dialog
		/// does, and finds its machine. False when the host could not be started.
		/// </summary>
		private bool LoadHost()
		{
			FormMain main = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			if (!main.isPcdmisLoaded || main.pcdApplication == null)
			{
				FormMessage frmMsg = new FormMessage(main);
				frmMsg.lblMessage.Text = rm.GetString("StartPCDMIS");
				frmMsg.Show();
				main.lblMessage.Text = rm.GetString("StartPCDMIS");

				main.isPcdmisLoading = true;
				Thread thrPcdmis = new Thread(new ThreadStart(this.StartPcdmis));
				thrPcdmis.Start();
				while (main.isPcdmisLoading)
				{
					System.Windows.Forms.Application.DoEvents();
					if (main.failLoadingPcdmis)
					{
						frmMsg.Close();
						main.failLoadingPcdmis = false;
						main.tssMessage.Text = rm.GetString("FailLoadPCDMIS");
						return false;
					}
				}
				while (!main.pcdApplication.WaitUntilReady(1))
				{
					System.Windows.Forms.Application.DoEvents();
				}
				main.tssPCDConnected.Text = rm.GetString("PCDCONN");
				main.GetCurrentRegistrySettings(main.pcdApplication);
				main.SetCurrentRegistrySettings(main.pcdApplication, true);
				main.pcdApplication.RemotePanelMode = true;
				frmMsg.Close();
				main.lblMessage.Text = "";
			}
			main.pcdMachine = this.GetActiveMachine(main.pcdApplication);
			if (main.pcdMachine != null && main.pcdMachine.Name != "OFFLINE")
				main.isPcdmisOnline = true;
			return true;
		}

		#region Part programs

		/// <summary>
		/// Alignment name without extension, e.g. D:\aln\GEAR1.aln gives GEAR1.
		/// </summary>
		private string GetAlignName()
		{
			return this.GetFileNameFromFull(this.txtAlignmentFile.Text);
		}

		/// <summary>
		/// Creates a new part program named after the purpose in the alignment file's folder, with
		/// the probe of the dialog, and a wrapper around it that recalls the alignment and sets the
		/// speeds and distances of the dialog.
		/// </summary>
		private PCDLRN.PartProgram NewPartProgram(string progName, ManualDCCMode mode)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = this.GetCurrentGear();
			string unit = (bvGear.BasicParams.Unit == BevelUnit.inch) ? "INCH" : "MM";
			string dir = new FileInfo(this.txtAlignmentFile.Text).DirectoryName;
			PCDLRN.PartProgram pp = main.pcdApplication.PartPrograms.Add(Path.Combine(dir, progName + ".prg"), unit, "CMM1",
				this.GetFileNameFromFull(this.txtProbeFile.Text));
			this.SetupPartProgram(pp, mode);
			return pp;
		}

		private void SetupPartProgram(PCDLRN.PartProgram pp, ManualDCCMode mode)
		{
			FormMain main = (FormMain)this.MdiParent;
			MeasParams mp = main.mesBevel.measParams;
			this.actPartProgram = pp;
			this.prtWrapper = new PartProgramWrapper(pp, main);
			this.prtWrapper.isConvexOnRightSide = this.GetCurrentGear().BasicParams.IsConvexOnRightSide;
			this.prtWrapper.InsertAlignmentRecall(this.GetAlignName(), this.GetAlignName());
			this.prtWrapper.InsertMoveSpeedCommand(mp.MoveSpeed.ToString());
			this.prtWrapper.InsertTouchSpeedCommand(mp.TouchSpeed.ToString());
			this.prtWrapper.InsertPrehitCommand(mp.PrehitDist.ToString());
			this.prtWrapper.InsertRetractCommand(mp.RetractDist.ToString());
			this.prtWrapper.InsertFlyMode(mp.FlyMode, mp.FlyRadius);
			this.prtWrapper.InsertManDCCMode(mode);
			main.pcdMachine = pp.ActiveMachine;
			this.FillTipList(pp);
		}

		/// <summary>
		/// Rebuilds main.TipList from the probe of the program: entry 0 is the tip in use
		/// (currentTipName, else the first tip), then every tip of the probe.
		/// </summary>
		private void FillTipList(PCDLRN.PartProgram pp)
		{
			FormMain main = (FormMain)this.MdiParent;
			ArrayList tips = new ArrayList();
			PCDLRN.Probes probes = pp.Probes;
			for (int p = 1; p <= probes.Count; p++)
			{
				PCDLRN.Tips pTips = probes.Item(p).Tips;
				for (int t = 1; t <= pTips.Count; t++)
				{
					PCDLRN.Tip tip = pTips.Item(t);
					tips.Add(new ProbeTip(tip.ID, tip.IJK.I, tip.IJK.J, tip.IJK.K, tip.Diam));
				}
			}
			main.TipList.Clear();
			if (tips.Count == 0)
				return;
			ProbeTip first = (ProbeTip)tips[0];
			foreach (ProbeTip tip in tips)
				if (this.currentTipName != null && tip.Name.ToUpper() == this.currentTipName.ToUpper())
					first = tip;
			main.TipList.Add(first);
			main.TipList.AddRange(tips);
			if (this.currentTipName == null || this.currentTipName == "")
				this.currentTipName = first.Name;
		}

		private ProbeTip GetTip(string tipName)
		{
			FormMain main = (FormMain)this.MdiParent;
			foreach (ProbeTip tip in main.TipList)
				if (tipName != null && tip.Name.ToUpper() == tipName.ToUpper())
					return tip;
			return main.TipList.Count > 0 ? (ProbeTip)main.TipList[0] : new ProbeTip("T1A0B0", 0, 0, 1, 2);
		}

		/// <summary>
		/// Runs the program on a worker thread and pumps messages until it ends. True when the run
		/// finished and was not cancelled.
		/// </summary>
		private bool RunPartProgram(PCDLRN.PartProgram pp)
		{
			FormMain main = (FormMain)this.MdiParent;
			this.prtWrapper.MarkAll();
			this.executeOK = true;
			main.isExecuting = true;
			pp.OnEndExecution += this.actPartProgram_OnEndExecution;
			Thread thr = new Thread(new ThreadStart(this.ExecutingPartProgram));
			thr.Start();
			while (main.isExecuting)
			{
				System.Windows.Forms.Application.DoEvents();
			}
			pp.OnEndExecution -= this.actPartProgram_OnEndExecution;
			return this.executeOK && !pp.ExecutionWasCancelled;
		}

		private void actPartProgram_OnEndExecution(int TerminationType)
		{
			// 2 is a cancelled or failed run, 1 a finished one.
			if (TerminationType == 2)
				this.executeOK = false;
		}

		/// <summary>
		/// Shows a step dialog and pumps messages until its isReady flag is set.
		/// </summary>
		private void WaitFor(Func<bool> isReady)
		{
			while (!isReady())
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		#endregion

		#region Reference points

		/// <summary>
		/// The operator takes two points by hand on the flanks of the tooth that becomes tooth 1
		/// (FormTwoRefPoints); they are then measured again in DCC as REF_MASTERPOINT1/2. The
		/// angles between them and the nominal reference points of the master flank turn the
		/// master grid onto the gear.
		/// </summary>
		private bool MeasureRefPoints()
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = this.GetCurrentGear();
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			this.ShowMessageInPanel(rm.GetString("CreateRefPointsProg"));
			PCDLRN.PartProgram pp = this.NewPartProgram("RefPoints", ManualDCCMode.Manual);
			this.prtWrapper.InsertTipCommand(this.currentTipName, false);

			this.ShowMessageInPanel(rm.GetString("HitTwoPointsManually"));
			this.PointCount = 0;
			pp.OnAddObject += this.AddTwoPoints_OnAddObject;
			this.frmTwoRefPoints = new FormTwoRefPoints(this.prtWrapper, this);
			this.frmTwoRefPoints.AlignFile = this.txtAlignmentFile.Text;
			this.frmTwoRefPoints.MdiParent = main;
			this.frmTwoRefPoints.Show();
			this.WaitFor(() => this.frmTwoRefPoints.isReady);
			pp.OnAddObject -= this.AddTwoPoints_OnAddObject;
			bool ok = this.frmTwoRefPoints.isSuccessful;
			if (this.frmTwoRefPoints.firstTipName != null && this.frmTwoRefPoints.firstTipName != "")
				this.currentTipName = this.frmTwoRefPoints.firstTipName;
			this.frmTwoRefPoints.Close();
			this.frmTwoRefPoints = null;
			if (!ok || this.prtWrapper.RefPoint1 == null || this.prtWrapper.RefPoint2 == null)
			{
				pp.Close();
				return false;
			}

			// DCC re-measure of both points along their measured directions.
			this.ShowMessageInPanel(rm.GetString("HitTwoPointsDCC"));
			DrarenoBevelPoint p1 = this.prtWrapper.RefPoint1;
			DrarenoBevelPoint p2 = this.prtWrapper.RefPoint2;
			this.prtWrapper.InsertManDCCMode(ManualDCCMode.DCC);
			this.prtWrapper.InsertMovePoint(this.CalcClearPoint(p1, bvGear.BasicParams.ConeFace.zCoordOfApex,
				bvGear.BasicParams.ConeFace.halfAngle, main.mesBevel.measParams.ClearanceDistance, this.GetTip(this.currentTipName).Diameter));
			this.prtWrapper.InsertVectorPoint(new double[] {p1.X, p1.Y, p1.Z, p1.I, p1.J, p1.K}, "REF_MASTERPOINT1");
			this.prtWrapper.InsertMovePoint(this.CalcClearPoint(p1, bvGear.BasicParams.ConeFace.zCoordOfApex,
				bvGear.BasicParams.ConeFace.halfAngle, main.mesBevel.measParams.ClearanceDistance, this.GetTip(this.currentTipName).Diameter));
			this.prtWrapper.InsertMovePoint(this.CalcClearPoint(p2, bvGear.BasicParams.ConeFace.zCoordOfApex,
				bvGear.BasicParams.ConeFace.halfAngle, main.mesBevel.measParams.ClearanceDistance, this.GetTip(this.currentTipName).Diameter));
			this.prtWrapper.InsertVectorPoint(new double[] {p2.X, p2.Y, p2.Z, p2.I, p2.J, p2.K}, "REF_MASTERPOINT2");
			this.prtWrapper.InsertMovePoint(this.CalcClearPoint(p2, bvGear.BasicParams.ConeFace.zCoordOfApex,
				bvGear.BasicParams.ConeFace.halfAngle, main.mesBevel.measParams.ClearanceDistance, this.GetTip(this.currentTipName).Diameter));
			pp.OnObjectExecuted += this.actPartProgram_OnObjectExecuted;
			bool executed = this.RunPartProgram(pp);
			pp.OnObjectExecuted -= this.actPartProgram_OnObjectExecuted;
			pp.Close();
			if (!executed)
			{
				MessageBox.Show(rm.GetString("FailExecution"), rm.GetString("Error"));
				return false;
			}

			bvGear.RefPoints[0] = this.prtWrapper.RefPoint1;
			bvGear.RefPoints[1] = this.prtWrapper.RefPoint2;
			bvGear.IsRefPointsHit = true;
			this.CalcRotateAngles(bvGear);
			return true;
		}

		/// <summary>
		/// convexAngle and concaveAngle turn the nominal reference point of each flank onto the
		/// measured point of that flank (within half a tooth pitch); angleRotate, their mean, turns
		/// the master grid onto tooth 1. A point counts as convex when it lies on the flank side
		/// the convex flank is on.
		/// </summary>
		private void CalcRotateAngles(BevelGear bvGear)
		{
			MasterFlank master = bvGear.MasterFlk;
			PointsMatrix nom = master.NominalPointsMatrix;
			bool convexOnRight = bvGear.BasicParams.IsConvexOnRightSide;
			DrarenoBevelPoint[] refs = new DrarenoBevelPoint[] {this.prtWrapper.RefPoint1, this.prtWrapper.RefPoint2};
			this.convexAngle = 0.0;
			this.concaveAngle = 0.0;
			bool hasConvex = false, hasConcave = false;
			foreach (DrarenoBevelPoint pt in refs)
			{
				// The left flank is the convex one unless the convex flank is on the right side.
				bool convex = this.IsPointOnLeftFlank(pt) != convexOnRight;
				DrarenoBevelPoint nomRef = convex
					? nom.ConvexPoints[Clamp(master.ConvexRefPointLine, nom.CV_Rows) - 1, Clamp(master.ConvexRefPointColumn, nom.CV_Columns) - 1]
					: nom.ConcavePoints[Clamp(master.ConcaveRefPointLine, nom.CC_Rows) - 1, Clamp(master.ConcaveRefPointColumn, nom.CC_Columns) - 1];
				double angle = this.AngleToPoint(nomRef, pt, bvGear.BasicParams.ToothNum);
				if (convex && !hasConvex)
				{
					this.convexAngle = angle;
					hasConvex = true;
				}
				else
				{
					this.concaveAngle = angle;
					hasConcave = true;
				}
			}
			if (!hasConvex)
				this.convexAngle = this.concaveAngle;
			if (!hasConcave)
				this.concaveAngle = this.convexAngle;
			this.angleRotate = (this.convexAngle + this.concaveAngle) / 2.0;
		}

		private static int Clamp(int oneBased, int count)
		{
			return Math.Min(Math.Max(oneBased, 1), Math.Max(count, 1));
		}

		/// <summary>
		/// Angle in degrees about Z from the nominal point to the measured one, folded into
		/// (-180, 180].
		/// </summary>
		private double AngleToPoint(DrarenoBevelPoint nominal, DrarenoBevelPoint measured, int teethNum)
		{
			double angle = (Math.Atan2(measured.Y, measured.X) - Math.Atan2(nominal.Y, nominal.X)) * RAD2DEG;
			while (angle > 180.0) angle -= 360.0;
			while (angle <= -180.0) angle += 360.0;
			return angle;
		}

		#endregion

		#region Nominal data of the measured teeth

		/// <summary>
		/// Turn of tooth n: the master grid turned by angleRotate lies on tooth 1, tooth n lies
		/// (n-1) pitches further counter-clockwise.
		/// </summary>
		private double ToothAngle(int tooth, int teethNum)
		{
			return this.angleRotate + (tooth - 1) * 360.0 / teethNum;
		}

		private DrarenoBevelPoint NominalPoint(DrarenoBevelPoint masterPoint, double angle, int row, int col, FlankMode flank, int tooth)
		{
			DrarenoBevelPoint pt = GearMath.RotatePoint(masterPoint, angle);
			pt.Row = row;
			pt.Col = col;
			pt.Orientation = flank;
			pt.ToothNo = tooth;
			pt.Type = PointType.Topography;
			return pt;
		}

		private DrarenoBevelPoint ClearPoint(DrarenoBevelPoint pt)
		{
			FormMain main = (FormMain)this.MdiParent;
			BasicParam bp = this.GetCurrentGear().BasicParams;
			double tipDiam = pt.Tip != null ? pt.Tip.Diameter : this.GetTip(this.currentTipName).Diameter;
			return this.CalcClearPoint(pt, bp.ConeFace.zCoordOfApex, bp.ConeFace.halfAngle, main.mesBevel.measParams.ClearanceDistance, tipDiam);
		}

		/// <summary>
		/// The safe point of a tooth: above its middle grid point at the probe change height.
		/// </summary>
		private DrarenoBevelPoint SafePoint(DrarenoBevelPoint[,] grid)
		{
			FormMain main = (FormMain)this.MdiParent;
			DrarenoBevelPoint mid = grid[grid.GetLength(0) / 2, grid.GetLength(1) / 2];
			return new DrarenoBevelPoint(mid.X, mid.Y, main.mesBevel.measParams.ChangeProbeHeight, 0, 0, 1, 0, 0,
				PointType.Clearance, mid.Orientation, mid.ToothNo);
		}

		/// <summary>
		/// One PointsMatrix per tooth of TeethNumbers: the master grid without the deleted lines
		/// and columns, turned onto the tooth, with the start and end move points of each line and
		/// the tooth's safe point. The grid sizes and reference points of the topography follow
		/// the master grid.
		/// </summary>
		private void BuildTopographyNominalData(Topograph topo)
		{
			BevelGear bvGear = this.GetCurrentGear();
			MasterFlank master = bvGear.MasterFlk;
			PointsMatrix nom = master.NominalPointsMatrix;
			int teethNum = bvGear.BasicParams.ToothNum;
			int face = topo.DeleteLines ? topo.DeleteOnFace : 0;
			int root = topo.DeleteLines ? topo.DeleteOnRoot : 0;
			int toe = topo.DeleteLines ? topo.DeleteOnToe : 0;
			int heel = topo.DeleteLines ? topo.DeleteOnHeel : 0;
			int cvRows = Math.Max(nom.CV_Rows - face - root, 1), cvCols = Math.Max(nom.CV_Columns - toe - heel, 1);
			int ccRows = Math.Max(nom.CC_Rows - face - root, 1), ccCols = Math.Max(nom.CC_Columns - toe - heel, 1);
			topo.ConvexLinesNum = cvRows;
			topo.ConvexColumnsNum = cvCols;
			topo.ConcaveLinesNum = ccRows;
			topo.ConcaveColumnsNum = ccCols;
			topo.ConvexRefPointLine = Clamp(master.ConvexRefPointLine - face, cvRows);
			topo.ConvexRefPointColumn = Clamp(master.ConvexRefPointColumn - toe, cvCols);
			topo.ConcaveRefPointLine = Clamp(master.ConcaveRefPointLine - face, ccRows);
			topo.ConcaveRefPointColumn = Clamp(master.ConcaveRefPointColumn - toe, ccCols);

			topo.NominalData = new ArrayList();
			topo.SafeMovePoints = new ArrayList();
			foreach (int tooth in topo.TeethNumbers)
			{
				double angle = this.ToothAngle(tooth, teethNum);
				PointsMatrix m = new PointsMatrix(tooth, cvRows, cvCols, ccRows, ccCols);
				for (int r = 0; r < cvRows; r++)
				{
					for (int c = 0; c < cvCols; c++)
						m.ConvexPoints[r, c] = this.NominalPoint(nom.ConvexPoints[r + face, c + toe], angle, r, c, FlankMode.Convex, tooth);
				}
				for (int r = 0; r < ccRows; r++)
				{
					for (int c = 0; c < ccCols; c++)
						m.ConcavePoints[r, c] = this.NominalPoint(nom.ConcavePoints[r + face, c + toe], angle, r, c, FlankMode.Concave, tooth);
				}
				m.SafeMovePoints.Add(this.SafePoint(m.ConvexPoints));
				topo.SafeMovePoints.Add(m.SafeMovePoints[0]);
				topo.NominalData.Add(m);
			}
		}

		/// <summary>
		/// Start and end move point of each line: clear of the face cone above the line's first and
		/// last point.
		/// </summary>
		private void SetMovePoints(PointsMatrix m)
		{
			for (int r = 0; r < m.CV_Rows; r++)
			{
				m.StartCVMovePoints[r] = this.ClearPoint(m.ConvexPoints[r, 0]);
				m.EndCVMovePoints[r] = this.ClearPoint(m.ConvexPoints[r, m.CV_Columns - 1]);
			}
			for (int r = 0; r < m.CC_Rows; r++)
			{
				m.StartCCMovePoints[r] = this.ClearPoint(m.ConcavePoints[r, 0]);
				m.EndCCMovePoints[r] = this.ClearPoint(m.ConcavePoints[r, m.CC_Columns - 1]);
			}
		}

		/// <summary>
		/// One PointsMatrix per tooth of the gear, holding at [0, 0] of each flank the master grid
		/// point of the pitch row and column turned onto the tooth.
		/// </summary>
		private void BuildPitchNominalData(Pitch pitch)
		{
			BevelGear bvGear = this.GetCurrentGear();
			PointsMatrix nom = bvGear.MasterFlk.NominalPointsMatrix;
			int teethNum = bvGear.BasicParams.ToothNum;
			DrarenoBevelPoint cv = nom.ConvexPoints[Clamp(pitch.RowInMasterGridConvex, nom.CV_Rows) - 1, Clamp(pitch.ColInMasterGridConvex, nom.CV_Columns) - 1];
			DrarenoBevelPoint cc = nom.ConcavePoints[Clamp(pitch.RowInMasterGridConcave, nom.CC_Rows) - 1, Clamp(pitch.ColInMasterGridConcave, nom.CC_Columns) - 1];
			pitch.NominalData = new ArrayList();
			for (int tooth = 1; tooth <= teethNum; tooth++)
			{
				double angle = this.ToothAngle(tooth, teethNum);
				PointsMatrix m = new PointsMatrix(tooth, 1, 1, 1, 1);
				m.ConvexPoints[0, 0] = this.NominalPoint(cv, angle, 0, 0, FlankMode.Convex, tooth);
				m.ConcavePoints[0, 0] = this.NominalPoint(cc, angle, 0, 0, FlankMode.Concave, tooth);
				pitch.NominalData.Add(m);
			}
		}

		#endregion

		#region Topography and pitch

		/// <summary>
		/// Builds (or opens) the topography program, measures it and lets
		/// topoPartProgram_OnObjectExecuted fill MeasuredData and the reports. With a new program
		/// the nominal data of each tooth is built first and the program is saved under the
		/// topography file name.
		/// </summary>
		private bool MeasureTopography()
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = this.GetCurrentGear();
			Topograph topo = main.mesBevel.measFeatures.featTopograph;
			MeasParams mp = main.mesBevel.measParams;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			if (this.firstTipName == null || this.firstTipName == "")
				this.firstTipName = this.currentTipName;
			this.ShowMessageInPanel(rm.GetString("CreateTopoProg"));
			PCDLRN.PartProgram pp;
			this.BuildTopographyNominalData(topo);
			if (this.rdoOpenPP.Checked)
			{
				pp = main.pcdApplication.PartPrograms.Open(this.txtTopoFile.Text, "CMM1");
				this.actPartProgram = pp;
				this.prtWrapper = new PartProgramWrapper(pp, main);
				this.FillTipList(pp);
			}
			else
			{
				pp = this.NewPartProgram(this.GetFileNameFromFull(this.txtTopoFile.Text), ManualDCCMode.DCC);
				this.AssignTipForTopo(ref topo, main.TipList, mp.UseOnlyOneTipAngle);
				this.prtWrapper.InitCorrectTip(this.firstTipName);
				this.prtWrapper.InsertTipCommand(this.firstTipName, false);
				bool convexFirst = !bvGear.BasicParams.IsConvexOnRightSide;
				foreach (PointsMatrix m in topo.NominalData)
				{
					this.SetMovePoints(m);
					this.prtWrapper.InsertBevelMovePointsCommand(m.SafeMovePoints);
					for (int side = 0; side < 2; side++)
					{
						bool convex = (side == 0) == convexFirst;
						if (convex && topo.Flank == FlankMode.Concave || !convex && topo.Flank == FlankMode.Convex)
							continue;
						string featID = "TOPOGRAPHY_" + (convex ? "CONVEX" : "CONCAVE") + "_DCC_" + m.Tooth + "_"
							+ (convex ? m.CV_Rows : m.CC_Rows) + "_" + (convex ? m.CV_Columns : m.CC_Columns);
						if (!this.prtWrapper.InsertBevelFlankCommand(featID,
							convex ? m.ConvexPoints : m.ConcavePoints,
							convex ? m.StartCVMovePoints : m.StartCCMovePoints,
							convex ? m.EndCVMovePoints : m.EndCCMovePoints,
							convex ? FlankMode.Convex : FlankMode.Concave,
							convex ? m.CV_Rows : m.CC_Rows, convex ? m.CV_Columns : m.CC_Columns,
							this.firstTipName, mp.UseOnlyOneTipAngle, mp.ChangeProbeHeight, mp.MoveOut))
						{
							pp.Close();
							return false;
						}
					}
				}
				pp.SaveAs(this.txtTopoFile.Text);
			}

			this.ShowMessageInPanel(rm.GetString("MeasureTopo"));
			topo.MeasuredData.Clear();
			this.currentToothNo = -1;
			this.currentToothIndex = 0;
			this.hitNo = 0;
			this.indexTopo = 0;
			this.measuredFlankNum = 0;
			pp.OnObjectExecuted += this.topoPartProgram_OnObjectExecuted;
			bool executed = this.RunPartProgram(pp);
			pp.OnObjectExecuted -= this.topoPartProgram_OnObjectExecuted;
			pp.Close();
			if (!executed)
			{
				MessageBox.Show(rm.GetString("StopInTopography"), rm.GetString("Warning"));
				return false;
			}
			main.mesBevel.IsTopographyMeasured = topo.MeasuredData.Count > 0;
			return true;
		}

		/// <summary>
		/// Builds (or opens) the pitch program over all teeth, one point per flank and tooth,
		/// measures it and lets pitchPartProgram_OnObjectExecuted fill MeasuredData and the report.
		/// </summary>
		private bool MeasurePitch()
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = this.GetCurrentGear();
			Pitch pitch = main.mesBevel.measFeatures.featPitch;
			MeasParams mp = main.mesBevel.measParams;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			if (this.firstTipName == null || this.firstTipName == "")
				this.firstTipName = this.currentTipName;
			this.ShowMessageInPanel(rm.GetString("CreatePitProg"));
			PCDLRN.PartProgram pp;
			this.BuildPitchNominalData(pitch);
			if (this.rdoOpenPP.Checked)
			{
				pp = main.pcdApplication.PartPrograms.Open(this.txtPitchFile.Text, "CMM1");
				this.actPartProgram = pp;
				this.prtWrapper = new PartProgramWrapper(pp, main);
				this.FillTipList(pp);
			}
			else
			{
				pp = this.NewPartProgram(this.GetFileNameFromFull(this.txtPitchFile.Text), ManualDCCMode.DCC);
				this.AssignTipForPitch(ref pitch, main.TipList, mp.UseOnlyOneTipAngle);
				ArrayList hitCV = new ArrayList(), stCV = new ArrayList(), endCV = new ArrayList();
				ArrayList hitCC = new ArrayList(), stCC = new ArrayList(), endCC = new ArrayList();
				ArrayList safe = new ArrayList();
				foreach (PointsMatrix m in pitch.NominalData)
				{
					hitCV.Add(m.ConvexPoints[0, 0]);
					stCV.Add(this.ClearPoint(m.ConvexPoints[0, 0]));
					endCV.Add(this.ClearPoint(m.ConvexPoints[0, 0]));
					hitCC.Add(m.ConcavePoints[0, 0]);
					stCC.Add(this.ClearPoint(m.ConcavePoints[0, 0]));
					endCC.Add(this.ClearPoint(m.ConcavePoints[0, 0]));
				}
				this.prtWrapper.InitCorrectTip(this.firstTipName);
				if (!this.prtWrapper.InsertBevelPitchCommands("PITCH", hitCV, stCV, endCV, hitCC, stCC, endCC, safe,
					this.firstTipName, bvGear.BasicParams.IsConvexOnRightSide, mp.UseOnlyOneTipAngle, mp.ChangeProbeHeight))
				{
					pp.Close();
					return false;
				}
				pp.SaveAs(this.txtPitchFile.Text);
			}

			this.ShowMessageInPanel(rm.GetString("MeasurePit"));
			pitch.MeasuredData.Clear();
			this.hitNo = 0;
			pp.OnObjectExecuted += this.pitchPartProgram_OnObjectExecuted;
			bool executed = this.RunPartProgram(pp);
			pp.OnObjectExecuted -= this.pitchPartProgram_OnObjectExecuted;
			pp.Close();
			if (!executed)
			{
				MessageBox.Show(rm.GetString("StopInPitch"), rm.GetString("Warning"));
				return false;
			}
			main.mesBevel.IsPitchMeasured = pitch.MeasuredData.Count > 0;
			this.ShowMessageInPanel(rm.GetString("MeasureComplete"));
			return true;
		}

		#endregion

		#region Master flank

		/// <summary>
		/// Measures the master flank of the gear in three programs: nine points a flank by hand
		/// (FormMasterFlankManual3By3), the grid spanned by them in DCC on that tooth, and the grid
		/// on every tooth of TeethNumbers. The mean of the teeth, turned back onto the first tooth,
		/// becomes the nominal master grid; it is written to the master flank (Gleason) file.
		/// </summary>
		private bool MeasureMasterFlank()
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = this.GetCurrentGear();
			MasterFlank master = this.featMasterFlank;
			MeasParams mp = main.mesBevel.measParams;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			int teethNum = bvGear.BasicParams.ToothNum;

			if (MessageBox.Show(rm.GetString("ReadyToMeasure"), rm.GetString("Measure"), MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question) == DialogResult.Cancel)
				return false;
			main.pcdApplication.PartPrograms.CloseAll();
			if (master.GleasonFile.Trim() == "")
				master.GleasonFile = Path.Combine(main.DefaultGearPath, bvGear.Name + "_MasterFlank.dat");

			// Step 1: nine points a flank by hand.
			this.ShowMessageInPanel(rm.GetString("CreateMaster9PointsProg"));
			PCDLRN.PartProgram pp = this.NewPartProgram("MasterFlank9Points", ManualDCCMode.Manual);
			this.ShowMessageInPanel(rm.GetString("Measure9PointsManually"));
			this.PointCount = 0;
			this.MasterFlankType = 0;
			pp.OnAddObject += this.actPartProgramStep1_OnAddObject;
			this.frmManual3By3 = new FormMasterFlankManual3By3(this.prtWrapper, this);
			this.frmManual3By3.Show();
			this.WaitFor(() => this.frmManual3By3.isReady);
			pp.OnAddObject -= this.actPartProgramStep1_OnAddObject;
			bool ok = this.frmManual3By3.isSuccessful;
			this.frmManual3By3.Close();
			this.frmManual3By3 = null;
			if (!ok)
			{
				pp.Close();
				return false;
			}
			this.firstTipName = this.currentTipName;
			PointsMatrix manual = this.ReadGrid(pp, "CV_", "CC_", 3, 3);
			pp.Close();
			if (manual == null)
				return false;

			// Step 2: the grid spanned by the manual points, on that tooth.
			this.ShowMessageInPanel(rm.GetString("CreateMasterRefPointProg"));
			PointsMatrix grid = this.SpanGrid(manual, master.ConvexLinesNum, master.ConvexColumnsNum,
				master.ConcaveLinesNum, master.ConcaveColumnsNum);
			this.SetMovePoints(grid);
			master.MeasuredData = new ArrayList();
			master.MeasuredData.Add(grid);
			this.AssignTipForMasterFlank(ref master, main.TipList, mp.UseOnlyOneTipAngle);
			pp = this.NewPartProgram("MasterFlankRefPoints", ManualDCCMode.DCC);
			this.prtWrapper.currentTipName = this.firstTipName;
			this.prtWrapper.CreateMasterFlankDCCOneToothProgram(master, mp, this.firstTipName,
				mp.UseOnlyOneTipAngle, mp.ChangeProbeHeight, bvGear.BasicParams.GearType);
			this.ShowMessageInPanel(rm.GetString("MeasureMasterRefPointProg"));
			pp.OnObjectExecuted += this.MasterPartProgram_OnObjectExecuted;
			bool executed = this.RunPartProgram(pp);
			pp.OnObjectExecuted -= this.MasterPartProgram_OnObjectExecuted;
			PointsMatrix measured = executed ? this.ReadMasterFlankGrid(pp, 0, grid) : null;
			pp.Close();
			if (measured == null)
			{
				MessageBox.Show(rm.GetString("FailExecution"), rm.GetString("Error"));
				return false;
			}

			// Step 3: the grid on every tooth of the list.
			this.ShowMessageInPanel(rm.GetString("CreateMasterGridProg"));
			master.MeasuredData = new ArrayList();
			foreach (int tooth in master.TeethNumbers)
			{
				PointsMatrix m = this.TurnGrid(measured, tooth, (tooth - 1) * 360.0 / teethNum);
				this.SetMovePoints(m);
				m.SafeMovePoints.Add(this.SafePoint(m.ConvexPoints));
				master.MeasuredData.Add(m);
			}
			this.AssignTipForMasterFlank(ref master, main.TipList, mp.UseOnlyOneTipAngle);
			pp = this.NewPartProgram("MasterFlankGrid", ManualDCCMode.DCC);
			this.prtWrapper.currentTipName = this.firstTipName;
			this.prtWrapper.CreateMasterFlankFinalDCCProgram(master, mp, this.firstTipName,
				mp.UseOnlyOneTipAngle, mp.ChangeProbeHeight, bvGear.BasicParams.GearType);
			this.ShowMessageInPanel(rm.GetString("MeasureMasterGridPoints"));
			pp.OnObjectExecuted += this.MasterPartProgram_OnObjectExecuted;
			executed = this.RunPartProgram(pp);
			pp.OnObjectExecuted -= this.MasterPartProgram_OnObjectExecuted;
			PointsMatrix mean = null;
			if (executed)
			{
				int count = 0;
				foreach (int tooth in master.TeethNumbers)
				{
					PointsMatrix m = this.ReadMasterFlankGrid(pp, tooth, measured);
					if (m == null)
						continue;
					mean = this.AddGrid(mean, this.TurnGrid(m, 0, -(tooth - 1) * 360.0 / teethNum));
					count++;
				}
				if (count > 0)
					this.ScaleGrid(mean, 1.0 / count);
			}
			pp.Close();
			if (mean == null)
			{
				MessageBox.Show(rm.GetString("FailExecution"), rm.GetString("Error"));
				return false;
			}

			master.NominalPointsMatrix = mean;
			master.ConvexLinesNum = mean.CV_Rows;
			master.ConvexColumnsNum = mean.CV_Columns;
			master.ConcaveLinesNum = mean.CC_Rows;
			master.ConcaveColumnsNum = mean.CC_Columns;
			bvGear.MasterFlk = master;
			bvGear.IsMasterGridCreated = true;
			bvGear.RefTipName = this.firstTipName;
			main.isDirty = true;
			try
			{
				master.ExportGleasonData(master.GleasonFile, bvGear.BasicParams);
				MessageBox.Show(rm.GetString("MasterFlankDataFileCreated") + " " + master.GleasonFile, rm.GetString("Information"));
			}
			catch (Exception exc)
			{
				MessageBox.Show(rm.GetString("FailCreateGleasonFile") + " " + exc.Message, rm.GetString("Error"));
			}
			main.ClearTree();
			main.UpdateItemsTree();
			return true;
		}

		/// <summary>
		/// Reads the manual points CV_1.. and CC_1.. (row by row) of the program into a grid, in
		/// the coordinates of the alignment. Null when a point is missing.
		/// </summary>
		private PointsMatrix ReadGrid(PCDLRN.PartProgram pp, string cvPrefix, string ccPrefix, int rows, int cols)
		{
			PointsMatrix m = new PointsMatrix(0, rows, cols, rows, cols);
			string align = this.GetAlignName() + ":" + this.GetAlignName();
			PCDLRN.Commands cmds = pp.Commands;
			for (int i = 1; i <= cmds.Count; i++)
			{
				PCDLRN.Command cmd = cmds.Item(i);
				if (!cmd.IsFeature)
					continue;
				string id = cmd.ID;
				bool convex = id.StartsWith(cvPrefix);
				if (!convex && !id.StartsWith(ccPrefix))
					continue;
				int n;
				if (!int.TryParse(id.Substring(cvPrefix.Length), out n) || n < 1 || n > rows * cols)
					continue;
				DrarenoBevelPoint pt = this.GetHitPoint(cmd.FeatureCommand, 1, align, ENUM_PLANE_TYPE.DMIS_XYPLANE);
				pt.Row = (n - 1) / cols;
				pt.Col = (n - 1) % cols;
				pt.Orientation = convex ? FlankMode.Convex : FlankMode.Concave;
				if (convex)
					m.ConvexPoints[pt.Row, pt.Col] = pt;
				else
					m.ConcavePoints[pt.Row, pt.Col] = pt;
			}
			foreach (DrarenoBevelPoint pt in m.ConvexPoints)
				if (pt == null) return null;
			foreach (DrarenoBevelPoint pt in m.ConcavePoints)
				if (pt == null) return null;
			return m;
		}

		private DrarenoBevelPoint GetHitPoint(PCDLRN.FeatCmd featCmd, int hit, string align, ENUM_PLANE_TYPE plane)
		{
			PCDLRN.PointData loc = featCmd.GetHit(hit, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
				FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, align, plane);
			PCDLRN.PointData vec = featCmd.GetHit(hit, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
				FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, align, plane);
			return new DrarenoBevelPoint(loc.X, loc.Y, loc.Z, vec.I, vec.J, vec.K, 0, 0, PointType.Topography, FlankMode.Convex, 0);
		}

		/// <summary>
		/// Reads the master flank features of one tooth (MASTERFLANK_flank_step_tooth_rows_cols)
		/// into a grid shaped like the template; the hits come row by row. Null when the tooth has
		/// no complete data on a measured flank.
		/// </summary>
		private PointsMatrix ReadMasterFlankGrid(PCDLRN.PartProgram pp, int tooth, PointsMatrix template)
		{
			PointsMatrix m = new PointsMatrix(tooth, template.CV_Rows, template.CV_Columns, template.CC_Rows, template.CC_Columns);
			string align = this.GetAlignName() + ":" + this.GetAlignName();
			PCDLRN.Commands cmds = pp.Commands;
			for (int i = 1; i <= cmds.Count; i++)
			{
				PCDLRN.Command cmd = cmds.Item(i);
				if (!cmd.IsFeature || this.CheckFeatType(cmd.ID) != FeatType.Masterflank || this.CheckFeatToothNo(cmd.ID) != tooth)
					continue;
				FlankMode flank = this.CheckFeatFlank(cmd.ID);
				DrarenoBevelPoint[,] target = flank == FlankMode.Convex ? m.ConvexPoints : m.ConcavePoints;
				int cols = target.GetLength(1);
				PCDLRN.FeatCmd featCmd = cmd.FeatureCommand;
				for (int h = 1; h <= featCmd.NumHits && h <= target.Length; h++)
				{
					DrarenoBevelPoint pt = this.GetHitPoint(featCmd, h, align, ENUM_PLANE_TYPE.DMIS_NONE);
					// probe compensation is off in these programs: the hit is the ball centre
					double r = this.GetTip(this.currentTipName).Diameter / 2;
					pt.X -= r * pt.I; pt.Y -= r * pt.J; pt.Z -= r * pt.K;
					pt.Row = (h - 1) / cols;
					pt.Col = (h - 1) % cols;
					pt.Orientation = flank;
					pt.ToothNo = tooth;
					target[pt.Row, pt.Col] = pt;
				}
			}
			// A flank that was not measured keeps the template's points.
			for (int r = 0; r < m.CV_Rows; r++)
				for (int c = 0; c < m.CV_Columns; c++)
					if (m.ConvexPoints[r, c] == null)
					{
						if (this.featMasterFlank.Flanks != FlankMode.Concave) return null;
						m.ConvexPoints[r, c] = GearMath.RotatePoint(template.ConvexPoints[r, c], 0.0);
					}
			for (int r = 0; r < m.CC_Rows; r++)
				for (int c = 0; c < m.CC_Columns; c++)
					if (m.ConcavePoints[r, c] == null)
					{
						if (this.featMasterFlank.Flanks != FlankMode.Convex) return null;
						m.ConcavePoints[r, c] = GearMath.RotatePoint(template.ConcavePoints[r, c], 0.0);
					}
			return m;
		}

		/// <summary>
		/// The grid of rows x cols points spanned by the 3 x 3 manual points of each flank:
		/// positions and directions are interpolated piecewise-linearly between them.
		/// </summary>
		private PointsMatrix SpanGrid(PointsMatrix manual, int cvRows, int cvCols, int ccRows, int ccCols)
		{
			PointsMatrix m = new PointsMatrix(0, cvRows, cvCols, ccRows, ccCols);
			SpanFlank(manual.ConvexPoints, m.ConvexPoints, FlankMode.Convex);
			SpanFlank(manual.ConcavePoints, m.ConcavePoints, FlankMode.Concave);
			return m;
		}

		private static void SpanFlank(DrarenoBevelPoint[,] src, DrarenoBevelPoint[,] dst, FlankMode flank)
		{
			int sRows = src.GetLength(0), sCols = src.GetLength(1);
			int rows = dst.GetLength(0), cols = dst.GetLength(1);
			for (int r = 0; r < rows; r++)
			{
				double u = rows > 1 ? (double)r * (sRows - 1) / (rows - 1) : 0.0;
				int r0 = Math.Min((int)u, sRows - 2);
				double fu = u - r0;
				for (int c = 0; c < cols; c++)
				{
					double v = cols > 1 ? (double)c * (sCols - 1) / (cols - 1) : 0.0;
					int c0 = Math.Min((int)v, sCols - 2);
					double fv = v - c0;
					double[] w = {(1 - fu) * (1 - fv), (1 - fu) * fv, fu * (1 - fv), fu * fv};
					DrarenoBevelPoint[] p = {src[r0, c0], src[r0, c0 + 1], src[r0 + 1, c0], src[r0 + 1, c0 + 1]};
					double x = 0, y = 0, z = 0, i = 0, j = 0, k = 0;
					for (int n = 0; n < 4; n++)
					{
						x += w[n] * p[n].X; y += w[n] * p[n].Y; z += w[n] * p[n].Z;
						i += w[n] * p[n].I; j += w[n] * p[n].J; k += w[n] * p[n].K;
					}
					double len = Math.Sqrt(i * i + j * j + k * k);
					if (len > 0) { i /= len; j /= len; k /= len; }
					dst[r, c] = new DrarenoBevelPoint(x, y, z, i, j, k, r, c, PointType.Topography, flank, 0);
				}
			}
		}

		private PointsMatrix TurnGrid(PointsMatrix src, int tooth, double angle)
		{
			PointsMatrix m = new PointsMatrix(tooth, src.CV_Rows, src.CV_Columns, src.CC_Rows, src.CC_Columns);
			for (int r = 0; r < src.CV_Rows; r++)
				for (int c = 0; c < src.CV_Columns; c++)
					m.ConvexPoints[r, c] = this.NominalPoint(src.ConvexPoints[r, c], angle, r, c, FlankMode.Convex, tooth);
			for (int r = 0; r < src.CC_Rows; r++)
				for (int c = 0; c < src.CC_Columns; c++)
					m.ConcavePoints[r, c] = this.NominalPoint(src.ConcavePoints[r, c], angle, r, c, FlankMode.Concave, tooth);
			return m;
		}

		/// <summary>Adds the grid to the running sum (a copy of it when the sum is null).</summary>
		private PointsMatrix AddGrid(PointsMatrix sum, PointsMatrix m)
		{
			if (sum == null)
				return this.TurnGrid(m, 0, 0.0);
			AddFlank(sum.ConvexPoints, m.ConvexPoints);
			AddFlank(sum.ConcavePoints, m.ConcavePoints);
			return sum;
		}

		private static void AddFlank(DrarenoBevelPoint[,] sum, DrarenoBevelPoint[,] m)
		{
			for (int r = 0; r < sum.GetLength(0); r++)
				for (int c = 0; c < sum.GetLength(1); c++)
				{
					DrarenoBevelPoint s = sum[r, c], p = m[r, c];
					s.X += p.X; s.Y += p.Y; s.Z += p.Z; s.I += p.I; s.J += p.J; s.K += p.K;
				}
		}

		private void ScaleGrid(PointsMatrix m, double f)
		{
			foreach (DrarenoBevelPoint[,] g in new DrarenoBevelPoint[][,] {m.ConvexPoints, m.ConcavePoints})
				foreach (DrarenoBevelPoint p in g)
				{
					p.X *= f; p.Y *= f; p.Z *= f;
					double len = Math.Sqrt(p.I * p.I + p.J * p.J + p.K * p.K);
					if (len > 0) { p.I /= len; p.J /= len; p.K /= len; }
				}
		}

		#endregion
	}
}
