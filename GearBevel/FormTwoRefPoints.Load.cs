using System;
using System.Windows.Forms;

namespace RalraNor.Gear
{
  /// <summary>
  /// The Load half of FormTwoRefPoints: the tips of the probe, the starting state of the buttons
  /// and the machine's command key (code 4030 measures, as the Measure button does).
  /// </summary>
  public partial class FormTwoRefPoints
  {
    private void FormTwoRefPoints_Load(object sender, EventArgs e)
    {
      FormMain main = GetMainWindow();
      isReady = false;
      isSuccessful = false;
      btnStart.Enabled = false;
      btnDelPnt.Enabled = false;
      txtPointNumber.Text = "0";
      listVwPointData.Items.Clear();
      lblTwoReferencePoints.Text = "Take 2 REF points";

      // The first tip listed is the one the program starts with, unless the main window already
      // knows the active tip.
      cboActiveTip.Items.Clear();
      PCDLRN.Probes probes = prtWrapper.partProgram.Probes;
      for (int p = 1; p <= probes.Count; p++)
      {
        PCDLRN.Tips tips = probes.Item(p).Tips;
        for (int t = 1; t <= tips.Count; t++)
          cboActiveTip.Items.Add(tips.Item(t).ID);
      }
      int index = cboActiveTip.Items.IndexOf(parent.currentTipName);
      if (index < 0)
        index = cboActiveTip.Items.IndexOf(main.currentActiveTipName);
      if (index < 0 && cboActiveTip.Items.Count > 0)
        index = 0;
      if (index >= 0)
        cboActiveTip.SelectedIndex = index;

      if (main.pcdMachine != null)
      {
        PCDLRN.Machine machine = main.pcdMachine;
        machine.Command += pcdMachine_Command;
        this.FormClosed += delegate { machine.Command -= pcdMachine_Command; };
      }
    }
  }
}
