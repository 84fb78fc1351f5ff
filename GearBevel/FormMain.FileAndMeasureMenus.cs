/*
 * Handles the File and Measure menu commands: closing, saving, saving under a new name, exiting,
 * and opening the measure, analysis and master-grid dialogs. Every handler first checks shared
 * busy flags (isExecuting, isPcdmisLoading and the isXxxDlgOpened flags), so only one child dialog
 * is open at a time and nothing runs while PC-DMIS is loading or executing. gearType decides which
 * set of child forms (Spiral or Bevel) is acted on. Save writes in place only when fileType is 0;
 * otherwise it goes through Save As, which reopens the new file and sets fileType to 0. Exit may
 * prompt to save, then releases the PC-DMIS objects, closes the report and analysis forms, quits,
 * and can relaunch the executable.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Plot;
using PCDLRN;
using System.Diagnostics;


namespace RalraNor.Gear
{
    public partial class FormMain : Form
    {
        #region Event Handlers

        /// <summary>
        /// Closes the open file, then closes each open child dialog for the current gear type. Each
        /// form reference is set to null and its flag cleared, so the guards in the other menu
        /// handlers let a new dialog open later.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing while a run, a PC-DMIS load or the new-file dialog is active.
            if (isExecuting || isPcdmisLoading || isNewFileDlgOpened) return;

            if (isFileOpened)
            {
                CloseActiveFile();
            }

            // Spiral and Bevel gears use different form fields but share the same isXxxDlgOpened
            // flags, so only the forms matching gearType are checked and closed.
            if (gearType == GearType.Spiral)
            {
                if (isModifyDlgOpened && frmCYGParams != null)
                {
                    frmCYGParams.Close();
                    frmCYGParams = null;
                    isModifyDlgOpened = false;
                }
                if (isMeasureDlgOpened && frmCYGMeasure != null)
                {
                    frmCYGMeasure.Close();
                    frmCYGMeasure = null;
                    isMeasureDlgOpened = false;
                }

                if (isAnalysisDlgOpened && frmCYGAnalysis != null)
                {
                    frmCYGAnalysis.Close();
                    frmCYGAnalysis = null;
                    isAnalysisDlgOpened = false;
                }

                if (isAlignDlgOpened && frmCYGAlign != null)
                {
                    frmCYGAlign.Close();
                    frmCYGAlign = null;
                    isAlignDlgOpened = false;
                }
            }
            else if (gearType == GearType.Bevel)
            {
                if (isModifyDlgOpened && frmBVGParams != null)
                {
                    frmBVGParams.Close();
                    frmBVGParams = null;
                    isModifyDlgOpened = false;
                }

                if (isMeasureDlgOpened && frmMeasure != null)
                {
                    frmMeasure.Close();
                    frmMeasure = null;
                    isMeasureDlgOpened = false;
                }

                if (isAnalysisDlgOpened && frmAnalysis != null)
                {
                    frmAnalysis.Close();
                    frmAnalysis = null;
                    isAnalysisDlgOpened = false;
                }

                if (isAlignDlgOpened && frmAlignment != null)
                {
                    frmAlignment.Close();
                    frmAlignment = null;
                    isAlignDlgOpened = false;
                }
            }

            // Disabled whether or not a file was open when the command ran.
            closeToolStripMenuItem.Enabled = false;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!isFileOpened)
            {
                return;
            }

            // fileType 0 writes back to ActiveFileName. Any other value is passed to Save As, so
            // the data is written to a path the user picks.
            if (fileType == 0)
            {
                SaveFile(ActiveFileName);
                isDirty = false;
                // The title is rebuilt from product, version and file name once the save has
                // succeeded.
                this.Text = Product + " v" + Version + " - [" + ActiveFileName + "]";
            }
            else
            {
                saveAsToolStripMenuItem_Click(sender, e);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfDialog = new SaveFileDialog();
            sfDialog.Filter = "PC-DMIS Gear(*.pdg)|*.pdg";
            string originalFileName, destFileName;
            // Loops so that a rejected name shows the dialog again. Cancel ends the loop with no
            // change to the file or to state.
            while (sfDialog.ShowDialog() == DialogResult.OK)
            {
                originalFileName = ActiveFileName;
                destFileName = sfDialog.FileName;
                // With fileType 0 the file on disk is copied rather than written with SaveFile.
                // The active file is closed first, and the copy is opened afterwards so that it
                // becomes ActiveFileName.
                if (fileType == 0)
                {
                    // Choosing the name of the file that is already open shows a message and
                    // reprompts through continue.
                    if (destFileName.CompareTo(originalFileName) != 0)
                    {
                        CloseActiveFile();
                        File.Copy(originalFileName, destFileName, true);
                        OpenFile(destFileName);
                        Product = "PC-DMIS GEAR";
                        this.Text = Product + " v" + Version + " - [" + ActiveFileName + "]";
                        UpdateItemsTree();
                        isDirty = false;
                    }
                    else
                    {
                        MessageBox.Show("The specified file is being used, please change another name.", "Save");
                        continue;
                    }
                }
                else
                {
                    // Any other file type is written to the new path with SaveFile and reopened
                    // from there. fileType is then set to 0, so a later Save writes in place.
                    SaveFile(destFileName);
                    CloseActiveFile();
                    OpenFile(destFileName);
                    fileType = 0;
                    Product = "PC-DMIS GEAR";
                    this.Text = Product + " v" + Version + " - [" + ActiveFileName + "]";
                    UpdateItemsTree();
                    isDirty = false;
                }
                // Leaves the loop after one successful save.
                break;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit closes the form and FormMain_Closed calls here again: run once.
            if (timerMain == null) return;
            string strFullPath;
            // The path is read before shutdown so the restart branch can launch the same
            // executable.
            strFullPath = System.Windows.Forms.Application.ExecutablePath;
            if (isExecuting || isPcdmisLoading) return;
            if (bCreateLogFile)
                logWriter.WriteLine("Call menuItemFileExit_Click() to exit gear application.");

            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            // Asks to save only when a file is open and has unsaved changes. Bevel gears also need
            // at least one entry in bevelGears. Answering Yes goes through Save, which can open
            // the Save As dialog when fileType is not 0.
            if (gearType == GearType.Spiral && isDirty && isFileOpened)
            {
                if (MessageBox.Show(rm.GetString("DataModSave"), rm.GetString("Save"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    saveToolStripMenuItem_Click(sender, e);
            }
            else if (gearType == GearType.Bevel && bevelGears.Count > 0 && isDirty && isFileOpened)
            {
                if (MessageBox.Show(rm.GetString("DataModSave"), rm.GetString("Save"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    saveToolStripMenuItem_Click(sender, e);
            }
            // Drops the PC-DMIS machine and matrix references and stops the timer before PC-DMIS
            // is told to quit.
            pcdMachine = null;
            pcdMatrix = null;
            currentMatrix = null;
            timerMain.Stop();
            timerMain = null;
            // Registry settings are written with false before Quit is called on the PC-DMIS
            // application.
            SetCurrentRegistrySettings(pcdApplication, false);
            if (pcdApplication != null)
                ((IApplication)pcdApplication).Quit();

            if (frmAnalysis != null)
            {
                // The report server is closed before the analysis form that uses it.
                if (svrBevelReport != null)
                    svrBevelReport.CloseServer();

                frmAnalysis.Close();
            }

            if (bCreateLogFile && logWriter != null)
            {
                logWriter.Close();
                logWriter = null;
            }

            // Application.Exit returns to this method, so the restart code below still runs.
            System.Windows.Forms.Application.Exit();
            // When a restart is pending, a new instance of this executable is started maximized.
            if (isGoingToRestart)
            {
                //re-create shell for this application
                Process p = new Process();
                p.StartInfo.FileName = strFullPath;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
            }
        }

        /// <summary>
        /// Blocked while anything is running or any child dialog is open. With no file open it
        /// shows the localized NoFileOpenedError message.
        /// </summary>
        private void measureToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened || isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened) return;
            logWriter.WriteLine("User click [MEASURE] to setup measurement parameters.");
            if (isFileOpened)
            {
                ShowMeasureForm();
            }
            else
            {
                ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
                MessageBox.Show(rm.GetString("NoFileOpenedError"));
            }
        }

        /// <summary>
        /// Uses the same guards and no-file message as the Measure command, but opens the analysis
        /// form.
        /// </summary>
        private void analyzeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened || isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened) return;
            logWriter.WriteLine("User click [ANALYSIS] to setup measurement parameters.");
            if (isFileOpened)
            {
                ShowAnalysisForm();
            }
            else
            {
                ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
                MessageBox.Show(rm.GetString("NoFileOpenedError"));
            }
        }

        /// <summary>
        /// Master flank setup is offered only for Bevel gears. Spiral gears get a fixed message,
        /// and the file check happens only inside the Bevel branch.
        /// </summary>
        private void mAsterFlankToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened || isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened) return;
            if (gearType == GearType.Bevel)
            {
                ResourceManager rm = new ResourceManager(typeof(FormMain));
                ResourceManager rmstr = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
                if (isFileOpened)
                {
                    ShowMasterGridForm();
                }
                else
                {
                    MessageBox.Show(rmstr.GetString("NoFileOpenedError"));
                }
            }
            else
            {
                MessageBox.Show("This function is only working with Bevel Gear module", "Information");
            }
        }

        #endregion     
    }
}
