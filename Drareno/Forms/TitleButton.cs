using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// Base class for button on a title label.
	/// </summary>
	public abstract class TitleButton : Button
	{
		private bool _state;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TitleButton()
		{
			// Buttons start released; the title sets their state after creating them.
			_state = false;
			BackColor = SystemColors.Control;
			ForeColor = SystemColors.ControlText;
			Size = DockableForm.DefaultProperties.TitleButtonSize;
			FlatStyle = FlatStyle.Standard;
		}

		/// <summary>
		/// Gets or sets whether this button is pressed-in or released.
		/// </summary>
		public bool State
		{
			get {return _state;}
			set
			{
				if (_state != value)
				{
					_state = value;
					Invalidate(false);
				}
			}
		}

		/// <summary>
		/// Override. Called when this button is clicked.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnClick(EventArgs e)
		{
			// toggle on and off
			_state = !_state;
			base.OnClick(e);
		}

		/// <summary>
		/// Override. Called when this button needs re-paint.
		/// </summary>
		/// <param name="e">Event args for undocumented usage.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// draw background and border
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Border3DStyle style = (Enabled ?
				Border3DStyle.Raised :
				Border3DStyle.Etched);
			// Enabled buttons look raised and disabled ones etched; pressed state is shown only by
			// the subclass icon.
			ControlPaint.DrawBorder3D(g, 0, 0, Width, Height, style);
			// wait for subclass to draw overlay
		}
	}
}
