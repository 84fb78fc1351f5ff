using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Applic
{
	/// <summary>
	/// A ServiceView that can stand at an edge of the screen like a desktop toolbar. Docked, it
	/// loses its frame and keeps flush with the edge of the working area; Float gives back the
	/// framed window at its last floating place.
	/// </summary>
	/// <remarks>
	/// The shell appbar messages (SHAppBarMessage) do not exist outside Windows, so the desktop
	/// area is not reserved: the bar only places itself.
	/// </remarks>
	public abstract class DesktopToolbar : ServiceView
	{
		private AppBarEdges _edge;
		private bool _docked;
		private FormBorderStyle _floatBorder;
		private Point _floatLocation;
		private bool _placing;

		protected DesktopToolbar()
			: base()
		{
			_edge = AppBarEdges.Float;
			_docked = false;
			_floatBorder = FormBorderStyle.Sizable;
		}

		/// <summary>
		/// The edge the bar is docked to, or Float.
		/// </summary>
		public AppBarEdges Edge
		{
			get { return _edge; }
			set
			{
				if (value == _edge)
					return;

				_edge = value;
				if (_edge == AppBarEdges.Float)
				{
					AppbarRemove();
				}
				else
				{
					AppbarSet();
				}
			}
		}

		/// <summary>
		/// Called after the bar changed its frame or place, so a subclass can fit its size to its
		/// contents.
		/// </summary>
		protected virtual void TriggerResize()
		{
		}

		/// <summary>
		/// Ends the docking: the frame and the floating place come back. Does nothing while the
		/// bar floats.
		/// </summary>
		protected void AppbarRemove()
		{
			if (!_docked)
				return;

			_docked = false;
			_edge = AppBarEdges.Float;
			FormBorderStyle = _floatBorder;
			Location = _floatLocation;
			TriggerResize();
		}

		private void AppbarSet()
		{
			if (!_docked)
			{
				_floatBorder = FormBorderStyle;
				_floatLocation = Location;
				_docked = true;
			}

			FormBorderStyle = FormBorderStyle.None;
			TriggerResize();
			PlaceAtEdge();
		}

		private void PlaceAtEdge()
		{
			if (!_docked || _placing)
				return;

			_placing = true;
			try
			{
				Rectangle area = Screen.FromControl(this).WorkingArea;
				switch (_edge)
				{
					case AppBarEdges.Left:
						Location = new Point(area.Left, area.Top);
						break;
					case AppBarEdges.Top:
						Location = new Point(area.Left, area.Top);
						break;
					case AppBarEdges.Right:
						Location = new Point(area.Right - Width, area.Top);
						break;
					case AppBarEdges.Bottom:
						Location = new Point(area.Left, area.Bottom - Height);
						break;
				}
			}
			finally
			{
				_placing = false;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// A docked bar that grows or shrinks stays flush with its edge.
			PlaceAtEdge();
		}
	}
}
