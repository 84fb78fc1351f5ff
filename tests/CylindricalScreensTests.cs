using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PCDLRN;
using Application = System.Windows.Forms.Application;
using RalraNor.Gear;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using Xunit;

namespace Gear.Tests
{
	/// <summary>The cylindrical gear screens as FormMain opens them, with the host stand-in.</summary>
	public class CylindricalScreensTests
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
		static readonly System.Resources.ResourceManager Str = new System.Resources.ResourceManager("Gear.strings", typeof(FormMain).Assembly);

		static void Call(object o, string handler) { o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { o, EventArgs.Empty }); }

		// Runs a step that may open message boxes; each box is answered Yes/OK and its text kept.
		static List<string> Answering(Action step)
		{
			List<string> texts = new List<string>();
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(b => b.GetType().Name == "MessageBoxForm" && b.Visible);
				if (f == null) return;
				texts.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
				f.DialogResult = DialogResult.Yes;
			};
			t.Start();
			try { step(); } finally { t.Stop(); t.Dispose(); }
			return texts;
		}

		// Each test on its own UI thread, so a box left open fails the test instead of hanging the
		// run. Mono's WinForms context sends to one control made on the process's first UI thread,
		// which may be gone: it is pointed at this thread, where the host's events belong.
		static void OnUi(Action body)
		{
			Exception err = null;
			Thread t = new Thread(() =>
			{
				try
				{
					Control c = new Control();
					c.CreateControl();
					typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", Any).SetValue(null, c);
					body();
				}
				catch (Exception e) { err = e; }
			}) { IsBackground = true };
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			Assert.True(t.Join(120000), "UI thread hung");
			if (err != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(err).Throw();
		}

		// Closes without the exit job.
		static void Shut(FormMain main)
		{
			main.timerMain.Stop();
			main.timerMain = null;
			main.Close();
			Directory.Delete(main.DefaultGearPath, true);
		}

		static FormMain Main()
		{
			FormMain main = new FormMain { isModGearOK = true, isModBevelGearOK = true };
			main.Show();
			Application.DoEvents();
			main.DefaultGearPath = Path.Combine(Path.GetTempPath(), "t14-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(main.DefaultGearPath);
			return main;
		}

		// File > New, cylindrical, Parameters: the parameter screen as the new-file dialog fills it.
		static FormCYGParamsDef NewGearParams(FormMain main, string name)
		{
			Call(main, "newToolStripMenuItem_Click");
			main.frmNewFile.cboGearType.SelectedIndex = 1;
			main.frmNewFile.txtPartName.Text = name;
			Call(main.frmNewFile, "btnParameters_Click");
			FormCYGParamsDef p = main.frmCYGParams;
			p.rdoAGMA.Checked = true;
			string[] fields = { "txtCYGTeethNumber 31", "txtCYGNormModule 2", "txtCYGPressAngle 20", "txtCYGFaceWidth 20",
				"txtTipCircleDiam 66", "txtRootCircleDiam 57", "txtGrade 10", "txtCYGPitchMeasDiam 62", "txtCYGPitchMeasZCoord 10",
				"txtCYGProfileMeasEditToothNo 1,16", "txtCYGProfileMeasStartDiam 59", "txtCYGProfileMeasEndDiam 65",
				"txtCYGProfileMeasZCoord 10", "txtCYGHelixMeasEditToothNo 1,16", "txtCYGHelixMeasDiam 62",
				"txtCYGHelixMeasStartZCoord 3", "txtCYGHelixMeasEndZCoord 17", "txtTipTeethNo 1,11,21", "txtRootTeethNo 1,11,21",
				"txtCYGTipDiam 66", "txtCYGRootDiam 57", "txtCYGTipZCoord 10", "txtCYGRootZCoord 10" };
			Fill(p, fields);
			return p;
		}

		static void Fill(FormCYGParamsDef p, params string[] fields)
		{
			foreach (string f in fields)
				((TextBox)p.GetType().GetField(f.Split()[0]).GetValue(p)).Text = f.Split()[1];
		}

		// A spur gear defined through File > New (define may change it on the parameter screen
		// first), and the host stand-in with a probe file.
		static FormMain SpurGear(Action<FormCYGParamsDef> define = null)
		{
			FormMain main = Main();
			FormCYGParamsDef p = NewGearParams(main, "SPUR1");
			p.rdoSpur.Checked = true;
			if (define != null) define(p);
			Call(p, "btnOK_Click");
			Call(main.frmNewFile, "btnOK_Click");
			main.pcdApplication = new PCDLRN.Application();
			main.isPcdmisLoaded = true;
			File.WriteAllText(Probe(main), "T1A0B0 0 0 1 2\n");
			return main;
		}

		// Alignment Creation for an external spur gear, built and run with OK; the plane and
		// circle are taken by hand on a gear standing at (100, 50, 0) with its top face at z 20.
		static string Probe(FormMain main) { return Path.Combine(main.DefaultGearPath, "PROBE.PRB"); }

		static string Align(FormMain main)
		{
			Call(main, "alignmentCreationToolStripMenuItem_Click");
			FormCYGAlign a = main.frmCYGAlign;
			a.cboGearType.SelectedIndex = 2;
			a.rdoCreateNewPP.Checked = true;
			a.chkMeasureNow.Checked = true;
			a.txtPartProgramName.Text = Path.Combine(main.DefaultGearPath, "ALIGN.PRG");
			a.txtAlignmentFile.Text = Path.Combine(main.DefaultGearPath, "GEARALN.aln");
			a.txtProbeFile.Text = Probe(main);
			a.numPlanePointsNum.Value = a.numCirclePointsNum.Value = 4;
			a.txtPlaneEndAngle.Text = a.txtCircleEndAngle.Text = "360";
			for (int i = 0; i < 6; i++)
			{
				double c = Math.Cos(i * 2.0), s = Math.Sin(i * 2.0);
				main.pcdApplication.Machines.Item(1).TakeHit(i < 3 ? new PointData(100 + 20 * c, 50 + 20 * s, 20, 0, 0, 1) : new PointData(100 + 33 * c, 50 + 33 * s, 10, c, s, 0));
			}
			List<string> boxes = Answering(() => Call(a, "btnOK_Click"));
			Assert.Equal(Str.GetString("AlignmentBuiltSuccessfully"), boxes[boxes.Count - 1]);
			return a.txtAlignmentFile.Text;
		}

		// The alignment job: the part program holds the manual and DCC features and alignments,
		// its run puts the part origin on the gear's axis at its top face, Z along the gear axis,
		// and the alignment is saved to its file for the measurement.
		[Fact]
		public void AlignmentIsCreatedAndRun() { OnUi(() =>
		{
			FormMain main = SpurGear();
			// A setting box emptied (the fly radius): OK is refused until it is filled in again.
			Call(main, "alignmentCreationToolStripMenuItem_Click");
			FormCYGAlign a = main.frmCYGAlign;
			Control ok = a.Controls.Find("btnOK", true)[0];
			a.txtPartProgramName.Text = a.txtAlignmentFile.Text = a.txtProbeFile.Text = Probe(main);
			Assert.True(ok.Enabled);
			a.txtFlyRad.Text = "";
			Assert.False(ok.Enabled);
			Call(a, "btnClose_Click");
			string aln = Align(main);
			Commands cmds = main.pcdApplication.ActivePartProgram.Commands;
			HashSet<string> ids = new HashSet<string>(Enumerable.Range(1, cmds.Count).Select(i => cmds.Item(i).ID));
			Assert.Subset(ids, new HashSet<string> { "MANPLN", "MANCIR", "MANALIGN", "DCCPLN", "DCCCIR", "DCCALIGN" });
			PointData o = new PointData(0, 0, 0, 0, 0, 1);
			main.currentMatrix.TransformDataBack(ref o, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
			Assert.Equal(new[] { 100.0, 50, 20, 0, 0, 1 }, new[] { o.X, o.Y, o.Z, o.I, o.J, o.K }.Select(v => Math.Round(v, 6)));
			Assert.True(File.Exists(aln));
			Shut(main);
		}); }

		// Measure with a new program for all four features, run at once; aligned runs between
		// the alignment and the measurement.
		static void Measure(FormMain main, Func<PointData, double> deviation = null, Action aligned = null)
		{
			string aln = Align(main);
			if (aligned != null) aligned();
			main.pcdApplication.Machines.Item(1).SurfaceDeviation = deviation;
			Call(main, "measureToolStripMenuItem1_Click");
			FormCYGMeasure f = main.frmCYGMeasure;
			f.txtCYGPrbFile.Text = Probe(main);
			f.txtCYGAlnFile.Text = aln;
			f.txtCYGProgramFile.Text = Path.Combine(main.DefaultGearPath, "GEAR.PRG");
			f.rdoCreateNewPP.Checked = true;
			f.chkMeasure.Checked = true;
			f.chkPCDOffline.Checked = false;
			f.chkAutoEval.Checked = false;
			Assert.Equal(new[] { Str.GetString("ReadyToMeasure") }, Answering(() => Call(f, "btnOK_Click")));
			Call(f, "btnClose_Click");
		}

		static double Deg(object p) { DrarenoBevelPoint q = (DrarenoBevelPoint)p; return Math.Atan2(q.Y, q.X) * 180 / Math.PI; }

		// The measure job on a segment gear: the program built from the gear measures the pitch
		// on the segments' teeth (the teeth between are filled in) and marks it measured,
		// profile and helix on the two listed teeth and the tip and root circles; the hits come
		// back at the nominals it sent: one pitch apart at the measuring height, diameters as
		// defined. The last segment reaches the last tooth, and the pitch evaluation reports the
		// first tooth of a later segment.
		[Fact]
		public void ProfileHelixPitchAndTipRootAreMeasured() { OnUi(() =>
		{
			FormMain main = SpurGear(p => { p.chkSegmentGear.Checked = true; p.txtIntervalNo.Text = "1-6,11-16,21-31"; });
			// 10 µm on one flank of tooth 11, the first of the second segment: 10 pitches before
			// tooth 1, whose axis the alignment turns to 215.9° on the machine, so at 99.8°.
			Measure(main, p => Math.Abs(Math.Atan2(p.Y - 50, p.X - 100) - 1.7415) < 0.1 && (p.X - 100) * p.J - (p.Y - 50) * p.I > 1 ? 0.01 : 0);
			CYGMeasFeature mf = main.mesCylGear.measFeatures;
			Assert.True(main.mesCylGear.IsPitchMeasured);
			Assert.Equal(31, mf.featPitch.LeftPoints.Count);
			Assert.Equal(31, mf.featPitch.RightPoints.Count);
			double step = Deg(mf.featPitch.LeftPoints[1]) - Deg(mf.featPitch.LeftPoints[0]);
			Assert.Equal(360.0 / 31, Math.Abs((step + 540) % 360 - 180), 6);
			Assert.Equal(10.0, ((DrarenoBevelPoint)mf.featPitch.RightPoints[5]).Z, 6);
			Assert.Equal(2, mf.featProfile.MeasuredData.Count);
			Assert.Equal(2, mf.featHelix.MeasuredData.Count);
			Assert.NotEmpty(((ToothPoints)mf.featHelix.MeasuredData[1]).LeftPoints);
			Assert.Equal(66.0, mf.featTipRoot.majDiam, 6);
			Assert.Equal(57.0, mf.featTipRoot.minDiam, 6);
			// A settings box emptied, another setting changed, Apply: refused with a message.
			Call(main, "measureToolStripMenuItem1_Click");
			main.frmCYGMeasure.txtCYGPrehitDist.Text = "";
			main.frmCYGMeasure.chkAutoSave.Checked = !main.frmCYGMeasure.chkAutoSave.Checked;
			Assert.StartsWith("Invalid parameter is defined", Answering(() => Call(main.frmCYGMeasure, "btnApply_Click")).Single());
			Call(main.frmCYGMeasure, "btnClose_Click");
			string report = Report(main, true, false);
			Assert.Contains("AddString  \"T5\", \"10.6\", 1, 3", report);
			Shut(main);

			// A helical gear in two segments: the first right pitch point keeps its own Z (the
			// ball centre, above the measuring height on the right flank, below it on the left),
			// the same as the next right point.
			main = SpurGear(p => { p.rdoRightHelix.Checked = true; p.txtHelixAngle.Text = "15"; p.chkSegmentGear.Checked = true; p.txtIntervalNo.Text = "1-15,16-31"; });
			Measure(main);
			mf = main.mesCylGear.measFeatures;
			Assert.Equal(((DrarenoBevelPoint)mf.featPitch.RightPoints[1]).Z, ((DrarenoBevelPoint)mf.featPitch.RightPoints[0]).Z, 6);
			Shut(main);

			// Pitch switched off after the alignment, the probe with a 1 mm tip for the left flank
			// of tooth 1: its left point, before the profile, is probed with that tip.
			main = SpurGear();
			Measure(main, null, () =>
			{
				main.mesCylGear.measFeatures.featPitch.MeasureNow = false;
				double h = 180.0 / 31 * Math.PI / 180;
				PointData o = new PointData(0, 0, 0, 0, 0, 1), l = new PointData(Math.Cos(h), Math.Sin(h), 0, 0, 0, 1);
				main.currentMatrix.TransformDataBack(ref o, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
				main.currentMatrix.TransformDataBack(ref l, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
				File.AppendAllText(Probe(main), string.Format(CultureInfo.InvariantCulture, "LEFT {0} {1} {2} 1\n", l.X - o.X, l.Y - o.Y, l.Z - o.Z));
			});
			PointData tip = new PointData();
			main.pcdApplication.ActivePartProgram.Commands.Item("TFL0PNT").Item(1).FeatureCommand.GetData(ref tip, FDATA_TYPES.PVT_ELETITA,
				FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
			Assert.Equal(0.5, tip.X, 6);
			Shut(main);

			// A helical gear with root teeth listed but no tip teeth: the root circle is measured.
			main = SpurGear(p => { p.rdoRightHelix.Checked = true; p.txtHelixAngle.Text = "15"; p.txtTipTeethNo.Text = ""; });
			Measure(main);
			Assert.Equal(57.0, main.mesCylGear.measFeatures.featTipRoot.minDiam, 6);
			Shut(main);
		}); }

		// The evaluate job, pitch and profile/helix as chosen; the report lines go to a socket
		// standing in for the plot server.
		static string Report(FormMain main, bool pitch, bool profileHelix)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			main.svrBevelReport = new RalraNor.Gear.SpiralBevelGear.Plot.BevelReportServer();
			main.isPlotSvrLoaded = main.isPlotSvrInited = true;
			Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			sock.Connect(listener.LocalEndpoint);
			main.svrBevelReport.plotServer.socketClient = sock;
			TcpClient server = listener.AcceptTcpClient();
			string report = null;
			Thread reader = new Thread(() => report = new StreamReader(server.GetStream()).ReadToEnd()) { IsBackground = true };
			reader.Start();
			Call(main, "analyzeToolStripMenuItem_Click");
			FormCYGEval e = main.frmCYGAnalysis;
			e.chkPitch.Checked = pitch;
			e.chkProfileHelix.Checked = profileHelix;
			Call(e, "btnOK_Click");
			sock.Shutdown(SocketShutdown.Send);
			reader.Join(5000);
			listener.Stop();
			return report;
		}

		// Pitch and runout of a gear measured with one flank 10 µm proud.
		[Fact]
		public void PitchDeviationsAreEvaluated() { OnUi(() =>
		{
			FormMain main = SpurGear();
			// 10 µm more material on one flank of the tooth at 0° (gear centre at 100, 50).
			Measure(main, p => Math.Abs(Math.Atan2(p.Y - 50, p.X - 100)) < 0.1 && (p.X - 100) * p.J - (p.Y - 50) * p.I > 0 ? 0.01 : 0);
			string report = Report(main, true, false);
			// 10 µm along the flank normal is 10.6 µm on the pitch circle (/cos 20°): single and
			// cumulative pitch 10.6, adjacent pitch twice that; tip and root as measured.
			Assert.Contains("AddString  \"T5\", \"10.6\", 1, 3", report);
			Assert.Contains("AddString  \"T5\", \"10.6\", 2, 3", report);
			Assert.Contains("AddString  \"T5\", \"21.3\", 3, 3", report);
			Assert.Contains("AddString  \"T9\", \"66.0000\", 3, 10", report);
			Shut(main);
		}); }

		static double Cell(string report, string table, int column, int row)
		{
			Match m = Regex.Match(report, "\"" + table + "\", \"([-0-9.]+)\", " + column + "," + row + "\\s");
			return double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
		}

		// Profile and helix of a right-hand helical gear whose heights lie below the top face
		// (the alignment's origin, Z out of the gear). Each left flank gets 10 µm more material
		// at the top than at the bottom, each right flank 10 µm more at the tip than at the root
		// (along the roll length). In the report's tables rows 8 and 14 are the first tooth's
		// left and right flank, columns 1 and 2 the slope and total deviation.
		[Fact]
		public void HelicalProfileSlopeAndHelixTiltAreEvaluated() { OnUi(() =>
		{
			FormMain main = SpurGear(p =>
			{
				p.rdoRightHelix.Checked = true;
				Fill(p, "txtHelixAngle 18", "txtCYGTeethNumber 23", "txtCYGNormModule 2.5", "txtCYGFaceWidth 30", "txtTipCircleDiam 65.4591",
					"txtRootCircleDiam 54.2091", "txtCYGPitchMeasDiam 60.4591", "txtCYGPitchMeasZCoord -15", "txtCYGProfileMeasStartDiam 56.709",
					"txtCYGProfileMeasEndDiam 64.459", "txtCYGProfileMeasZCoord -15", "txtCYGHelixMeasDiam 60.4591",
					"txtCYGHelixMeasStartZCoord -27", "txtCYGHelixMeasEndZCoord -3", "txtCYGTipDiam 65.4591", "txtCYGRootDiam 54.2091",
					"txtCYGTipZCoord -15", "txtCYGRootZCoord -15");
			});
			Func<double, double> roll = d => Math.Sqrt(d * d - Math.Pow(main.cylinderGear.BasicParams.BaseCircleDiam, 2)) / 2;
			Measure(main, p =>
			{
				double side = (p.X - 100) * p.J - (p.Y - 50) * p.I, d = 2 * Math.Sqrt(Math.Pow(p.X - 100, 2) + Math.Pow(p.Y - 50, 2));
				return side > 1 ? 0.01 * (p.Z - 20 + 27) / 24 : side < -1 ? 0.01 * (roll(d) - roll(56.709)) / (roll(64.459) - roll(56.709)) : 0;
			});
			string report = Report(main, false, true);
			// The tilt is a helix slope along the base helix, 10 µm / cos 16.9°; the profile sees
			// it as an offset.
			Assert.Equal(10.4, Cell(report, "T6", 1, 8));
			Assert.InRange(Cell(report, "T4", 2, 8), 0, 1);
			// The profile slope, positive for material added at the tip (its cell shows ten times
			// the µm); the helix sees it as an offset.
			Assert.InRange(Cell(report, "T4", 1, 14), 95, 105);
			Assert.InRange(Cell(report, "T4", 2, 14), 9.5, 10.5);
			Assert.Equal(0.0, Cell(report, "T6", 2, 14));
			// Evaluated over 18 of the 24 mm measured, the helix tilt is 3/4 of it, and so is the
			// total deviation: the points outside the range do not count.
			main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange = -24;
			main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange = -6;
			report = Report(main, false, true);
			Assert.Equal(7.8, Cell(report, "T6", 1, 8));
			Assert.InRange(Cell(report, "T6", 2, 8), 7.0, 7.8);
			Shut(main);
		}); }

		// The define job: a spur gear then a helical gear through File > New; OK on the parameter
		// screen gives them to the new-file dialog, whose OK makes them the main window's gear.
		[Fact]
		public void SpurAndHelicalGearsAreDefinedThroughFileNew() { OnUi(() =>
		{
			FormMain main = SpurGear();
			Assert.Equal(31, main.cylinderGear.BasicParams.ToothNum);
			Assert.Equal(CYGearType.Spur, main.cylinderGear.BasicParams.GearType);
			Assert.True(File.Exists(Path.Combine(main.DefaultGearPath, "SPUR1.pdg")));

			FormCYGParamsDef p = NewGearParams(main, "HELI1");
			p.rdoRightHelix.Checked = true;
			p.txtHelixAngle.Text = "15";
			Call(p, "btnOK_Click");
			Call(main.frmNewFile, "btnOK_Click");
			Assert.Equal("HELI1", main.cylinderGear.Name);
			Assert.Equal(CYGearType.Helical, main.cylinderGear.BasicParams.GearType);
			Assert.Equal(CYGearHelixDirection.Right, main.cylinderGear.BasicParams.HelixDirection);
			Assert.Equal(15.0, main.cylinderGear.BasicParams.HelixAngle);

			// Pitch not measured, with one of its fields left empty: OK takes the rest.
			p = NewGearParams(main, "HELI2");
			p.txtCYGPitchMeasDiam.Text = "";
			p.chkCYGPitchMeasureNow.Checked = false;
			Assert.Empty(Answering(() => Call(p, "btnOK_Click")));
			Call(main.frmNewFile, "btnOK_Click");
			Assert.Equal("HELI2", main.cylinderGear.Name);
			Assert.False(main.mesCylGear.measFeatures.featPitch.MeasureNow);
			Shut(main);
		}); }
	
		// Tolerance calculation on the new gear's pitch page: DIN grade 6 for module 2 and pitch
		// diameter 62 reads the band m 1..2, d 50..125 of the tables (µm, shown in mm).
		[Fact]
		public void PitchTolerancesAreCalculatedForTheGrade() { OnUi(() =>
		{
			FormMain main = Main();
			FormCYGParamsDef p = NewGearParams(main, "TOL1");
			p.rdoDIN.Checked = true;
			p.txtGrade.Text = "6";
			Call(p, "btnPitchCalcTol_Click");
			Assert.Equal(new[] { "0.0070", "0.0250", "0.0090", "0.0160" }, new[] { p.txtCYGPitchEvalTolIndError.Text,
				p.txtCYGPitchEvalTolCumError.Text, p.txtCYGPitchEvalTolAdjError.Text, p.txtCYGPitchEvalTolRunout.Text });
			Shut(main);
		}); }

		static int Quality(double deviation, double module, double diameter)
		{
			int q = 0;
			double tol = 0;
			GearMath.GearTols(1, "Q", "fp", ref q, ref tol, deviation, module, 0, diameter, 20, 31, 1, 0, 0, 0);
			return q;
		}

		// The quality class is the first grade whose tolerance holds the deviation: at the
		// boundary it is that grade, just over it the next; the bands follow the gear's size.
		[Fact]
		public void QualityClassChangesAtTheGradeBoundary()
		{
			Assert.Equal(5, Quality(5.0, 2, 62));
			Assert.Equal(6, Quality(5.01, 2, 62));
			Assert.Equal(5, Quality(7.0, 4, 200));
			Assert.Equal(6, Quality(7.01, 4, 200));
			Assert.Equal(-1, Quality(81, 2, 62));
		}

		// Opens an editor from its button on the parameter screen; once shown, it is filled in
		// and its OK pressed.
		static void Edit<T>(FormCYGParamsDef p, string button, Action<T> fill) where T : Form
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				T f = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible);
				if (f == null) return;
				t.Stop();
				fill(f);
				Press(f, "btnOK");
			};
			t.Start();
			try { Call(p, button); } finally { t.Stop(); t.Dispose(); }
		}

		static void Press(Form f, string button) { ((Button)f.Controls.Find(button, false)[0]).PerformClick(); }

		// The tooth list and segment editors: the profile teeth and the segments (3 even ones
		// from tooth 1 to 10) edited in their dialogs reach the new gear; an empty tooth list, a
		// trailing comma and a first segment not starting at tooth 1 are refused.
		[Fact]
		public void ToothListAndSegmentsAreEdited() { OnUi(() =>
		{
			FormMain main = Main();
			FormCYGParamsDef p = NewGearParams(main, "SEG1");
			p.rdoSpur.Checked = true;
			Edit<FormEditToothno>(p, "btnProfEditToothNo_Click", d => d.txtToothNo.Text = "");
			Assert.Equal(new[] { Str.GetString("NonZeroTeetnNumberProfile") }, Answering(() => Call(p, "btnOK_Click")));
			Edit<FormEditToothno>(p, "btnProfEditToothNo_Click", d => d.txtToothNo.Text = "2,9,");
			Assert.StartsWith("Invalid parameter is defined", Answering(() => Call(p, "btnOK_Click")).Single());
			Edit<FormEditToothno>(p, "btnProfEditToothNo_Click", d => d.txtToothNo.Text = "2,9,20");
			p.chkSegmentGear.Checked = true;
			p.txtIntervalNo.Text = "2-10";
			Assert.Equal(new[] { "Invalid tooth segment is defined, the start tooth index should be 1 in the first segment." },
				Answering(() => Call(p, "btnOK_Click")));
			Edit<FormSegInterval>(p, "btnEditIntervals_Click", d =>
			{
				d.numStartToothNo.Value = 1;
				d.numEndToothNo.Value = 10;
				d.numSegmentNum.Value = 3;
				Press(d, "btnAddRange");
			});
			Assert.Empty(Answering(() => Call(p, "btnOK_Click")));
			Call(main.frmNewFile, "btnOK_Click");
			Assert.True(main.cylinderGear.BasicParams.IsSegmentGear);
			Assert.Equal("1-10,11-20,21-30", main.cylinderGear.BasicParams.SegmentIntervalsToothNo);
			Assert.Equal("2,9,20", main.mesCylGear.measFeatures.featProfile.TeethList);
			Assert.Equal(3, main.mesCylGear.measFeatures.featProfile.TeethNumber);
			Shut(main);
		}); }
	}
}
