/*
 * Drives the one-per-process service registry and its WinForms windows end to end. Registry()
 * waits until the plot service appears, because it is added later. The helpers reach windows
 * through non-public members and run every click and control read on the owning form's thread with
 * Invoke. All tests share one registry, its windows and its log, and they run in method-name order
 * so that the explorer test, which shuts the registry down for good, comes last.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Services;
using Drareno.Services.Log;
using Drareno.Services.Pages;
using Drareno.Services.Persistence;
using Drareno.Services.Plotting;
using Drareno.Xml;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Gear.Tests
{
	/// <summary>The registry is one per process and its shutdown is final: the tests run by name, the shutdown last.</summary>
	public class ByName : ITestCaseOrderer
	{
		public System.Collections.Generic.IEnumerable<T> OrderTestCases<T>(System.Collections.Generic.IEnumerable<T> cases) where T : ITestCase
		{
			// Ordinal sort by method name: "LogViewer…" < "Registry…" < "ServiceBar…" <
			// "ServiceExplorer…", which puts the shutdown test at the end.
			return cases.OrderBy(c => c.TestMethod.Method.Name);
		}
	}

	/// <summary>
	/// The collection name is the one RegistryLast sorts after every other collection.
	/// </summary>
	[Collection("ServiceRegistry"), TestCaseOrderer("Gear.Tests.ByName", "Gear.Tests")]
	public class ServiceFrameworkTests
	{
		/// <summary>
		/// Accepts every message, so FilterMessages returns the whole log.
		/// </summary>
		class All : ILogFilter { public bool Match(ILogMessage m) { return true; } }

		static IServiceRegistry Registry()
		{
			IServiceRegistry r = ServiceRegistry.GetInstance();
			Wait(() => r.GetService(typeof(IPlotService)) != null); // AutoSetup runs on the explorer's thread
			return r;
		}

		static void Wait(Func<bool> done)
		{
			// Polls at most 300 times, 100 ms apart (about 30 s); the assert checks once more, so
			// a condition that turns true during the last sleep still passes.
			for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
			Assert.True(done());
		}

		static object Internal(string type, string member)
		{
			Type t = typeof(ServiceRegistry).Assembly.GetType(type);
			BindingFlags f = BindingFlags.Static | BindingFlags.NonPublic;
			PropertyInfo p = t.GetProperty(member, f);
			// Static non-public property first, then a field of the same name.
			return p != null ? p.GetValue(null) : t.GetField(member, f).GetValue(null);
		}

		static T[] Find<T>(Control c) where T : Control
		{
			// Depth-first search: matches among the children come before the control itself.
			return c.Controls.Cast<Control>().SelectMany(Find<T>).Concat(c is T ? new[] { (T)c } : new T[0]).ToArray();
		}

		static MenuItem Item(Menu menu, string text)
		{
			// Takes an item whose text matches; otherwise searches that item's own submenu. The
			// first hit in menu order wins.
			return menu.MenuItems.Cast<MenuItem>().Select(i => i.Text == text ? i : Item(i, text)).FirstOrDefault(i => i != null);
		}

		static void Click(Control owner, Menu menu, string text)
		{
			// PerformClick runs on the owner's UI thread, because menu handlers touch controls.
			owner.Invoke(new MethodInvoker(() => Item(menu, text).PerformClick()));
		}

		static ToolBarButton[] BarButtons()
		{
			Form bar = (Form)Internal("Drareno.Applic.ApplicBar", "Instance");
			// Buttons of the first ToolBar found on the service bar form, read on that form's
			// thread.
			return (ToolBarButton[])bar.Invoke(new Func<ToolBarButton[]>(() => Find<ToolBar>(bar)[0].Buttons.Cast<ToolBarButton>().ToArray()));
		}

		[Fact]
		public void RegistryStartsWithTheLogFileAndRegistryServicesAndAutoSetupAddsThePlotService()
		{
			IServiceRegistry r = Registry();
			Assert.Equal(RegistryState.Started, r.RegistryState);
			Assert.IsAssignableFrom<ILogService>(r.GetService(typeof(ILogService)));
			Assert.IsAssignableFrom<IFileServiceFactory>(r.GetService(typeof(IFileServiceFactory)));
			Assert.IsAssignableFrom<IRegistryServiceFactory>(r.GetService(typeof(IRegistryServiceFactory)));
			Assert.NotNull(r.GetService(typeof(IPageHandler)));
		}

		[Fact]
		public void LogViewerListsFiltersByLevelExportsToXmlAndWritesItsLogFile()
		{
			ILogService log = (ILogService)Registry().GetService(typeof(ILogService));
			ServiceView view = (ServiceView)((IApplication)log).View;
			string id = Guid.NewGuid().ToString("N");
			// "Log Debug" toggles: turned on here and off again after the two messages; the debug
			// one must then be missing.
			Click(view, view.Menu, "Log Debug");
			log.LogDebug(this, "Test", "dropped " + id);
			log.LogInfo(this, "Test", "kept " + id);
			Click(view, view.Menu, "Log Debug");
			// Waits because the kept message shows up in the log asynchronously; the list view
			// below needs its own wait.
			Wait(() => log.FilterMessages(new All()).Cast<ILogMessage>().Any(m => m.Text == "kept " + id));
			Assert.DoesNotContain(log.FilterMessages(new All()).Cast<ILogMessage>(), m => m.Text == "dropped " + id);
			Wait(() => (bool)view.Invoke(new Func<bool>(() => Find<ListView>(view).SelectMany(l => l.Items.Cast<ListViewItem>())
				.Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == "kept " + id)))));

			string xml = Path.Combine(Path.GetTempPath(), id + ".xml");
			XmlFacade.Format(log.FilterMessages(new All()), xml); // what File > Export to Xml writes
			Assert.Contains(((IList)XmlFacade.Parse(xml)).Cast<ILogMessage>(), m => m.Text == "kept " + id);
			File.Delete(xml);

			Click(view, view.Menu, "Log to File"); // off: closes the file
			// Read while logging is off, after the file has been closed; turning it back on leaves
			// the service as the other tests expect.
			string text = File.ReadAllText(view.FileService.GetPath("LogFile.log"));
			Click(view, view.Menu, "Log to File");
			Assert.Contains("kept " + id, text);
			Assert.DoesNotContain("dropped " + id, text);
		}

		[Fact]
		public void ServiceBarShowsAButtonPerServiceView()
		{
			IServiceRegistry r = Registry();
			// The explorer window is not an IApplication service but has its own bar button, so it
			// is added by hand.
			Form[] views = r.GetImplementingServices(typeof(IApplication)).Cast<IApplication>().Select(a => a.View)
				.Concat(new[] { (Form)Internal("Drareno.RegEditor.RegEditor", "_instance") }).ToArray();
			Assert.Contains(((IApplication)r.GetService(typeof(ILogService))).View, views);
			ToolBarButton[] buttons = null;
			Wait(() => (buttons = BarButtons()).Length == views.Length);
			Assert.All(views, v => Assert.Contains(buttons, b => b.Tag == v));
		}

		[Fact]
		public void ServiceExplorerListsTheServicesAndShutsTheRegistryDown()
		{
			IServiceRegistry r = Registry();
			Form editor = (Form)Internal("Drareno.RegEditor.RegEditor", "_instance");
			string[] rows = (string[])editor.Invoke(new Func<string[]>(() => Find<ListView>(editor).Single(l => l.Name == "serviceView")
				.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray()));
			Assert.Contains(typeof(ILogService).FullName, rows);
			Assert.Contains(typeof(IPlotService).FullName, rows);
			Assert.Equal(r.GetServices().Cast<object>().Count(), rows.Length);

			ServiceView[] shown = (ServiceView[])editor.Invoke(new Func<ServiceView[]>(() => Application.OpenForms.OfType<ServiceView>().Where(v => v.Visible).ToArray()));
			Assert.Equal(new[] { "ApplicBar", "LogView", "PvMainView", "RegEditor" }, shown.Select(v => v.GetType().Name).OrderBy(n => n));
			// Shutdown only opens a confirmation box; its accept button does the shutdown.
			Click(editor, BarButtons().Single(b => b.Tag == editor).DropDownMenu, "Shutdown");
			Form box = (Form)editor.GetType().GetField("_shutdownBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
			Wait(() => box.Visible && box.IsHandleCreated);
			box.Invoke(new MethodInvoker(() => ((Button)box.AcceptButton).PerformClick()));
			Wait(() => r.RegistryState == RegistryState.Stopped);
			Assert.Empty(r.GetServices());
			Wait(() => shown.All(v => !v.Visible));   // the service windows closed
		}
	}
}
