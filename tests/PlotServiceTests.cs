using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Drareno.Drawing;
using Drareno.Plotting.Model;
using Drareno.Printing;
using Drareno.Services.Plotting;
using Drareno.Util;
using Xunit;

namespace Gear.Tests
{
	/// <summary>The plot service as the plot server drives it: PlotService.Instance, pages by number,
	/// frames by path "page/frame". Each test uses its own page numbers (the service is one per process).</summary>
	public class PlotServiceTests : IDisposable
	{
		static readonly IPlotService ps = PlotService.Instance;
		readonly string dir = Path.Combine(Path.GetTempPath(), "plotsvc-" + Guid.NewGuid().ToString("N"));

		static PlotServiceTests()
		{
			// the formatters are otherwise registered only when the service registry starts
			Drareno.Xml.XmlFormatterRegistry.Init(Path.GetTempPath());
		}

		public PlotServiceTests() { Directory.CreateDirectory(dir); }
		public void Dispose() { Directory.Delete(dir, true); }

		/// <summary>A linear plot frame "nr/lp" with both scales set and an empty curve "c1".</summary>
		static void PlotPage(int nr)
		{
			string lp = nr + "/lp";
			Assert.True(ps.AddPage(nr, "A4", "Portrait", 0, 0));
			Assert.True(ps.DfnLinearPlotFld(lp));
			Assert.True(ps.SetBox(lp, 10, 10, 150, 100, 0));
			Assert.True(ps.AddLinearPlot(lp, 0, 0, 0, 0, 0, false, false));
			Assert.True(ps.SetScale(lp, 0, 0, true, 0, 10, 0));
			Assert.True(ps.SetScale(lp, 0, 0, false, 0, 10, 0));
			Assert.True(ps.AddCurve(lp, 0, 0, "c1", false));
		}

		static ArrayList Parabola()
		{
			ArrayList pts = new ArrayList();
			for (int i = 0; i <= 10; i++) pts.Add(new Pt2d(i, i * i / 10f));
			return pts;
		}

		/// <summary>Exports through the service and counts the pixels that are not white.</summary>
		int Ink(Func<string, bool> export)
		{
			string f = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".png");
			Assert.True(export(f));
			using (Bitmap b = new Bitmap(f)) return Ink(b);
		}

		static int Ink(Bitmap b)
		{
			int n = 0;
			for (int x = 0; x < b.Width; x++)
				for (int y = 0; y < b.Height; y++)
				{
					Color c = b.GetPixel(x, y);
					if (c.R < 200 || c.G < 200 || c.B < 200) n++;
				}
			return n;
		}

		[Fact]
		public void PageWithCurveRendersTheCurveIntoTheBitmap()
		{
			PlotPage(601);
			int empty = Ink(f => ps.ExportPage(601, f, 400, 560, "png"));
			Assert.True(ps.AddPoints("601/lp", 0, 0, "c1", Parabola()));
			int drawn = Ink(f => ps.ExportPage(601, f, 400, 560, "png"));
			Assert.True(drawn > empty + 100, "curve pixels: " + empty + " -> " + drawn);
			ps.DelPage(601);

			// a reversed auto-scaled x axis drawn before its curve has points keeps its direction
			PlotPage(602);
			Assert.True(ps.SetAxisRevMode("602/lp", 0, 0, false, true, 2) && ps.SetAxisAutoScale("602/lp", 0, 0, false, true));
			Assert.True(ps.SetCurveAtt("602/lp", 0, 0, "c1", 1, true, false, false, 0, 0, 0, 0, 0, false));
			Ink(f => ps.ExportPage(602, f, 400, 560, "png"));
			Assert.True(ps.AddPoints("602/lp", 0, 0, "c1", Parabola()));
			Ink(f => ps.ExportPage(602, f, 400, 560, "png"));
			string saved = Path.Combine(dir, "p602.xml");
			Assert.True(ps.SavePage(602, saved));
			Assert.Contains("<M M1=\"10\" M2=\"0\"", File.ReadAllText(saved));
			ps.DelPage(602);
		}

