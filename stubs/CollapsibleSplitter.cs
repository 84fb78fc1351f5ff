// Stand-in for NJFLib.Controls.CollapsibleSplitter (a free WinForms splitter that collapses the
// control beside it; no registry serves it): a small working replacement on WinForms' Splitter with
// the members the main window sets. A click on the splitter hides or shows ControlToHide.
using System;
using System.Windows.Forms;

namespace NJFLib.Controls
{
    public enum VisualStyles { Mozilla, XP, Win9x, DoubleDots, Lines }

    public class CollapsibleSplitter : Splitter
    {
        public Control ControlToHide { get; set; }
        public int AnimationDelay { get; set; }
        public int AnimationStep { get; set; }
        public bool UseAnimations { get; set; }
        public bool ExpandParentForm { get; set; }
        public Border3DStyle BorderStyle3D { get; set; }
        public VisualStyles VisualStyle { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ControlToHide != null) ControlToHide.Visible = !ControlToHide.Visible;
        }
    }
}
