/*
 * Handles the main window's view toggles, help, about, language, export, options and tool menu
 * items. Most view toggles flip the item's check mark, show or hide the matching part of the
 * window, and save the new state twice: as a bool in the in-memory regKeys table, and through
 * WriteOptionsValue as "True" or "False". The options handler reads the same regKeys entries back
 * to prefill the settings form, so key names must match on both sides. Actions that involve the
 * measuring host check the shared isPcdmisLoaded and pcdApplication state. The language items
 * change the thread culture and can restart the program through the exit handler.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using DockingManagerExtender;

namespace RalraNor.Gear {
	public partial class FormMain : System.Windows.Forms.Form {

		#region Menu\Toolbar Actions
		/// <summary>
		/// Process.Start with a folder path hands it to the Windows shell, which opens it in a file
		/// browser window.
		/// </summary>
		private void browseDataFolderToolStripMenuItem_Click(object sender, System.EventArgs e) {
			Process.Start(DefaultGearPath);
		}

		/// <summary>
		/// The new check mark is the inverse of bCreateLogFile, not of the item's own state, and is
		/// then copied back into the flag. The flag therefore leads even if the two were out of
		/// step. This setting is not written to the options store.
		/// </summary>
		private void createLogFileToolStripMenuItem_Click(object sender, System.EventArgs e) {
			createLogFileToolStripMenuItem.Checked = !bCreateLogFile;
			if (createLogFileToolStripMenuItem.Checked) {
				bCreateLogFile = true;
			} else {
				bCreateLogFile = false;
			}
		}

		/// <summary>
		/// Shows or hides every content of the docking manager together, not only the parameters
		/// tree.
		/// </summary>
		private void parametersTreeWindowToolStripMenuItem_Click(object sender, System.EventArgs e) {
			parametersTreeWindowToolStripMenuItem.Checked = !parametersTreeWindowToolStripMenuItem.Checked; 
			if (parametersTreeWindowToolStripMenuItem.Checked) {
				dockingManagerExtender1.DockingManager.ShowAllContents();
				regKeys["ShowParametersWindow"] = true;
				WriteOptionsValue("ShowParametersWindow", "True");
			} else { 
				dockingManagerExtender1.DockingManager.HideAllContents();
				regKeys["ShowParametersWindow"] = false;
				WriteOptionsValue("ShowParametersWindow", "False");
			}
		}

		private void statusWindowToolStripMenuItem_Click(object sender, System.EventArgs e) {
			statusWindowToolStripMenuItem.Checked = !statusWindowToolStripMenuItem.Checked;
			if (statusWindowToolStripMenuItem.Checked) {
				// The splitter and the message panel change together, so neither stays visible
				// without the other.
				collapsibleSplitterMessage.Show();
				panelMessage.Visible = true;
				regKeys["ShowStatusWindow"] = true;
				WriteOptionsValue("ShowStatusWindow", "True");
			} else {
				collapsibleSplitterMessage.Hide();
				panelMessage.Visible = false;
				regKeys["ShowStatusWindow"] = false;
				WriteOptionsValue("ShowStatusWindow", "False");
			}

		}

		private void statusbarToolStripMenuItem_Click(object sender, System.EventArgs e) {
			statusbarToolStripMenuItem.Checked = !statusbarToolStripMenuItem.Checked;
			statusStripMain.Visible = statusbarToolStripMenuItem.Checked;
			// regKeys keeps the bool, and the options store gets its string form.
			regKeys["ShowStatusbar"] = statusStripMain.Visible;
			if (statusStripMain.Visible) {
				WriteOptionsValue("ShowStatusbar", "True");
			} else {
				WriteOptionsValue("ShowStatusbar", "False");
			}
		}

		private void toolbarToolStripMenuItem_Click(object sender, System.EventArgs e) {
			toolbarToolStripMenuItem.Checked = !toolbarToolStripMenuItem.Checked;
			tsMain.Visible = toolbarToolStripMenuItem.Checked;
			regKeys["ShowToolbar"] = tsMain.Visible;
			if (tsMain.Visible) {
				WriteOptionsValue("ShowToolbar", "True");
			} else {
				WriteOptionsValue("ShowToolbar", "False");
			}
		}

		/// <summary>
		/// The help file is looked up by a relative name, so it resolves against the process's
		/// current directory. If the file is missing, a localized message is shown and no viewer
		/// starts.
		/// </summary>
		private void contentsAndIndexToolStripMenuItem_Click(object sender, System.EventArgs e) {
			Process proc = new Process();
			proc.StartInfo.FileName = "PcdmisGear.chm";
			ResourceManager resman = new ResourceManager(typeof(FormMain));
			ResourceManager resmanTextMsg = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			if (!File.Exists("PcdmisGear.chm")) {
				MessageBox.Show(resmanTextMsg.GetString("HelpFileNotExist"));
			} else {
				proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				proc.Start();
			}
		}

		private void aboutPCDMISGEARToolStripMenuItem_Click(object sender, System.EventArgs e) {
			FormAbout aboutForm = new FormAbout(this);
			// Module availability flags must be set before ShowDialog, which blocks until the
			// about box closes.
			aboutForm.isGearHXOK = isModGearOK;
			aboutForm.isGearBVOK = isModBevelGearOK;
			aboutForm.ShowDialog(this);
		}

		private void tsbHelp_Click_1(object sender, System.EventArgs e) {
			// The toolbar help button reuses the menu handler.
			this.contentsAndIndexToolStripMenuItem_Click(sender, e);
		}

		private void tssPcdmisVisible_Click(object sender, System.EventArgs e) {
			// Flips host visibility, saves it, and sets the status label from localized strings.
			// The host window itself changes only once it is loaded. Until then, only the stored
			// setting changes.
			isPcdmisVisible = !isPcdmisVisible;
			regKeys["PCDisVisible"] = isPcdmisVisible;
			WriteOptionsValue("PCDisVisible", isPcdmisVisible.ToString());
			ResourceManager resmanTextMsg = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			if (isPcdmisVisible) {
				tssPcdmisVisible.Text = resmanTextMsg.GetString("PCDVISIBLE");
			} else {
				tssPcdmisVisible.Text = resmanTextMsg.GetString("PCDINVISIBLE");
			}
			if (isPcdmisLoaded) {
				if (isPcdmisVisible) {
					pcdApplication.Visible = true;
					// Maximize follows making the window visible, so the host comes up full size.
					pcdApplication.Maximize();
				} else {
					pcdApplication.Visible = false;
				}
			}
		}

		private void englishToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Returns at once if English is already selected. The prompt is read before the
			// culture switch, so it shows in the current language.
			if (englishToolStripMenuItem.Checked) {
				return;
			} else {
				ResourceManager resmanTextMsg = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
				string strMsg = resmanTextMsg.GetString("ChangeLangage");

				englishToolStripMenuItem.Checked = true;
				chineseToolStripMenuItem.Checked = false;
				WriteOptionsValue("Language", "English");
				// An empty culture name gives the invariant culture, which serves as English here.
				culture = "";
				CultureInfo ci = new CultureInfo(culture);
				Thread.CurrentThread.CurrentCulture = ci;
				Thread.CurrentThread.CurrentUICulture = ci;
				// Yes sets isGoingToRestart and runs the exit handler. With No, the running UI
				// keeps its old language, because WinForms does not relocalize controls that
				// already exist.
				if(MessageBox.Show(strMsg, "PC-DMIS Gear", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					isGoingToRestart = true;
					this.exitToolStripMenuItem_Click(sender, e);					
				}
			}
		}

		private void chineseToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Mirrors the English handler with zh-CN. Each of the two handlers clears the other's
			// check mark, so only one language item is checked at a time.
			if (chineseToolStripMenuItem.Checked) {
				return;
			} else {
				ResourceManager resmanTextMsg = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
				string strMsg = resmanTextMsg.GetString("ChangeLangage");

				chineseToolStripMenuItem.Checked = true;
				englishToolStripMenuItem.Checked = false;
				WriteOptionsValue("Language", "Chinese");
				culture = "zh-CN";
				CultureInfo ci = new CultureInfo(culture);
				Thread.CurrentThread.CurrentCulture = ci;
				Thread.CurrentThread.CurrentUICulture = ci;
				if(MessageBox.Show(strMsg, "PC-DMIS Gear", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					isGoingToRestart = true;
					this.exitToolStripMenuItem_Click(sender, e);					
				}
			}
		}

		private void gleasonFileToolStripMenuItem_Click(object sender, System.EventArgs e) {
			SpiralBevelGear.Lib.BevelGear bevelGear = null;
			// Only the first entry of bevelGears is exported. With a null or empty list, a prompt
			// is shown and no save dialog opens.
			if (bevelGears != null && bevelGears.Count > 0) {
				bevelGear = (SpiralBevelGear.Lib.BevelGear)bevelGears[0];
			} else {
				MessageBox.Show("There is no active bevel gear object created.", "Prompt", MessageBoxButtons.OK);
				return;
			}
			// The filter is set on the shared save dialog each time, replacing whatever another
			// caller left there.
			saveFileDialog.Filter = "GLEASON files(*.dat)|*.dat";
			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				string path = saveFileDialog.FileName;
				// If the gear has no MasterFlk, nothing is written and no message appears.
				if (bevelGear != null && bevelGear.MasterFlk != null) {
				  bevelGear.MasterFlk.ExportGleasonData(path, bevelGear.BasicParams);
				}
      }
		}

		private void optionsToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Builds the settings form and fills it from regKeys before showing it.
			FormGearSettings formOptions = new FormGearSettings(this);
			object obj = null;
			string val = "";

			// Index 0 is English and 1 is Chinese. Any other stored value leaves the combo box as
			// the form set it.
			string curlang = (string)regKeys["Language"];
			switch (curlang) { 
				case "English":
					formOptions.cboDefLanguage.SelectedIndex = 0;
					break;

				case "Chinese":
					formOptions.cboDefLanguage.SelectedIndex = 1;
					break;
			}

			obj = regKeys["ShowSplashWindow"];
			// Comparing ToString with "True" works for bool entries stored by the toggles and for
			// "True" strings alike.
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkSplashWindow.Checked = true;
			} else {
				formOptions.chkSplashWindow.Checked = false;
			}

			obj = regKeys["ShowToolbar"];
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkShowToolbar.Checked = true;
			} else {
				formOptions.chkShowToolbar.Checked = false;
			}

			obj = regKeys["ShowStatusbar"];
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkShowStatusbar.Checked = true;
			} else {
				formOptions.chkShowStatusbar.Checked = false;
			}

			obj = regKeys["ShowStatusWindow"];
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkShowStatusWindow.Checked = true;
			} else {
				formOptions.chkShowStatusWindow.Checked = false;
			}

			obj = regKeys["ShowParametersWindow"];
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkShowOptWindow.Checked = true;
			} else {
				formOptions.chkShowOptWindow.Checked = false;
			}

			obj = regKeys["PCDisVisible"];
			val = obj.ToString();
			if (val == "True") {
				formOptions.chkPCDVisible.Checked = true;
			} else {
				formOptions.chkPCDVisible.Checked = false;
			}

			// These entries are cast straight to string, so they must be stored as strings. A
			// boxed number would make the cast throw.
			formOptions.txtPrehitDist.Text = (string)regKeys["PrehitDistance"];
			formOptions.txtRetractDist.Text = (string)regKeys["RetractDistance"];
			formOptions.txtTouchSpeed.Text = (string)regKeys["TouchSpeed"];
			formOptions.txtMoveSpeed.Text = (string)regKeys["MoveSpeed"];
			formOptions.txtClearDist.Text = (string)regKeys["ClearDistance"];
			formOptions.txtClearHeight.Text = (string)regKeys["ClearHeight"];
			formOptions.txtPointDensity.Text = (string)regKeys["PointDensity"];
			formOptions.txtScanSpeed.Text = (string)regKeys["ScanSpeed"];
			formOptions.txtWorkingFolder.Text = (string)regKeys["DefWorkingFolder"];
			formOptions.txtLogFile.Text = (string)regKeys["LogFileName"];

			// Warning flags are lowercased first, so "True" and "true" both count. List items are
			// addressed by position: 0 is load probe, 1 is move, 2 is rotate, and this must match
			// the item order in the settings form.
			obj = regKeys["WarnRotPh9"];
			val = obj.ToString();
			val = val.ToLower();
			if (val == "true") {				
				formOptions.listViewWarning.Items[2].Checked = true;
			} else {
				formOptions.listViewWarning.Items[2].Checked = false;
			}
			
			obj = regKeys["WarnMovPh9"];
			val = obj.ToString();
			val = val.ToLower();
			if (val == "true") {				
				formOptions.listViewWarning.Items[1].Checked = true;
			} else {
				formOptions.listViewWarning.Items[1].Checked = false;
			}
			
			obj = regKeys["WarnLoadProbe"];
			val = obj.ToString();
			val = val.ToLower();
			if (val == "true") {				
				formOptions.listViewWarning.Items[0].Checked = true;
			} else {
				formOptions.listViewWarning.Items[0].Checked = false;
			}	

			// Shown without blocking, so nothing here reads the values back after the user edits
			// them.
			formOptions.Show();
		}

		#endregion

		#region Actions
		private void testToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Each click opens a new, separate test window.
			FormTest testForm = new FormTest(this);
			testForm.Show();
		}

		/// <summary>
		/// Probes are calibrated in the measuring host's own window, so this shows that window.
		/// The host is started by the alignment and measurement dialogs; until then there is
		/// nothing to show and the user is told so.
		/// </summary>
		private void probeCalibrationToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Does nothing while a run, a host load or any of the gear dialogs is in progress.
			if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened || isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened) return;
			if (!isPcdmisLoaded || pcdApplication == null) {
				ResourceManager resmanTextMsg = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
				MessageBox.Show(resmanTextMsg.GetString("FailLoadPCDMIS"));
				return;
			}
			pcdApplication.Visible = true;
			pcdApplication.Maximize();
		}
		#endregion

    private void germanToolStripMenuItem_Click(object sender, EventArgs e) {

    }
	}
}
