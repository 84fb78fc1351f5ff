using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Plot;
using Xunit;

namespace Gear.Tests
{
	/// <summary>One Plosrv.exe from the tests' folder on a free port, which the registry value
	/// ServerAddress names only while the server starts or a client connects.</summary>
	public sealed class PlotServerFixture : IDisposable
	{
		const string Key = @"Software\DRARENO\Quindos6\Quindos\Environments\PloSrv\PloSrv";
		public readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		public readonly string Tmp = Path.Combine(Path.GetTempPath(), "plosrv-" + Guid.NewGuid().ToString("N"));
		public readonly int Port;
		Process server;
		readonly StringBuilder output = new StringBuilder();

		public PlotServerFixture()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			ProcessStartInfo psi = new ProcessStartInfo("mono", "Plosrv.exe Test PloSrv 47111174") { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["MONO_WINFORMS_XIM_STYLE"] = "disabled";
			Pointed(() =>
			{
				server = Process.Start(psi);
				server.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
				server.BeginOutputReadLine();
				for (int i = 0; ; i++)
					try { using (new TcpClient("127.0.0.1", Port)) break; }
					catch (SocketException) { if (i == 300) { server.Kill(); server.WaitForExit(); } if (server.HasExited) throw; Thread.Sleep(200); }
			});
			Directory.CreateDirectory(Tmp);
		}

