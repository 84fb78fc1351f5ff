/*
 * Drives the main window the way a user would, on a fresh STA thread per test, against a temporary
 * working folder and a per-user registry options key that the constructor fills and Dispose
 * restores. Fields and controls are reached by reflection through Get, and clicks go through
 * Click, which pumps messages after each one. Modal boxes and file dialogs are answered by a
 * polling timer from Answer, which hands each newly shown modal form to the next queued step. Each
 * test ends with Shut, which stops timerMain and clears it before closing, so the exit job is
 * skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using RalraNor.Gear;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using Xunit;

namespace Gear.Tests
{
	/// <summary>The main window behind the key check, each test on its own UI thread; the options are put back afterwards.</summary>
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// The options key under the current user: the constructor writes it before each test, Reg
		/// reads it back, and FormMain picks it up when it opens.
		/// </summary>
		const string Opt = @"Software\WAI\Gear\Options";
		/// <summary>
		/// DeclaredOnly limits GetField to the exact type given, which is why Get walks up the base
		/// types itself.
		/// </summary>
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly ResourceManager Str = new ResourceManager("Gear.strings", typeof(FormMain).Assembly);
		/// <summary>
		/// A new folder for each test instance, used as both the working folder and the log folder,
		/// and deleted with its contents in Dispose.
		/// </summary>
		readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t13" + Guid.NewGuid().ToString("N"))).FullName;
		/// <summary>
		/// The values the key held before the constructor overwrote them, keyed by value name.
		/// </summary>
		readonly Hashtable saved = new Hashtable();

		public MainWindowTests()
		{
			// CreateSubKey opens the key if it exists and creates it if not, so a machine without
			// the options still gets a known setup.
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Opt))
			{
				foreach (string n in k.GetValueNames()) saved[n] = k.GetValue(n);
				// All four views start shown, so in the view test each toggle click hides its
				// view.
				foreach (string n in "ShowToolbar ShowStatusbar ShowStatusWindow ShowParametersWindow".Split()) k.SetValue(n, "True");
				k.SetValue("Language", "English");
				k.SetValue("PCDisVisible", "False");
				k.SetValue("PrehitDistance", "1.0");
				// File > New writes its .pdg here; for example, G7.pdg is checked in this folder.
				k.SetValue("DefWorkingFolder", dir);
				k.SetValue("LogFileName", Path.Combine(dir, "log.txt"));
			}
		}

		public void Dispose()
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Opt))
			{
				// Values a test added that were not in the snapshot are deleted first, and then
				// every saved value is written back.
				foreach (string n in k.GetValueNames()) if (!saved.ContainsKey(n)) k.DeleteValue(n);
				foreach (DictionaryEntry e in saved) k.SetValue((string)e.Key, e.Value);
			}
			Directory.Delete(dir, true);
		}

		static object Reg(string name) { return Registry.CurrentUser.OpenSubKey(Opt).GetValue(name); }

		static void OnUi(Action body)
		{
			Exception err = null;
			// The thread is a background thread, so one left hanging after the 60 s join times out
			// does not keep the process alive.
			Thread t = new Thread(() => { try { body(); } catch (Exception e) { err = e; } }) { IsBackground = true };
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			Assert.True(t.Join(60000), "UI thread hung");
			// Rethrown through ExceptionDispatchInfo, so the failure keeps the stack trace from
			// the UI thread.
			if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
		}

		static FormMain Open()
		{
			// The flags are set in the initializer, before Show raises Load, and DoEvents then
			// runs the messages Show queued before the test goes on.
			FormMain f = new FormMain { isModGearOK = true, isModBevelGearOK = true };
			f.Show();
			Application.DoEvents();
			return f;
		}

		/// <summary>Closes without the exit job (it returns once timerMain is null).</summary>
		static void Shut(FormMain f)
		{
			// The timer is stopped before the field is cleared, so it cannot tick again on a
			// closed form.
			f.timerMain.Stop();
			f.timerMain = null;
			// Closing the writer lets the log test read the file after the thread ends; ?. covers
			// a form whose log was never opened.
			f.logWriter?.Close();
			f.Close();
		}

		static object Get(object o, string name)
		{
			// The loop has no other end: if no type in the chain declares the field, t becomes
			// null and the next GetField call throws.
			for (Type t = o.GetType(); ; t = t.BaseType)
				if (t.GetField(name, All) != null) return t.GetField(name, All).GetValue(o);
		}

		/// <summary>Clicks the menu item, button or status label in the named field.</summary>
		static void Click(object form, string name)
		{
			object c = Get(form, name);
			// Anything that is not a Button is cast to ToolStripItem, which covers menu items and
			// status labels; any other control throws here.
			if (c is Button) ((Button)c).PerformClick(); else ((ToolStripItem)c).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Answers the modal windows this thread opens, in turn, as a user would.</summary>
		static System.Windows.Forms.Timer Answer(params Action<Form>[] steps)
		{
			// Steps run in the order given, one per modal form; steps left over once the test
			// moves on are never run.
			Queue<Action<Form>> q = new Queue<Action<Form>>(steps);
			Form last = null;
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
			t.Tick += delegate
			{
				// last skips the form that was just answered while it is still closing, and
				// InvokeRequired skips modal forms that belong to other threads. LastOrDefault
				// picks the newest of any nested modal forms.
				Form m = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != last && !f.InvokeRequired);
				if (m == null || q.Count == 0) return;
				last = m;
				m.BeginInvoke(q.Dequeue(), m); // after this tick, so that a box the step opens gets its turn
			};
			t.Start();
			return t;
		}

		/// <summary>
		/// Reads the box's text before pressing the button whose caption matches exactly; First
		/// throws if no button has that caption.
		/// </summary>
		static Action<Form> Box(string button, Action<string> text = null)
		{
			return f =>
			{
				text?.Invoke((string)Get(f, "msgbox_text"));
				f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
			};
		}

		/// <summary>Mono's file dialog: file type, folder, file name, then Open/Save.</summary>
		static Action<Form> FileDlg(string path, int type = 1)
		{
			return f =>
			{
				// The shown form's owner field holds the dialog's inner state; the type index
				// counts from 1, and this test file uses 2 for .spb and 3 for .gear.
				object d = Get(f, "owner"), view = Get(d, "mwfFileView");
				((ComboBox)Get(d, "fileTypeComboBox")).SelectedIndex = type - 1;
				view.GetType().GetMethod("ChangeDirectory", All, null, new[] { typeof(object), typeof(string) }, null).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
				((ComboBox)Get(d, "fileNameComboBox")).Text = Path.GetFileName(path);
				((Button)Get(d, "openSaveButton")).PerformClick();
			};
		}

		/// <summary>
		/// Type 0 makes a bevel gear and type 1 a cylindrical one; OK is pressed without opening
		/// the parameter screen.
		/// </summary>
		static void NewGear(FormMain f, int type, string name)
		{
			Click(f, "newToolStripMenuItem");
			f.frmNewFile.cboGearType.SelectedIndex = type;
			f.frmNewFile.txtPartName.Text = name;
			Click(f.frmNewFile, "btnOK");
		}

		[Fact]
		public void MainWindowOpensWithTreeToolbarAndStatusBar()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				Assert.True(f.tvwParams.Visible && f.tsMain.Visible && f.statusStripMain.Visible);
				Assert.Equal(3, f.tvwParams.Nodes.Count); // Gear, Measurement, Evaluate
				Shut(f);
			});
		}

		[Fact]
		public void FileNewMakesACylindricalAndABevelGearAndRefusesBadInput()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				Click(f, "newToolStripMenuItem");
				FormNew n = f.frmNewFile;
				Assert.False(((Button)Get(n, "btnOK")).Enabled); // no name yet
				n.txtPartName.Text = "x";
				// Typing a name and then clearing it checks that OK turns off again, not only that
				// it starts off.
				n.txtPartName.Text = "";
				Assert.False(((Button)Get(n, "btnOK")).Enabled);
				n.cboGearType.SelectedIndex = 1;
				n.txtPartName.Text = "G7";
				Click(n, "btnParameters");
				FormCYGParamsDef p = f.frmCYGParams;
				p.txtCYGTeethNumber.Text = "0";
				string said = null;
				using (Answer(Box("OK", s => said = s))) Click(p, "btnOK");
				Assert.Contains("Tooth number must be an integer larger than 0", said);
				p.txtCYGTeethNumber.Text = "31";
				p.txtCYGProfileMeasEditToothNo.Text = p.txtCYGHelixMeasEditToothNo.Text = "1,16";
				p.txtCYGProfileEvalTolProfError.Text = "7.5";
				p.txtCYGProfileEvalMagnRange.Text = "3";
				p.txtCYGHelixEvalTolFormDev.Text = "8.5";
				Click(p, "btnOK");
				Click(n, "btnOK");
				Assert.Equal(31, f.cylinderGear.BasicParams.ToothNum);
				TreeNode profile = f.tvwParams.Nodes[2].Nodes[1].Nodes.Cast<TreeNode>().First(t => t.Text == Str.GetString("Profile")); // Evaluate > Features > Profile
				Assert.Contains(Str.GetString("ToleranceofProfileError") + " : 7.5", profile.Nodes.Cast<TreeNode>().Select(t => t.Text));
				Assert.Contains(Str.GetString("MagnificationofRange") + " : 3", profile.Nodes.Cast<TreeNode>().Select(t => t.Text));
				Assert.Contains(Str.GetString("ToleranceofHelixFormDev") + " : 8.5", profile.NextNode.Nodes.Cast<TreeNode>().Select(t => t.Text)); // Helix/Lead
				Assert.True(File.Exists(Path.Combine(dir, "G7.pdg")));
				NewGear(f, 0, "B1");
				Assert.Equal("B1", ((BevelGear)f.bevelGears[0]).Name);
				Shut(f);
			});
		}

		[Fact]
		public void PdgIsSavedClosedOpenedAndSavedAs()
		{
			// Declared outside the thread so the file can still be checked after the UI thread
			// ends.
			string g2 = Path.Combine(dir, "G2.pdg");
			OnUi(() =>
			{
				FormMain f = Open();
				NewGear(f, 1, "G1");
				string said = null;   // Save As onto the file that File > New made: replace it? OK, then refused
				// The last step cancels the file dialog that appears again after the refusal,
				// which ends Save As.
				using (Answer(FileDlg(Path.Combine(dir, "G1.pdg")), Box("OK"), Box("OK", s => said = s), d => ((Button)Get(Get(d, "owner"), "cancelButton")).PerformClick())) Click(f, "saveAsToolStripMenuItem");
				Assert.Equal("The specified file is being used, please change another name.", said);
				// 42 is saved, the gear is closed, and the file is opened again; reading back 42
				// shows that Save wrote the change.
				f.cylinderGear.BasicParams.ToothNum = 42;
				Click(f, "saveToolStripMenuItem");
				Click(f, "closeToolStripMenuItem");
				Assert.Null(f.cylinderGear);
				using (Answer(FileDlg(Path.Combine(dir, "G1.pdg")))) Click(f, "openToolStripMenuItem");
				Assert.Equal(42, f.cylinderGear.BasicParams.ToothNum);
				using (Answer(FileDlg(g2))) Click(f, "saveAsToolStripMenuItem");
				Assert.Equal(g2, f.ActiveFileName);
				string other = Path.Combine(dir, "other.pdg");   // a type no gear file holds is refused, not made
				// Laid out like a .pdg: the schema number, then the gear type, then a third object
				// whose type no gear file holds.
				using (Stream s = File.Create(other))
					foreach (object o in new object[] { f.SchemaNumber, GearType.CylinderGear, new FileInfo(g2) })
						new BinaryFormatter().Serialize(s, o);
				using (Answer(FileDlg(other), Box("OK", s => said = s))) Click(f, "openToolStripMenuItem");
				Assert.Contains("System.IO.FileInfo", said);
				Assert.Null(f.cylinderGear);
				Shut(f);
			});
			Assert.True(File.Exists(g2));
		}

		[Fact]
		public void OpenImportsAnSpbFile()
		{
			BevelGear gear = new BevelGear("S1");
			gear.BasicParams.ToothNum = 23;
			gear.BasicParams.MeanSpiralAngle = 35;
			string spb = Path.Combine(dir, "old.spb");
			// Four objects in order: the bevel gear list, measuring parameters keyed by gear name,
			// topographs keyed by gear name, and an empty table.
			using (Stream s = File.Create(spb))
				foreach (object o in new object[] { new ArrayList { gear }, new Hashtable { { "S1", new MeasParams { PrehitDist = 3.5 } } }, new Hashtable { { "S1", new Topograph { NumOfTeeth = 4 } } }, new Hashtable() })
					new BinaryFormatter().Serialize(s, o);
			OnUi(() =>
			{
				FormMain f = Open();
				using (Answer(FileDlg(spb, 2))) Click(f, "openToolStripMenuItem");
				Assert.Equal(23, ((BevelGear)f.bevelGears[0]).BasicParams.ToothNum);
				Assert.Equal(3.5, f.mesBevel.measParams.PrehitDist);
				Assert.Equal(4, f.mesBevel.measFeatures.featTopograph.NumOfTeeth);
				Assert.Contains("Mean spiral angle :  35", f.tvwParams.Nodes[0].Nodes[2].Nodes.Cast<TreeNode>().Select(n => n.Text)); // the geometry line of the mean spiral angle
				Shut(f);
			});
		}

		[Fact]
		public void OpenImportsAGearFileThatSaveTurnsIntoAPdg()
		{
			string hx = Path.Combine(dir, "old.gear"), pdg = Path.Combine(dir, "new.pdg");
			// Key=value lines; as the assertions show, HelicalDirection=1 comes back as Left and
			// PartName ends up in the plot information.
			File.WriteAllLines(hx, new[] { "TeethNum=31", "NormMod=2.5", "HelicalDirection=1", "PartName=P-9" });
			OnUi(() =>
			{
				FormMain f = Open();
				using (Answer(FileDlg(hx, 3))) Click(f, "openToolStripMenuItem");
				Assert.Equal(2.5, f.cylinderGear.BasicParams.NormModule);
				Assert.Equal(CYGearHelixDirection.Left, f.cylinderGear.BasicParams.HelixDirection);
				Assert.Equal("P-9", f.evaCylGear.plotInfo.PartNumber);
				using (Answer(FileDlg(pdg))) Click(f, "saveToolStripMenuItem"); // through Save As
				Assert.Equal(pdg, f.ActiveFileName);
				Assert.Equal(31, f.cylinderGear.BasicParams.ToothNum);
				Shut(f);
			});
		}

		[Fact]
		public void ViewTogglesAndOptionsAreReadAtTheNextStart()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				// Each menu item starts checked, so one click each hides the tree, the status
				// window and the status bar.
				foreach (string v in new[] { "parametersTreeWindow", "statusWindow", "statusbar" }) Click(f, v + "ToolStripMenuItem");
				Assert.False(f.tvwParams.Visible || f.panelMessage.Visible || f.statusStripMain.Visible);
				Click(f, "optionsToolStripMenuItem");
				FormGearSettings o = Application.OpenForms.OfType<FormGearSettings>().Single(x => !x.InvokeRequired);
				// The settings form shows the hidden status bar and the prehit distance of 1.0
				// that the constructor wrote.
				Assert.True(o.chkShowToolbar.Checked && !o.chkShowStatusbar.Checked && o.txtPrehitDist.Text == "1.0");
				o.txtPrehitDist.Text = "2.5";
				o.cboDefLanguage.SelectedIndex = 1;
				o.chkShowToolbar.Checked = false;
				Click(o, "btnOK");
				// Closing and opening again makes the second window read the saved options: no
				// toolbar, Chinese checked, and prehit 2.5 on the next new gear.
				Shut(f);

				f = Open();
				Assert.False(f.tvwParams.Visible || f.statusStripMain.Visible || f.tsMain.Visible || f.statusWindowToolStripMenuItem.Checked);
				Assert.True(f.chineseToolStripMenuItem.Checked);
				NewGear(f, 1, "O1");
				Assert.Equal(2.5, f.mesCylGear.measParams.PrehitDist);
				Click(f, "toolbarToolStripMenuItem");
				Assert.True(f.tsMain.Visible);
				// Registry values come back as strings, so the toggle is compared with "True".
				Assert.Equal("True", Reg("ShowToolbar"));
				Shut(f);
			});
		}

		[Fact]
		public void DataViewerShowsMeasuredPointsAndExportsThemToTxt()
		{
			string txt = Path.Combine(dir, "points.txt");
			OnUi(() =>
			{
				FormMain f = Open();
				NewGear(f, 1, "D1");
				// One right point and one left point, so the viewer lists two rows; in the export
				// the right point's line ends in R.
				f.mesCylGear.measFeatures.featPitch.RightPoints.Add(new DrarenoBevelPoint(40, -2, 0.5, 0.1, -0.99, 0, 2.0));
				f.mesCylGear.measFeatures.featPitch.LeftPoints.Add(new DrarenoBevelPoint(40, 2, 0.5, 0.1, 0.99, 0, 2.0));
				Click(f, "dataViewerToolStripMenuItem");
				FormDataViewer v = f.MdiChildren.OfType<FormDataViewer>().Single();
				Assert.Equal(2, v.listViewFeatData.Items.Count);
				using (Answer(FileDlg(txt))) Click(v, "btnTExport");
				Shut(f);
			});
			// Checked after the thread has ended and the exporting dialog has closed.
			Assert.Contains("40.0000\t-2.0000\t0.5000\t0.1000\t-0.9900\t0.0000\t2.0000\t1\tR", File.ReadAllLines(txt));
		}

		[Fact]
		public void CreateLogFileSwitchesTheLogOffAndOn()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				// The first click switches logging off, so "first" is not logged; the second
				// switches it back on, and "second" is.
				Click(f, "createLogFileToolStripMenuItem");
				f.ApplicationEvents_OnUpdateStatusMessage("first");
				Click(f, "createLogFileToolStripMenuItem");
				f.ApplicationEvents_OnUpdateStatusMessage("second");
				Shut(f);
			});
			string log = File.ReadAllText(Path.Combine(dir, "log.txt"));
			Assert.StartsWith("Startup ", log);
			Assert.DoesNotContain("first", log);
			Assert.Contains("Message = second", log);
		}

		[Fact]
		public void LanguageSwitchIsKeptAndAsksForARestart()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				string said = null, asked = Str.GetString("ChangeLangage"); // asked in English: read before the switch
				using (Answer(Box("No", s => said = s))) Click(f, "chineseToolStripMenuItem");
				Assert.Equal(asked, said);
				Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
				Assert.Equal("Chinese", Reg("Language"));
				using (Answer(Box("No"))) Click(f, "englishToolStripMenuItem");
				Assert.Equal("English", Reg("Language"));
				Assert.NotNull(f.timerMain); // No: not restarted
				Shut(f);
			});
		}

		[Fact]
		public void ChineseReadsTheZhCnSatellite()
		{
			// FormMain sets zh-CN on its own UI thread, which ends with the test; Dispose puts the option back.
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Opt)) k.SetValue("Language", "Chinese");
			OnUi(() =>
			{
				FormMain f = Open();
				// Both texts come from the zh-CN satellite resources, not from the English
				// defaults.
				Assert.Equal("文件(&F)", ((ToolStripMenuItem)Get(f, "fileToolStripMenuItem")).Text);
				Assert.Equal("齿轮", f.tvwParams.Nodes[0].Text); // Gear/strings "Gear"
				Shut(f);
			});
		}

		[Fact]
		public void HelpReportsAMissingFileAndAboutShowsTheLicensedModules()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				// Cleared after Open, so only the About box sees the bevel module as unlicensed.
				f.isModBevelGearOK = false;
				string said = null, about = null;
				using (Answer(Box("OK", s => said = s))) Click(f, "contentsAndIndexToolStripMenuItem");
				Assert.Equal(Str.GetString("HelpFileNotExist"), said);
				// The About form is not a message box, so this step reads its two labels and
				// presses its own OK.
				using (Answer(a => { about = ((FormAbout)a).lblModuleCYG.Text + "|" + ((FormAbout)a).lblModuleBVG.Text; Click(a, "btnOK"); }))
					Click(f, "aboutPCDMISGEARToolStripMenuItem");
				Assert.Equal(Str.GetString("CYGEAR") + ": licensed|" + Str.GetString("BVGEAR") + ": not licensed", about);
				Shut(f);
			});
		}

		[Fact]
		public void StatusBarTogglesTheHostAndReadsOutTheProbePosition()
		{
			OnUi(() =>
			{
				FormMain f = Open();
				PCDLRN.Application app = f.pcdApplication = new PCDLRN.Application();
				f.isPcdmisLoaded = true;
				Click(f, "tssPcdmisVisible");
				Assert.True(app.Visible);
				Assert.Equal("True", Reg("PCDisVisible"));

				f.pcdMachine = app.Machines.Item(1);
				f.pcdMachine.MoveProbeTo(new PCDLRN.PointData(10, 20, 30, 0, 0, 1));
				// With unit axes and origin (10, 0, 5), the readout expected for (10, 20, 30) is
				// 10−10, 20−0 and 30−5.
				f.currentMatrix = new PCDLRN.DmisMatrix(new double[] { 1, 0, 0 }, new double[] { 0, 1, 0 }, new double[] { 0, 0, 1 }, new double[] { 10, 0, 5 });
				f.isPcdmisOnline = true;
				// Waits up to 100 × 20 ms for a timer tick to fill in the readout.
				for (int i = 0; i < 100 && f.tssUpdateZ.Text == ""; i++) { Thread.Sleep(20); Application.DoEvents(); }
				Assert.Equal("0.0000 20.0000 25.0000", f.tssUpdateX.Text + " " + f.tssUpdateY.Text + " " + f.tssUpdateZ.Text);
				Shut(f);
			});
		}

		[Fact]
		public void ExitOffersToSaveThenQuitsTheHostAndTheProgram()
		{
			CloseReason? exit = null;
			OnUi(() =>
			{
				// Application.Exit closes every form of the process in turn: this first one refuses.
				Form guard = new Form { ShowInTaskbar = false };
				// Records why the form was asked to close, then cancels, so the exit stops at this
				// form.
				guard.FormClosing += (s, e) => { exit = e.CloseReason; e.Cancel = true; };
				guard.Show();
				ArrayList forms = (ArrayList)typeof(ReadOnlyCollectionBase).GetProperty("InnerList", All).GetValue(Application.OpenForms);
				// OpenForms exposes no way to reorder, so its inner list is changed directly under
				// the collection's lock.
				lock (Application.OpenForms) { forms.Remove(guard); forms.Insert(0, guard); }
				FormMain f = Open();
				NewGear(f, 1, "E1");
				f.cylinderGear.BasicParams.ToothNum = 55;
				// Marked dirty so that Exit asks to save; answering Yes writes E1.pdg, which is
				// then opened again and read back as 55 teeth.
				f.isDirty = true;
				f.pcdApplication = new PCDLRN.Application();
				string said = null;
				using (Answer(Box("Yes", s => said = s))) Click(f, "exitToolStripMenuItem");
				Assert.Equal(Str.GetString("DataModSave"), said);
				Assert.True(f.pcdApplication.HasQuit);
				f.OpenFile(Path.Combine(dir, "E1.pdg"));
				Assert.Equal(55, f.cylinderGear.BasicParams.ToothNum);
				f.Close(); // runs the exit job again: nothing left to do
				guard.Dispose();
			});
			Assert.Equal(CloseReason.ApplicationExitCall, exit);
		}

		[Fact]
		public void ProgramStartRefusesWithoutKey()
		{
			OnUi(() =>
			{
				string said = null;
				using (Answer(Box("OK", s => said = s)))
					typeof(FormMain).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
				Assert.Equal(Str.GetString("PortlockError"), said); // and Main returned: no Application.Run
			});
		}
	}
}
