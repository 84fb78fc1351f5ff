using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using RalraNor.Gear;
using RalraNor.Gear.SpiralBevelGear.DrarenoServer;
using RalraNor.Gear.SpiralBevelGear.Lib;
using Xunit;

namespace Gear.Tests
{
	/// <summary>The bevel gear screens as FormMain opens them, with the measuring host stand-in.</summary>
	public class BevelScreensTests
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly double[] Origin = { 100, 200, -257 };   // part origin in machine coordinates, as aligned below

		static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, All).GetValue(o); }
		static void Pump() { for (int i = 0; i < 10; i++) Application.DoEvents(); }
		static void Menu(FormMain f, string item) { Get<ToolStripMenuItem>(f, item).PerformClick(); Pump(); }
		static void Click(object form, string button) { Get<Button>(form, button).PerformClick(); Pump(); }

		/// <summary>Runs tick every ms milliseconds (also inside modal loops) until it returns true.</summary>
		static Timer Every(int ms, Func<bool> tick)
		{
			Timer t = new Timer { Interval = ms };
			t.Tick += delegate { if (tick()) t.Stop(); };
			t.Start();
			return t;
		}

		/// <summary>Answers every modal box that opens while it runs.</summary>
		static Timer Answer(DialogResult r)
		{
			return Every(50, () =>
			{
				foreach (Form m in Application.OpenForms)
					if (m.Modal) { m.DialogResult = r; break; }
				return false;
			});
		}

		static void Close(FormMain f) { using (Answer(DialogResult.No)) f.Close(); }

		/// <summary>Picks file in the open-file dialog the next browse button shows.</summary>
		static Timer Pick(string file)
		{
			return Every(100, () =>
			{
				Form d = Application.OpenForms.Cast<Form>().LastOrDefault(m => m.Modal);
				if (d == null) return false;
				foreach (Control c in d.Controls)
					if (c is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = file;
				foreach (Control c in d.Controls)
					if (c is Button b && b.Text == "Open") b.PerformClick();
				return true;
			});
		}

		static void Hit(PCDLRN.PartProgram pp, double[] p, PCDLRN.OBTYPE? feature)
		{
			pp.ActiveMachine.TakeHit(new PCDLRN.PointData(p[0], p[1], p[2], p[3], p[4], p[5]));
			if (feature != null) { pp.AddObject(feature.Value); Pump(); }
		}

		static double[] Machine(DrarenoBevelPoint p, double turn)
		{
			DrarenoBevelPoint q = GearMath.RotatePoint(p, turn);
			return new[] { q.X + Origin[0], q.Y + Origin[1], q.Z + Origin[2], q.I, q.J, q.K };
		}

		/// <summary>File > New > Parameters: a 20-tooth ring gear (or pinion), DIN 3965 grade 7, topography of 4 teeth and pitch;
		/// the host stand-in and a probe file of one 2 mm tip in the gear folder.</summary>
		static FormMain NewGear(bool pinion)
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bvscreens" + Guid.NewGuid().ToString("N"))).FullName;
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\WAI\Gear\Options"))
			{
				k.SetValue("DefWorkingFolder", dir);
				k.SetValue("LogFileName", Path.Combine(dir, "log.txt"));
			}
			FormMain f = new FormMain { isModGearOK = true, isModBevelGearOK = true };
			f.Show();
			Pump();
			f.pcdApplication = new PCDLRN.Application();
			f.isPcdmisLoaded = true;
			File.WriteAllText(Path.Combine(dir, "PRB.prb"), "T1A0B0 0 0 1 2\n");
			Menu(f, "newToolStripMenuItem");
			FormNew n = f.frmNewFile;
			n.txtPartName.Text = "RING";
			Click(n, "btnParameters");
			FormGearParams p = f.frmBVGParams;
			p.txtNumberOfTeeth.Text = "20";
			p.txtNormModule.Text = "5";
			p.txtPitchConeDist.Text = "100";
			p.txtToothWidth.Text = "30";
			p.txtHalfPitchConeAng.Text = "30";
			p.cboGearType.SelectedIndex = pinion ? 0 : 1;
			p.rdoDIN3965.Checked = true;
			p.txtGrade.Text = "7";
			p.numTopoTeethNum.Value = 4;
			p.chkTopoMeasureNow.Checked = true;
			p.chkCYGPitchMeasureNow.Checked = true;
			Click(p, "btnOK");
			Click(n, "btnOK");
			return f;
		}

		// The wizard's hand hits: three on the plane at machine Z -300, four on the circle of radius 40 about X 100, Y 200.
		static void HitPlane(PCDLRN.PartProgram pp)
		{
			Hit(pp, new double[] { 60, 200, -300, 0, 0, 1 }, null);
			Hit(pp, new double[] { 140, 200, -300, 0, 0, 1 }, null);
			Hit(pp, new double[] { 100, 260, -300, 0, 0, 1 }, PCDLRN.OBTYPE.OB_PLANE);
		}

		static void HitCircle(PCDLRN.PartProgram pp)
		{
			for (int n = 0; n < 4; n++)
			{
				double c = Math.Cos(n * Math.PI / 2), s = Math.Sin(n * Math.PI / 2);
				Hit(pp, new[] { 100 + 40 * c, 200 + 40 * s, -310, c, s, 0 }, n == 3 ? PCDLRN.OBTYPE.OB_CIRCLE : (PCDLRN.OBTYPE?)null);
			}
		}

		/// <summary>Alignment Creation > Measure, then the wizard: plane BV_PLN at machine Z -300 and circle BV_CIR
		/// (radius 40 about X 100, Y 200) by hand; Done builds and runs the alignment program.</summary>
		static string Align(FormMain f)
		{
			Menu(f, "alignmentCreationToolStripMenuItem");
			FormAlignment a = f.frmAlignment;
			a.txtProbeFile.Text = Path.Combine(f.DefaultGearPath, "PRB.prb");
			a.txtAlignFile.Text = Path.Combine(f.DefaultGearPath, "GEAR.aln");
			a.txtAlignId.Text = "GEAR";
			using (Answer(DialogResult.Yes))
			{
				Click(a, "btnMeasure");
				AlignWizard w = f.frmAlignWizard;
				PCDLRN.PartProgram pp = w.ActivePartProgram;
				HitPlane(pp);
				Click(w, "buttonDone");
				HitCircle(pp);
				Click(w, "buttonDone");
			}
			return a.txtAlignFile.Text;
		}

		/// <summary>A point of tooth 1's flank (machine coordinates): line row, column col of a 3 x 3 grid.</summary>
		static double[] Flank(bool convex, int row, int col)
		{
			double s = convex ? 1 : -1, a = s * (4.0 + 0.2 * row) * Math.PI / 180, r = 40 + 5 * col;
			return new[] { r * Math.Cos(a) + Origin[0], r * Math.Sin(a) + Origin[1], -20.0 + 2 * row + Origin[2], -s * Math.Sin(a), s * Math.Cos(a), 0 };
		}

		/// <summary>Master Flank > Measure, nine points a flank taken by hand in the manual 3 x 3 dialog;
		/// concaveLines, where given, is set as the concave line count in the Master Flank settings first.</summary>
		static FormMain WithMasterFlank(int concaveLines = 0)
		{
			FormMain f = NewGear(false);
			Align(f);
			bool convexFirst = !((BevelGear)f.bevelGears[0]).BasicParams.IsConvexOnRightSide;
			Menu(f, "mAsterFlankToolStripMenuItem");
			FormMeasure m = (FormMeasure)Array.Find(f.MdiChildren, c => c is FormMeasure);
			m.txtProbeFile.Text = Path.Combine(f.DefaultGearPath, "PRB.prb");
			if (concaveLines > 0)
				using (Every(100, () =>
				{
					FormMasterFlankParams d = Application.OpenForms.OfType<FormMasterFlankParams>().FirstOrDefault(x => x.Modal);
					if (d == null) return false;
					d.txtMasterLinesNumConcave.Text = concaveLines.ToString();
					d.btnOK.PerformClick();
					return true;
				}))
					Click(m, "btnMasterFlankSetting");
			using (Answer(DialogResult.OK))
			using (Every(100, () =>
			{
				FormMasterFlankManual3By3 d = Get<FormMasterFlankManual3By3>(m, "frmManual3By3");
				if (d == null || !d.Visible) return false;
				PCDLRN.PartProgram pp = Get<PartProgramWrapper>(d, "prtWrapper").partProgram;
				foreach (bool convex in new[] { convexFirst, !convexFirst })
					for (int n = 0; n < 9; n++)
						Hit(pp, Flank(convex, n / 3, n % 3), PCDLRN.OBTYPE.OB_POINT);
				d.btnDone.PerformClick();
				return true;
			}))
				Click(m, "btnMeasure");
			Click(m, "btnCancel");
			return f;
		}

		[Fact]
		public void DefineGearAndPinion()
		{
			FormMain f = NewGear(false);
			BevelGear g = (BevelGear)f.bevelGears[0];
			Assert.Equal(20, g.BasicParams.ToothNum);
			Assert.Equal(SpiralBevelType.Hypoid, g.BasicParams.GearType);
			Assert.True(File.Exists(f.ActiveFileName));

			// Modify Geometric Parameters: a pinion, its pitch tolerances calculated (DIN 3965: 2 (R - b/2) sin 30 = 85)
			Menu(f, "modifyGeometricParametersToolStripMenuItem");
			FormGearParams p = f.frmBVGParams;
			p.cboGearType.SelectedIndex = 0;
			p.tabCtrlParams.SelectedTab = p.tabPagePitch;
			Pump();
			Click(p, "btnPitchCalcTols");
			// a module box left empty is refused: OK is off until it holds a value
			p.txtNormModule.Text = "";
			Assert.False(p.btnOK.Enabled);
			p.txtNormModule.Text = "5";
			p.txtTopoMeasTeethNum.Text = "*";   // every tooth, after the list of 4 set before
			Click(p, "btnOK");
			Assert.Equal(SpiralBevelType.Spiral, g.BasicParams.GearType);
			Assert.Equal(Enumerable.Range(1, 20), f.mesBevel.measFeatures.featTopograph.TeethNumbers);
			int grade = 7;
			double Fp = 0;
			new DrarenoBevelQualityNumber().GearBVTolQua(ref grade, ref Fp, 2, "T", "Fp", 0.0, 85, 5, 0, "N");
			Assert.True(Fp > 0);
			Assert.Equal(Fp, f.mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCV, 4);
			// AGMA 2009 before any master flank: the mid-face diameter 85 stands in for the one through the concave reference point
			Menu(f, "modifyGeometricParametersToolStripMenuItem");
			p = f.frmBVGParams;
			p.rdoAGMA2009.Checked = true;
			Click(p, "btnOK");
			Menu(f, "modifyGeometricParametersToolStripMenuItem");
			p = f.frmBVGParams;
			p.tabCtrlParams.SelectedTab = p.tabPagePitch;
			Pump();
			Click(p, "btnPitchCalcTols");
			Click(p, "btnOK");
			grade = 7;
			Fp = 0;
			new DrarenoBevelQualityNumber().GearBVTolQua(ref grade, ref Fp, 0, "T", "Fp", 0.0, 85, 5, 0, "N");
			Assert.True(Fp > 0);
			Assert.Equal(Fp, f.mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCV, 4);
			Close(f);
		}

		[Fact]
		public void CreateAlignmentThroughWizard()
		{
			FormMain f = NewGear(false);
			string aln = Align(f);
			Assert.Null(f.frmAlignWizard);
			Assert.Equal(aln, f.mesBevel.measParams.AlignmentFile);
			// the saved alignment: Z up from the plane, origin at the circle's centre, 43 above the plane
			string[] line = Array.Find(File.ReadAllLines(aln), l => l.StartsWith("GEAR ")).Split(' ');
			Assert.Equal(new[] { "0", "0", "1", "100", "200", "-257" }, new[] { line[7], line[8], line[9], line[10], line[11], line[12] });

			// a number box left empty or with two decimal points is refused: Apply and Measure stay off until it reads as a number
			Menu(f, "alignmentCreationToolStripMenuItem");
			FormAlignment a = f.frmAlignment;
			a.txtClearanceHeight.Text = "";
			Assert.False(Get<Button>(a, "btnApply").Enabled);
			a.txtClearanceHeight.Text = "50";
			a.textPrehitDist.Text = "1..5";
			Get<CheckBox>(a, "checkBoxFaceRoot").CheckState = CheckState.Checked;   // as a click sets it
			Assert.False(Get<Button>(a, "btnApply").Enabled);
			Assert.False(Get<Button>(a, "btnMeasure").Enabled);
			a.textPrehitDist.Text = "1.5";
			Click(a, "btnApply");
			Assert.Equal(1.5, f.mesBevel.measParams.alnPrehitDist);
			// with the face cone: the circle taken again at the check step after the last feature, then Back (which indexed past the feature list)
			using (Answer(DialogResult.Yes))
			{
				Click(a, "btnMeasure");
				AlignWizard w = f.frmAlignWizard;
				PCDLRN.PartProgram pp = w.ActivePartProgram;
				HitPlane(pp);
				// Re Measure DCC of the plane at machine Z -300 puts each of its new hits on the plane
				Get<TextBox>(w, "txtHitNum").Text = "3";
				w.txtStartAng.Text = "0";
				w.txtEndAng.Text = "360";
				Click(w, "btnReMeasureDCC");
				PCDLRN.Commands cmds = pp.Commands;
				int pln = Enumerable.Range(1, cmds.Count).First(i => cmds.Item(i).ID == "BV_PLN");
				string[] z = Enumerable.Range(pln + 1, cmds.Count - pln).Select(i => cmds.Item(i)).TakeWhile(c => c.Type != PCDLRN.OBTYPE.OB_END_MEAS)
					.Where(c => c.IsHit).Select(c => c.GetText(PCDLRN.ENUM_FIELD_TYPES.OB_ZAXIS, 0)).ToArray();
				Assert.Equal(new[] { "-300", "-300", "-300" }, z);
				Click(w, "buttonDone");
				HitCircle(pp);
				Click(w, "buttonDone");
				HitCircle(pp);
				Click(w, "btnBack");
				Assert.False(w.buttonDone.Enabled);
				// Re Measure DCC at that step, with its hit count given, re-measures the last feature (it indexed past the list too)
				Get<TextBox>(w, "txtHitNum").Text = "4";
				Click(w, "btnReMeasureDCC");
				Click(w, "buttonCancel");
			}
			Close(f);
		}

		[Fact]
		public void MeasureAndExportMasterFlank()
		{
			FormMain f = WithMasterFlank();
			BevelGear g = (BevelGear)f.bevelGears[0];
			Assert.True(g.IsMasterGridCreated);
			PointsMatrix nom = g.MasterFlk.NominalPointsMatrix;
			// the mean of the listed teeth, each turned back onto tooth 1, is the grid spanned by the hand-taken points
			double[] first = Machine(nom.ConvexPoints[0, 0], 0), last = Machine(nom.ConcavePoints[nom.CC_Rows - 1, nom.CC_Columns - 1], 0);
			for (int i = 0; i < 6; i++)
			{
				Assert.Equal(Flank(true, 0, 0)[i], first[i], 3);
				Assert.Equal(Flank(false, 2, 2)[i], last[i], 3);
			}
			MasterFlank back = new MasterFlank();
			back.ImportGleasonData(g.MasterFlk.GleasonFile);
			Assert.Equal(nom.CV_Rows * nom.CV_Columns, back.NominalPointsMatrix.CV_Rows * back.NominalPointsMatrix.CV_Columns);
			Assert.Equal(nom.ConcavePoints[1, 1].Y, back.NominalPointsMatrix.ConcavePoints[1, 1].Y, 3);
			Close(f);
		}

		[Fact]
		public void MasterFlankWithMoreConcaveThanConvexLines()
		{
			FormMain f = WithMasterFlank(11);
			BevelGear g = (BevelGear)f.bevelGears[0];
			Assert.True(g.IsMasterGridCreated);
			PointsMatrix nom = g.MasterFlk.NominalPointsMatrix;
			Assert.Equal(11, nom.CC_Rows);
			Assert.True(nom.CV_Rows < nom.CC_Rows);
			// the last concave line was measured too: it ends at the last hand-taken concave point
			double[] last = Machine(nom.ConcavePoints[nom.CC_Rows - 1, nom.CC_Columns - 1], 0);
			for (int i = 0; i < 6; i++)
				Assert.Equal(Flank(false, 2, 2)[i], last[i], 3);
			Close(f);
		}

		[Fact]
		public void MeasureRefPointsTopographyAndPitch()
		{
			FormMain f = WithMasterFlank();
			BevelGear g = (BevelGear)f.bevelGears[0];
			PointsMatrix nom = g.MasterFlk.NominalPointsMatrix;
			f.isPlotSvrLoaded = f.isPlotSvrInited = true;   // the plot server is not started: reports are not asked for
			Menu(f, "measureToolStripMenuItem1");
			FormMeasure m = f.frmMeasure;
			m.txtProbeFile.Text = Path.Combine(f.DefaultGearPath, "PRB.prb");
			m.txtTopoFile.Text = Path.Combine(f.DefaultGearPath, "TOPO.prg");
			m.txtPitchFile.Text = Path.Combine(f.DefaultGearPath, "PITCH.prg");
			m.chkAutoEval.Checked = false;
			using (Answer(DialogResult.OK))
			using (Every(100, () =>
			{
				FormTwoRefPoints d = Get<FormTwoRefPoints>(m, "frmTwoRefPoints");
				if (d == null || !d.Visible) return false;
				// the master's reference points of tooth 1 taken by hand
				MasterFlank mf = g.MasterFlk;
				PCDLRN.PartProgram pp = Get<PartProgramWrapper>(m, "prtWrapper").partProgram;
				Hit(pp, Machine(nom.ConvexPoints[Math.Min(Math.Max(mf.ConvexRefPointLine, 1), nom.CV_Rows) - 1, Math.Min(Math.Max(mf.ConvexRefPointColumn, 1), nom.CV_Columns) - 1], 0), PCDLRN.OBTYPE.OB_POINT);
				Hit(pp, Machine(nom.ConcavePoints[Math.Min(Math.Max(mf.ConcaveRefPointLine, 1), nom.CC_Rows) - 1, Math.Min(Math.Max(mf.ConcaveRefPointColumn, 1), nom.CC_Columns) - 1], 0), PCDLRN.OBTYPE.OB_POINT);
				Get<Button>(d, "btnStart").PerformClick();
				return true;
			}))
				Click(m, "btnMeasure");
			Topograph topo = f.mesBevel.measFeatures.featTopograph;
			Pitch pitch = f.mesBevel.measFeatures.featPitch;
			// the program probed each listed tooth at the master grid turned onto it, and measured there
			Assert.Equal(new[] { 1, 6, 11, 16 }, topo.TeethNumbers);
			PointsMatrix nom6 = (PointsMatrix)topo.NominalData[1], meas6 = (PointsMatrix)topo.MeasuredData[1];
			double[] n = Machine(nom.ConvexPoints[4, 2], 90), at = Machine(nom6.ConvexPoints[4, 2], 0), got = Machine(meas6.ConvexPoints[4, 2], 0);
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(n[i], at[i], 3);
				Assert.Equal(n[i], got[i], 3);
			}
			Assert.Equal(20, pitch.MeasuredData.Count);
			Close(f);
		}

		[Fact]
		public void FaceRootConesAndMasterFlankImport()
		{
			FormMain f = NewGear(false);
			BevelGear g = (BevelGear)f.bevelGears[0];
			// a 3 x 2 master flank file, and one cut short
			MasterFlank src = new MasterFlank { NominalPointsMatrix = new PointsMatrix(0, 3, 2, 3, 2) };
			for (int n = 0; n < 6; n++)
			{
				src.NominalPointsMatrix.ConvexPoints[n / 2, n % 2] = new DrarenoBevelPoint(40 + 5 * (n % 2), 3, 2 * (n / 2), 0, 1, 0, n / 2, n % 2, PointType.Topography, FlankMode.Convex, 0);
				src.NominalPointsMatrix.ConcavePoints[n / 2, n % 2] = new DrarenoBevelPoint(40 + 5 * (n % 2), -3, 2 * (n / 2), 0, -1, 0, n / 2, n % 2, PointType.Topography, FlankMode.Concave, 0);
			}
			string dat = Path.Combine(f.DefaultGearPath, "MASTER.dat"), bad = Path.Combine(f.DefaultGearPath, "BAD.dat");
			src.ExportGleasonData(dat, g.BasicParams);
			File.WriteAllLines(bad, File.ReadAllLines(dat).Where(l => !l.StartsWith("3 2 ")).ToArray());

			// Modify Geometric Parameters: face and root cones, the master flank browsed for
			Menu(f, "modifyGeometricParametersToolStripMenuItem");
			FormGearParams p = f.frmBVGParams;
			p.txtHalfFaceConeAng.Text = "32.5";
			p.txtZCoordOfFaceCone.Text = "-3";
			p.txtHalfRootConeAng.Text = "27";
			p.txtZCoordOfRootCone.Text = "2.5";
			using (Pick(dat))
				Click(p, "btnBrowseMasterFlank");
			Assert.Equal(12, Get<ListView>(p, "lstVwMasterFlank").Items.Count);
			// a file missing a point is refused: the grid read before stays
			using (Pick(bad))
				Assert.Throws<FormatException>(() => Get<Button>(p, "btnBrowseMasterFlank").PerformClick());
			Pump();
			Click(p, "btnOK");

			Assert.Equal(32.5, g.BasicParams.ConeFace.halfAngle);
			Assert.Equal(-3, g.BasicParams.ConeFace.zCoordOfApex);
			Assert.Equal(27, g.BasicParams.ConeRoot.halfAngle);
			Assert.Equal(2.5, g.BasicParams.ConeRoot.zCoordOfApex);
			PointsMatrix nom = g.MasterFlk.NominalPointsMatrix;
			Assert.Equal(dat, g.MasterFlk.GleasonFile);
			Assert.Equal(new[] { 3, 2, 3, 2 }, new[] { nom.CV_Rows, nom.CV_Columns, nom.CC_Rows, nom.CC_Columns });
			Assert.Equal(45, nom.ConvexPoints[2, 1].X);
			Assert.Equal(4, nom.ConcavePoints[2, 1].Z);
			Assert.Equal(-1, nom.ConcavePoints[2, 1].J);
			Close(f);
		}
	}
}