		[Fact]
		public void XmlSaveAndLoadGiveBackTheSameFrames()
		{
			PlotPage(611);
			Assert.True(ps.AddPoints("611/lp", 0, 0, "c1", Parabola()));
			string page = Path.Combine(dir, "p611.xml"), frame = Path.Combine(dir, "lp.xml");
			Assert.True(ps.SavePage(611, page));
			Assert.True(ps.SaveFrame("611/lp", frame, ""));
			Assert.True(ps.LoadPage(612, page));
			Assert.True(ps.AddPage(613, "A4", "Portrait", 0, 0));
			Assert.True(ps.LoadFrame("613/copy", frame));

			Assert.True(ps.UseFrame("612/lp"));
			Assert.True(ps.UseFrame("613/copy"));
			string a = Path.Combine(dir, "a.png"), b = Path.Combine(dir, "b.png");
			Assert.True(ps.ExportPage(611, a, 300, 420, "png"));
			Assert.True(ps.ExportPage(612, b, 300, 420, "png"));
			Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(b));
			Assert.Equal(Ink(f => ps.ExportFrame("611/lp", f, 300, 200, "png")),
				Ink(f => ps.ExportFrame("613/copy", f, 300, 200, "png")));
			ps.DelPage(611); ps.DelPage(612); ps.DelPage(613);
		}

		[Fact]
		public void PageArchiveIsReadBackAndRewrittenAtAnotherLevel()
		{
			PlotPage(621);
			string xml = Path.Combine(dir, "p621.xml"), zip = Path.Combine(dir, "pages.zip");
			Assert.True(ps.SavePage(621, xml));
			ps.DelPage(621);
			IPageRef pref = PageUtil.Load(xml);
			Assert.NotNull(pref);

			PageArchive pa = new PageArchive(zip, 9);
			Assert.True(pa.Save(pref, "one", 0));
			Assert.True(pa.Save(pref, "two", 0));
			Assert.True(pa.Close());
			// reopened at level 1: "two" is copied over from the old archive on Close
			pa = new PageArchive(zip, 1);
			// the old archive is kept beside the new one, not in the working folder
			Assert.True(File.Exists(Path.Combine(dir, "pages_0.zip")));
			Assert.True(pa.Save(pref, "one", 0));
			Assert.True(pa.Close());

			string[] names = PageUtil.List(new[] { zip });
			Assert.Equal(new[] { zip + "@one.xml", zip + "@two.xml" }, names);
			foreach (string n in names)
			{
				IPageRef back = PageUtil.Load(n);
				Assert.Equal(zip, back.Page.Archive);
				Assert.NotNull(back.Page.FindFrame("lp"));
				// an entry named without the page extension keeps its name after the archive's
				back.Page.File = Path.GetFileNameWithoutExtension(back.Page.File);
				Assert.Equal(n, back.Page.DefaultFileName);
			}
		}

		[Fact]
		public void CylinderPlotProjectsItsCurveIntoTheViews()
		{
			Assert.True(ps.AddPage(631, "A4", "Portrait", 0, 0));
			Assert.True(ps.DfnCylPlotFld("631/cyl"));
			Assert.True(ps.SetBox("631/cyl", 10, 10, 180, 150, 0));
			Assert.True(ps.SetCylPlotFldAutoLayout("631/cyl", 60, 60, 60, "pae", "pb"));
			Assert.True(ps.SetCylPlotFldProjection("631/cyl", new float[] { -60, 0, 30, 1, 1, 1 }));
			double[] none = new double[6];
			Assert.False(ps.AddCylPlot("631/cyl", 0, 0, 50, -0.01f, 0.01f, new double[5]));
			Assert.True(ps.AddCylPlot("631/cyl", 0, 0, 50, -0.01f, 0.01f, none));
			int empty = Ink(f => ps.ExportFrame("631/cyl", f, 360, 300, "png"));

			ArrayList pts = new ArrayList(); // three rings (angle, radius, height), seen tilted in the projection view
			for (int z = 0; z <= 40; z += 20)
				for (int phi = 0; phi < 360; phi += 10)
					pts.Add(new Pt3d(phi, 25 + 0.005f * (float)System.Math.Sin(3 * phi * System.Math.PI / 180), z));
			Assert.True(ps.AddCylPlotCurve("631/cyl", 0, 0, "k1", none, pts));
			int drawn = Ink(f => ps.ExportFrame("631/cyl", f, 360, 300, "png"));
			Assert.True(drawn > empty + 100, "curve pixels: " + empty + " -> " + drawn);
			ps.DelPage(631);
		}

		/// <summary>The print document with a sheet drawn into a bitmap (no printer here: Print() would throw).</summary>
		class Sheets : PagePrintDocument
		{
			public bool Print(Bitmap b)
			{
				using (Graphics g = Graphics.FromImage(b))
				{
					g.Clear(Color.White);
					Rectangle r = new Rectangle(0, 0, b.Width, b.Height);
					PrintPageEventArgs e = new PrintPageEventArgs(g, r, r, new PageSettings());
					OnPrintPage(e);
					return e.HasMorePages;
				}
			}
		}

		[Fact]
		public void PrintingAllPagesDrawsOneSheetPerPage()
		{
			string xml = Path.Combine(dir, "p.xml");
			PlotPage(651);
			Assert.True(ps.AddPoints("651/lp", 0, 0, "c1", Parabola()));
			Assert.True(ps.SavePage(651, xml));
			ps.DelPage(651);
			Sheets doc = new Sheets();
			doc.PageList = new[] { PageUtil.Load(xml).Page, PageUtil.Load(xml).Page };
			using (Bitmap sheet = new Bitmap(210, 297))
			{
				sheet.SetResolution(25.4f, 25.4f); // 1 pixel a millimetre
				Assert.True(doc.Print(sheet));
				Assert.InRange(Ink(sheet), 100, 2000);
				Assert.False(doc.Print(sheet));
				Assert.InRange(Ink(sheet), 100, 2000);
				Assert.True(doc.Print(sheet)); // the next job starts again at the first page
				// a list set while a job is cut off midway is printed from its own first page
				doc.PageList = new[] { PageUtil.Load(xml).Page, PageUtil.Load(xml).Page };
				Assert.True(doc.Print(sheet));
			}
			doc.Dispose();
		}

		[Fact]
		public void UnknownPageAndUndefinedFrameAreRefused()
		{
			string png = Path.Combine(dir, "none.png");
			Assert.False(ps.SelectPage(649, 0));
			Assert.False(ps.ExportPage(649, png, 10, 10, "png"));
			Assert.False(ps.SavePage(649, Path.Combine(dir, "none.xml")));
			Assert.False(ps.DfnLinearPlotFld("649/lp"));
			Assert.False(ps.LoadPage(649, Path.Combine(dir, "missing.xml")));

			Assert.True(ps.AddPage(641, "A4", "Portrait", 0, 0));
			Assert.False(ps.AddPage(641, "A4", "Portrait", 0, 0));
			Assert.False(ps.UseFrame("641/nope"));
			Assert.False(ps.DfnLinearPlotFld("641/nope/lp"));
			Assert.False(ps.AddCurve("641/nope", 0, 0, "c1", false));
			Assert.False(ps.ExportFrame("641/nope", png, 10, 10, "png"));
			Assert.True(ps.DfnLinearPlotFld("641/lp"));
			// a frame of another kind is as good as none for the cylinder plot handler
			Assert.False(ps.AddCylPlot("641/lp", 0, 0, 50, -1, 1, new double[6]));
			Assert.False(File.Exists(png));
			ps.DelPage(641);
		}
	}
}
