/*
 * Drives the running page viewer through its own menus from the test thread, and checks opening,
 * the Pages list, export, zoom and rotation, XML search, settings shortcuts, a properties button
 * and the refusal of a non-page file. The constructor waits for the registry's plot and page
 * services and then for the viewer form's handle. After that, every control access is marshalled
 * to the form's thread through UI. SavedPage builds a parabola page and saves it through the plot
 * service. Open hands a file to the viewer's Open(string) method and waits on the status bar's
 * Busy flag, and Tab finds the tab whose page holds that file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Pages;
using Drareno.Services.Plotting;
using Xunit;

namespace Gear.Tests
{
	/// <summary>The page viewer as the registry starts it (the IPageHandler), driven through its menus
	/// on the shared UI thread. Its controls and handlers are internal: reached by type and member name.</summary>
	public class PageViewerTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Each test instance gets its own folder named by a fresh GUID, so saved pages never
		/// collide, and Dispose deletes it recursively.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "pv-" + Guid.NewGuid().ToString("N"));
		readonly Form view;

		public PageViewerTests()
		{
			Directory.CreateDirectory(dir);
			IServiceRegistry r = ServiceRegistry.GetInstance();
			// Fails at once if the shared registry is already stopped, instead of waiting out the
			// timeout below.
			Assert.True(r.RegistryState != RegistryState.Stopped, "the registry was shut down before the page viewer tests");
			Wait(() => r.GetService(typeof(IPlotService)) != null && r.GetService(typeof(IPageHandler)) != null);
			view = ((IApplication)r.GetService(typeof(IPageHandler))).View;
			Wait(() => view.IsHandleCreated);
		}

		public void Dispose() { Directory.Delete(dir, true); }

		static void Wait(Func<bool> done)
		{
			// Polls every 100 ms for at most 300 tries, about 30 seconds, then asserts once more
			// so that a timeout fails the test.
			for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
			Assert.True(done());
		}

		/// <summary>
		/// Runs f on the form's thread and blocks until it returns; calls with no result return a
		/// dummy 0 to use this overload.
		/// </summary>
		T UI<T>(Func<T> f) { return (T)view.Invoke(f); }

		static object Get(object o, string name) { return o.GetType().GetProperty(name, Any).GetValue(o); }

		static T[] Find<T>(Control c) where T : Control
		{
			// Collects matches in post-order: each child's subtree comes before the child and the
			// control itself comes last, so index 0 is the first match met in that order.
			return c.Controls.Cast<Control>().SelectMany(Find<T>).Concat(c is T ? new[] { (T)c } : new T[0]).ToArray();
		}

		static MenuItem Item(Menu menu, string text)
		{
			// For each item in order, gives the item if its text matches exactly, or else a match
			// found below it. A match under an earlier item therefore wins over a later sibling,
			// and null means none was found.
			return menu.MenuItems.Cast<MenuItem>().Select(i => i.Text == text ? i : Item(i, text)).FirstOrDefault(i => i != null);
		}

		TabPage Tab(string file)
		{
			// Compares the page's File with the exact path that was opened; gives null while no
			// tab shows that file.
			return UI(() => Find<TabControl>(view)[0].TabPages.Cast<TabPage>().FirstOrDefault(t => ((IPage)Get(t, "Page")).File == file));
		}

		/// <summary>A page with a parabola, saved by the plot service to the given file.</summary>
		string SavedPage(string name, int nr)
		{
			IPlotService ps = (IPlotService)ServiceRegistry.GetInstance().GetService(typeof(IPlotService));
			string file = Path.Combine(dir, name), lp = nr + "/lp";
			Assert.True(ps.AddPage(nr, "A4", "Portrait", 0, 0));
			Assert.True(ps.DfnLinearPlotFld(lp) && ps.SetBox(lp, 10, 10, 150, 100, 0) && ps.AddLinearPlot(lp, 0, 0, 0, 0, 0, false, false));
			Assert.True(ps.SetScale(lp, 0, 0, true, 0, 10, 0) && ps.SetScale(lp, 0, 0, false, 0, 10, 0) && ps.AddCurve(lp, 0, 0, "c1", false));
			// Eleven points for x = 0..10 with y = x*x/10; for example x = 10 gives y = 10, so the
			// curve spans both 0..10 scales set above.
			Assert.True(ps.AddPoints(lp, 0, 0, "c1", new System.Collections.ArrayList(Enumerable.Range(0, 11).Select(i => new Pt2d(i, i * i / 10f)).ToArray())));
			Assert.True(ps.SavePage(nr, file));
			return file; // the page stays in the plot service and in the viewer: see the report on removing the last tab

		}

		/// <summary>What File > Open and the recent-files menu run with the chosen names; waits until the load has ended.</summary>
		void Open(string file)
		{
			PlotStatusBar bar = UI(() => Find<PlotStatusBar>(view)[0]);
			// Waits for any earlier load to end first, and again after the call, so the viewer is
			// idle when Open returns.
			Wait(() => !UI(() => bar.Busy));
			// The Open overload is picked by its single string parameter.
			UI(() => view.GetType().GetMethod("Open", Any, null, new[] { typeof(string) }, null).Invoke(view, new object[] { file }));
			Wait(() => !UI(() => bar.Busy));
		}

		/// <summary>Opens the file and gives back its tab.</summary>
		TabPage Opened(string file)
		{
			Open(file);
			Wait(() => Tab(file) != null);
			return Tab(file);
		}

		void Click(string text) { Item(view.Menu, text).PerformClick(); }

		[Fact]
		public void OpenedPageFileIsShownAndListedInPagesMenu()
		{
			Opened(SavedPage("opened.xml", 701));
			string[] list = UI(() =>
			{
				MenuItem pages = Item(view.Menu, "Pages");
				// Raises the Popup event by reflection, as opening the menu would, then reads the
				// item texts.
				typeof(MenuItem).GetMethod("OnPopup", Any).Invoke(pages, new object[] { EventArgs.Empty });
				return pages.MenuItems.Cast<MenuItem>().Select(i => i.Text).ToArray();
			});
			Assert.Contains(list, t => t.EndsWith(": opened.xml"));
		}

		[Fact]
		public void ExportWritesTheSelectedPageAsImage()
		{
			TabPage tab = Opened(SavedPage("export.xml", 721));
			string png = Path.Combine(dir, "export.png");
			ImageSaveDialog dlg = (ImageSaveDialog)view.GetType().GetField("_exportDialog", Any).GetValue(view);
			// BeginInvoke, because the modal dialog would block an Invoke until it closed; the
			// test then polls for the dialog.
			view.BeginInvoke(new MethodInvoker(() => { Find<TabControl>(view)[0].SelectedTab = tab; Click("Export..."); }));
			Wait(() => UI(() => dlg.Visible));
			UI(() =>
			{
				dlg.FilterIndex = Array.IndexOf(ImageTypes.ImageExtensions, ".png");
				Find<TextBox>(dlg)[0].Text = png;
				((Button)dlg.AcceptButton).PerformClick();
				return 0;
			});
			Wait(() => UI(() => !dlg.Visible));
			// An empty UI call returns only after the form's thread has handled what was queued
			// before it.
			UI(() => 0); // the export runs in the same call as the dialog
			using (Bitmap b = new Bitmap(png))
			{
				Assert.Equal(1000, b.Width); // the default image size, the page's width on a portrait page
				Assert.Equal(1414, b.Height);
				int ink = 0;
				// Samples every second pixel in both directions and counts those darker than
				// brightness 0.8. More than 100 shows that the page was drawn.
				for (int x = 0; x < b.Width; x += 2)
					for (int y = 0; y < b.Height; y += 2)
						if (b.GetPixel(x, y).GetBrightness() < 0.8) ink++;
				Assert.True(ink > 100, "dark pixels: " + ink);
			}
		}

		[Fact]
		public void ZoomAndRotateSetTheScaleAndRotationOfTheShownPage()
		{
			TabPage tab = Opened(SavedPage("zoom.xml", 731));
			IPage page = (IPage)Get(tab, "Page");
			// The panel's type is reached by name, and Single requires exactly one such panel on
			// the tab.
			Control panel = UI(() => Find<Control>(tab).Single(c => c.GetType().Name == "PvImagePanel"));
			Func<double> scale = () => (double)Get(panel, "ScaleFactor");
			Func<int> rotation = () => (int)Get(panel, "Rotation");
			object[] r = UI(() =>
			{
				// A fixed client size gives the fit commands a known panel size.
				view.ClientSize = new Size(800, 900);
				Find<TabControl>(view)[0].SelectedTab = tab;
				Click("Autoscale"); // off: zoom mode
				Click("200%");
				double zoom = scale();
				Click("Rotate Left");
				int left = rotation();
				Click("Fit to Width");
				double width = scale();
				Click("Fit to Height");
				double height = scale();
				Click("Best Fit");
				double best = scale();
				Click("Rotate Right");
				Click("Rotate Right");
				int right = rotation();
				// The parent's size is read in the same call, so the scales are checked against
				// the size they were computed for.
				return new object[] { zoom, left, width, height, best, right, panel.Parent.Width, panel.Parent.Height };
			});
			Assert.Equal(2.0, (double)r[0]);
			Assert.Equal(90, r[1]);
			// Left turned 0 to 90, and two right turns from 90 end at 270.
			Assert.Equal(270, r[5]);
			// turned a quarter, the page's height lies across the panel
			double w = page.Height * Scaling.ScreenScale, h = page.Width * Scaling.ScreenScale;
			int pw = (int)r[6], ph = (int)r[7];
			Assert.True(pw > 100 && ph > 100, "panel " + pw + " x " + ph);
			// Fit to Width leaves room for the vertical scroll bar: with 700 free pixels and 350
			// pixels of turned page, the scale is 2.0. Fit to Height subtracts the horizontal bar
			// instead, and Best Fit takes the smaller ratio with no bars subtracted.
			Assert.Equal((pw - SystemInformation.VerticalScrollBarWidth) / w, (double)r[2], 3);
			Assert.Equal((ph - SystemInformation.HorizontalScrollBarHeight) / h, (double)r[3], 3);
			Assert.Equal(Math.Min(pw / w, ph / h), (double)r[4], 3);
		}

		[Fact]
		public void SearchUpInTheXmlListingFindsTheLastMatchAndMovesUpOnEachClick()
		{
			TabPage tab = Opened(SavedPage("search.xml", 741));
			SearchDialog dlg = (SearchDialog)view.GetType().GetField("_searchDialog", Any).GetValue(view);
			Func<string, object> field = n => typeof(SearchDialog).GetField(n, Any).GetValue(dlg);
			int[] r = UI(() =>
			{
				Find<TabControl>(view)[0].SelectedTab = tab;
				Click("Xml Listing");
				Click("Search...");
				RichTextBox box = (RichTextBox)Get(tab, "SourceBox");
				// last is the listing's last non-blank line, trimmed.
				string text = box.Text, last = text.TrimEnd().Split('\n').Last().Trim();
				((CheckBox)field("searchUp")).Checked = true;
				// Each call sets the pattern, presses Next and returns the start of the selection
				// as the found position.
				Func<string, int> next = p => { dlg.SearchPattern = p; ((Button)field("nextButton")).PerformClick(); return box.SelectionStart; };
				// The array fills left to right, so each search runs before the position it is
				// compared with. Escaping makes the last line match literally.
				int[] found = { next(System.Text.RegularExpressions.Regex.Escape(last)), text.LastIndexOf(last), next("<"), next("<"), text.LastIndexOf('<'), text.LastIndexOf('<', text.LastIndexOf('<') - 1) };
				Click("Search...");
				Click("Xml Listing");
				return found;
			});
			Assert.Equal(r[1], r[0]); // the last closing tag, at the end of the listing
			Assert.Equal(r[4], r[2]);
			Assert.Equal(r[5], r[3]); // the next click goes on upward
		}

		[Fact]
		public void DeletingShortcutsInTheSettingsSearchPathTabShowsTheNextOne()
		{
			Form dlg = (Form)view.GetType().GetField("_settingsDialog", Any).GetValue(view);
			// The settings dialog is modal, so the menu click is queued and the dialog polled for.
			view.BeginInvoke(new MethodInvoker(() => Click("Settings...")));
			Wait(() => UI(() => dlg.Visible));
			string[] r = UI(() =>
			{
				// Setting DialogResult in finally closes the modal dialog even when a step throws,
				// which lets the queued click return.
				try
				{
					Drareno.Controls.Tab.SearchPathTab tab = Find<Drareno.Controls.Tab.SearchPathTab>(dlg)[0];
					((TabControl)tab.Parent).SelectedTab = tab;
					Func<string, Control> field = n => (Control)tab.GetType().GetField(n, Any).GetValue(tab);
					ComboBox keys = (ComboBox)field("keyBox");
					Button del = (Button)field("delFile");
					// Three clicks add three entries, named <name_1> to <name_3> with values
					// <file_1> to <file_3>, as the expected result shows.
					for (int i = 0; i < 3; i++) ((Button)field("addFile")).PerformClick();
					keys.SelectedItem = "<name_1>";
					// Deleting the selected first entry shows the next one; the second delete
					// shows <name_3>.
					del.PerformClick();
					string first = keys.Text + " " + field("valueBox").Text;
					del.PerformClick();
					return new[] { first, keys.Text + " " + field("valueBox").Text };
				}
				finally { dlg.DialogResult = DialogResult.Cancel; }
			});
			Wait(() => UI(() => !dlg.Visible));
			Assert.Equal(new[] { "<name_2> <file_2>", "<name_3> <file_3>" }, r);
		}

		[Fact]
		public void FileButtonInThePagePropertiesPointsLeftWhilePressed()
		{
			TabPage tab = Opened(SavedPage("props.xml", 751));
			Form dlg = (Form)view.GetType().GetField("_pgPropsDialog", Any).GetValue(view);
			view.BeginInvoke(new MethodInvoker(() => { Find<TabControl>(view)[0].SelectedTab = tab; Click("Properties..."); }));
			Wait(() => UI(() => dlg.Visible));
			bool[] left = UI(() =>
			{
				try
				{
					Drareno.Controls.Tab.FileInfoTab info = Find<Drareno.Controls.Tab.FileInfoTab>(dlg)[0];
					((TabControl)info.Parent).SelectedTab = info;
					Button button = (Button)info.GetType().GetField("fileButton", Any).GetValue(info);
					Func<bool> pointsLeft = () =>
					{
						// the arrow is 10 pixels wide at (Width-1)/2-5: its base column has more ink than its tip's
						using (Bitmap b = new Bitmap(button.Width, button.Height))
						{
							button.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
							// r is used for both the first column and the first row: a
							// 75-pixel-wide button gives r = 32, so columns 33 and 40 are compared
							// over rows 32 to 41.
							int r = (button.Width - 1) / 2 - 5, near = 0, far = 0;
							for (int y = r; y < r + 10; y++)
							{
								if (b.GetPixel(r + 1, y).GetBrightness() < 0.3) near++;
								if (b.GetPixel(r + 8, y).GetBrightness() < 0.3) far++;
							}
							// A left-pointing arrow has its tip on the left, so its left column
							// holds fewer dark pixels.
							return near < far;
						}
					};
					bool released = pointsLeft();
					// The first click presses the button and the second releases it again.
					button.PerformClick();
					bool pressed = pointsLeft();
					button.PerformClick();
					return new[] { released, pressed };
				}
				finally { dlg.DialogResult = DialogResult.Cancel; }
			});
			Wait(() => UI(() => !dlg.Visible));
			Assert.Equal(new[] { false, true }, left); // as its comment says: pressed points left, released points right
		}

		[Fact]
		public void NotAPageFileIsRefusedAndTheViewerStaysUsable()
		{
			string bad = Path.Combine(dir, "bad.xml");
			File.WriteAllText(bad, "this is not a page");
			Open(bad);
			// A page opened after the bad file shows that the viewer still loads, and the bad file
			// must have no tab.
			string good = SavedPage("after.xml", 711);
			Opened(good);
			Assert.Null(Tab(bad));
		}
	}
}