		public void Pointed(Action a)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Key))
			{
				object old = k.GetValue("ServerAddress");
				k.SetValue("ServerAddress", " " + Port);
				k.Flush();   // Mono's registry writes its file later otherwise
				try { a(); }
				finally
				{
					if (old == null) k.DeleteValue("ServerAddress"); else k.SetValue("ServerAddress", old);
					k.Flush();
				}
			}
		}

		public BevelPlotServer Connect()
		{
			BevelPlotServer ps = new BevelPlotServer();
			ps.socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			ps.socketClient.Connect(IPAddress.Loopback, Port);
			lock (output) mark = output.Length;
			return ps;
		}

		int mark;
		public string Printed;   // since the last Connect, up to the last Save

		/// <summary>The XML of the pages (null: not saved), once the server has answered the unknown
		/// command sent after them (commands run in order).</summary>
		public string[] Save(BevelPlotServer ps, params int[] pages)
		{
			string[] files = pages.Select(p => Path.Combine(Tmp, Guid.NewGuid().ToString("N") + ".xml")).ToArray();
			for (int i = 0; i < pages.Length; i++) ps.WriteToPlotterServer("SavePage " + pages[i] + " " + files[i]);
			string marker = "Marker" + Guid.NewGuid().ToString("N");
			ps.WriteToPlotterServer(marker);
			for (int i = 0; Printed == null || !Printed.Contains(marker); i++, Thread.Sleep(100))
			{
				Assert.True(i < 1200 && !server.HasExited, "the server did not get to " + marker);
				lock (output) Printed = output.ToString().Substring(mark);
			}
			return files.Select(f => File.Exists(f) ? File.ReadAllText(f, Encoding.Unicode) : null).ToArray();
		}

		public void Dispose()
		{
			if (!server.HasExited) server.Kill();
			server.WaitForExit(10000);
			Directory.Delete(Tmp, true);
		}
	}

	[CollectionDefinition("PlotServer", DisableParallelization = true)]
	public class PlotServerCollection : ICollectionFixture<PlotServerFixture> { }

	/// <summary>The plot server's jobs over TCP, through BevelPlotServer's command lines. Pages stay
	/// from test to test: page numbers count from the end (-1: the newest); none removes the last.</summary>
	[Collection("PlotServer")]
	public class PlotServerTests
	{
		readonly PlotServerFixture srv;
		public PlotServerTests(PlotServerFixture srv) { this.srv = srv; }

		BevelPlotServer Page(string text)
		{
			BevelPlotServer ps = srv.Connect();
			ps.LoadFrame(Path.Combine(srv.Dir, "SpiralBevelTopographyLayout_en.XML"));
			ps.AddString("T1", text, 1, 9);
			return ps;
		}

		static int Count(string s, string part) { return s.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

		[Fact]
		public void PageFromALayoutHoldsTheCurveAndTheTexts()
		{
			BevelPlotServer ps = Page("P-4711");
			ps.SetMargins(0, 17, 15, 12, 9);
			ps.DrawString("PLOFLD1", "hello curve", 20, 20, 60, 5, 0, "AR", 4, "Black", 0x20001, 0, 0);
			ArrayList pts = new ArrayList();
			// 3.25 and 9 hold the bytes 0x0A and 0x22 that BinEncode escapes
			foreach (double[] xy in new[] { new[] { 3.25, 9 }, new double[] { 9, 20 }, new[] { 17, 3.25 }, new double[] { 25, 40 } })
				pts.Add(new LPoint { x = xy[0], y = xy[1], cls = 10, pta = 34 });
			ps.DrawCurve(CurveStyle.DrawCurve, "PLOFLD1", 0, 0, "Line", CurveColors.Red, pts);
			string page = srv.Save(ps, -1)[0];
			ps.Disconnect();
			Assert.Contains("<Text Value=\"P-4711\" />", page);
			Assert.Contains("<Text Value=\"hello curve\" />", page);
			Assert.Contains("<Spacing Left=\"17\" Right=\"15\" Top=\"12\" Bottom=\"9\" />", page);
			Assert.Contains("<String Value=\"Line\" />", page);
			Assert.Equal(4, Count(page, "<Pt2d "));
			Assert.Contains("<Pt2d X=\"3.25\" Y=\"9\" Cls=\"10\" CrvAt=\"34\" />", page);
			Assert.Contains("<Pt2d X=\"17\" Y=\"3.25\" Cls=\"10\" CrvAt=\"34\" />", page);

			// a client on a thread with a decimal-comma culture (this one, not FormMain's UI thread)
			System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				ps = Page("P-4712");
				ps.SetMargins(0, 17.5f, 15, 12, 9);
				page = srv.Save(ps, -1)[0];
				ps.Disconnect();
			}
			finally { Thread.CurrentThread.CurrentCulture = culture; }
			Assert.Contains("<Spacing Left=\"17.5\" Right=\"15\" Top=\"12\" Bottom=\"9\" />", page);
		}

		[Fact]
		public void PagesAreSyncedSelectedAndDeleted()
		{
			Page("page A").Disconnect();
			Page("page B").Disconnect();
			BevelPlotServer ps = Page("page C");
			ps.Sync(1);            // locks the current page (C)
			ps.Sync(0);            // and unlocks it
			ps.SelPage(-3, 0);     // A becomes the current page
			ps.DelPage(-2);        // B goes
			string[] pages = srv.Save(ps, 0, -2, -1);
			ps.Disconnect();
			Assert.Contains("page A", pages[0]);
			Assert.Null(pages[1]);
			Assert.Contains("page C", pages[2]);
			Assert.DoesNotContain("Sync", srv.Printed);
			Assert.Equal(1, Count(srv.Printed, "SavePage: SavePage failed"));
		}

		[Fact]
		public void PrintingAllPagesWithoutAPrinterLeavesTheServerRunning()
		{
			BevelPlotServer ps = Page("printed");
			ps.WriteToPlotterServer("PrintAllPages");
			string page = srv.Save(ps, -1)[0];
			ps.Disconnect();
			Assert.Contains("printed", page);
			Assert.DoesNotContain("PrintAllPages", srv.Printed);
		}

		[Fact]
		public void UnknownCommandsAndWrongArgumentsAreReportedAndTheServerGoesOn()
		{
			BevelPlotServer ps = Page("goes on");
			ps.WriteToPlotterServer("Frobnicate 1 2");
			ps.WriteToPlotterServer("Sync abc");                   // Module's handler: the error state
			ps.WriteToPlotterServer("SetMargins 0,a,15,12,9");     // a service method: no number
			ps.LoadFrame("/nonexistent/layout.XML");               // a service method that fails
			string page = srv.Save(ps, -1)[0];
			ps.Disconnect();
			Assert.Contains("unknown command Frobnicate", srv.Printed);
			Assert.Contains("Sync: wrong or missing argument", srv.Printed);
			Assert.Contains("SetMargins: ", srv.Printed);
			Assert.Contains("LoadFrame: LoadFrame failed", srv.Printed);
			Assert.Contains("goes on", page);
		}
		// BevelModelTests' measured gear: teeth 1, 6, 11 (16 not measured), tooth 6 10 um off at one
		// convex point (tolerance 8 um), tooth 5's convex pitch point 20 um off
		static readonly Lazy<Analysis> measured = new Lazy<Analysis>(() => (Analysis)typeof(BevelModelTests)
			.GetMethod("Measured", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));

		/// <summary>Connects as the main program does, builds the report, saves the pages it made.</summary>
		string[] Report(int pages, Action<BevelReportServer, BevelGear, PlotInformation, MeasFeature> create)
		{
			BevelReportServer rs = new BevelReportServer();
			srv.Pointed(() => rs.Initialize(srv.Dir));
			Measure mes = measured.Value.bvMeasure;
			create(rs, mes.bvGear, new PlotInformation { PartNumber = "P-4711", Inspector = "tserver" }, mes.measFeatures);
			string[] saved = srv.Save(rs.plotServer, Enumerable.Range(-pages, pages).ToArray());
			rs.plotServer.Disconnect();
			rs.plotServer.socketClient.Close();
			Assert.Equal(pages, rs.PageNumber);
			return saved;
		}

		[Fact]
		public void OneToothTopographyReport()
		{
			string page = Report(1, (rs, gear, info, f) => rs.CreateReports(gear, info, f.featTopograph, 1))[0];
			Assert.Contains("Tooth No. 6", page);
			// 20 grid lines, 9 + 9 profiles, 5 + 5 helices, 45 + 45 spikes, 2 marks
			Assert.Equal(140, Count(page, "<PlotCurve>"));
			Assert.Contains("<String Value=\"Spike_R45\" />", page);
			Assert.Contains("<Text Value=\"P-4711\" />", page);
			Assert.Contains("<Text Value=\"10.0\" />", page);     // the 10 um point
			Assert.Contains("<Text Value=\"\u25C4\" />", page);   // over the 8 um tolerance (@@25C4)
		}

		[Fact]
		public void AllTeethTopographyReportEndsWithTheAverageTooth()
		{
			string[] pages = Report(5, (rs, gear, info, f) => rs.CreateReports(gear, info, f.featTopograph));
			Assert.Equal(new[] { "Tooth No. 1", "Tooth No. 6", "Tooth No. 11", "Tooth No. 16", "Average Tooth" },
				pages.Select(p => Regex.Match(p, @"Tooth No\. \d+|Average Tooth").Value));
			Assert.All(pages, p => Assert.Equal(140, Count(p, "<PlotCurve>")));
			Assert.Contains("<Text Value=\"3.3\" />", pages[4]);   // 10 um over three measured teeth
		}

		[Fact]
		public void ReportHeaderHoldsTheRootCone()
		{
			BasicParam bp = measured.Value.bvMeasure.bvGear.BasicParams;
			ConeDef root = bp.ConeRoot;
			bp.ConeRoot.halfAngle = 27;
			bp.ConeRoot.zCoordOfApex = 2.5;
			try
			{
				string page = Report(1, (rs, gear, info, f) => rs.CreateReports(gear, info, f.featPitch))[0];
				Assert.Contains("<Text Value=\"27,2.5\" />", page);
			}
			finally { bp.ConeRoot = root; }
		}

		[Fact]
		public void PitchRunoutReport()
		{
			string page = Report(1, (rs, gear, info, f) => rs.CreateReports(gear, info, f.featPitch))[0];
			for (int i = 1; i <= 5; i++) Assert.Contains("<String Value=\"Name" + i + "\" />", page);
			Assert.Equal(5, Count(page, "<CurveStyle Value=\"BarChart\""));
			Assert.Equal(100, Count(page, "<Pt2d "));                // a bar per tooth in each chart
			Assert.Contains("<Text Value=\"20.0\" />", page);      // fp of tooth 5's right flank
			Assert.Contains("<Text Value=\"40.0\" />", page);      // its fu
		}

		[Fact]
		public void DeletingAllPagesLeavesTheServerRunning()
		{
			BevelPlotServer ps = Page("before");
			ps.DelAllPages();
			srv.Save(ps);
			Thread.Sleep(1000);   // the viewer shows no page
			ps.LoadFrame(Path.Combine(srv.Dir, "SpiralBevelTopographyLayout_en.XML"));
			ps.AddString("T1", "after", 1, 9);
			string[] pages = srv.Save(ps, 2, 1);
			ps.Disconnect();
			Assert.Null(pages[0]);
			Assert.Contains("after", pages[1]);   // numbers start again at 1
		}
	}
}
