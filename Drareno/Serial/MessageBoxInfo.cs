/*
 * Bundles a message box's optional owner window, text, caption, buttons and icon, so the box can
 * be described once and shown later through Show, possibly more than once.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Drareno.Serial
{
	public class MessageBoxInfo
	{
		private IWin32Window _owner;
		public string Name;
		public string Text;
		public string Caption;
		public MessageBoxButtons Buttons;
		public MessageBoxIcon Icon;

		/// <summary>
		/// Chains to the full constructor with a null owner.
		/// </summary>
		public MessageBoxInfo(string n, string t, string c, MessageBoxButtons b,
                              MessageBoxIcon i) : this(null, n, t, c, b, i)
        {        
        }

		public MessageBoxInfo(IWin32Window o, string n, string t, string c, MessageBoxButtons b,
                              MessageBoxIcon i)
        {
            _owner = o;
			Name = n;
			Text = t;
			Caption = c;
			Buttons = b;
            Icon = i;
		}

		public DialogResult Show()
        {
            return MessageBox.Show(_owner, Text, Caption, Buttons, Icon);
        }
	}
}
