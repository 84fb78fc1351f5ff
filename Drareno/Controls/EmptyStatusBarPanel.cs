using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// Summary description for EmptyStatusBarPanel.
	/// </summary>
	public class EmptyStatusBarPanel : StatusBarPanel
	{
		public EmptyStatusBarPanel()
		{
			BorderStyle = StatusBarPanelBorderStyle.None;
			Style = StatusBarPanelStyle.OwnerDraw;
		}
	}
}
