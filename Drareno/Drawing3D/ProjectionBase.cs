/*
 * Tracks the 2D bounding window of the points that subclasses project, then fits that window into
 * a screen rectangle. Callers reset the window and pass each point through ProjectToWindow, which
 * feeds UpdateWindow. They then call MapWindowToScreen once and only after that use
 * ProjectToScreen, whose scale and offsets come from that mapping.
 */
using System.Drawing;
using Drareno.Drawing;

using System;
namespace Drareno.Drawing3D
{
	/// <summary>
	/// Base class for 3D-projections.
	/// Subclasses need to implement the transformation methods
	/// <c>ProjectToWindow()</c> and <c>ProjectToView()</c>.
	/// </summary>
	public abstract class ProjectionBase : IProjection 
	{
		/// <summary>
		/// Creates a new base instance.
		/// </summary>
		public ProjectionBase()
		{	
			ResetWindow();
		}
		public abstract PointF ProjectToWindow(IPoint3D p3);
		public abstract void ProjectToView(IPoint3D p);
		public abstract float ProjectToViewX(IPoint3D p);
		public abstract float ProjectToViewY(IPoint3D p);
		public abstract float ProjectToViewZ(IPoint3D p);

		public RectangleF Window
		{ // somewhat time-consuming
			get { return new RectangleF(_xmin,_ymin,
				_xmax - _xmin, _ymax - _ymin);
			}
		}
		public bool IsWindowValid
		{
			get { return (_xmin <= _xmax) && (_ymin <= _ymax);}
		}

		public float WindowScale
		{
			get {return _vpScale;}
		}

		public PointF WindowOffset
		{
			get { return new PointF(_xOffset, _yOffset);}
		}

		public void ResetWindow()
		{
			// Min at float.MaxValue and max at float.MinValue keep IsWindowValid false until
			// UpdateWindow sees a point, and a NaN scale marks the screen mapping as not yet
			// computed.
			_vpScale = float.NaN;
			_xmin = float.MaxValue;
			_xmax = float.MinValue;
			_ymin = float.MaxValue;
			_ymax = float.MinValue;
		}
		protected void UpdateWindow(float x, float y)
		{
			_xmin = Math.Min(_xmin, x);
			_xmax = Math.Max(_xmax, x);
			_ymin = Math.Min(_ymin, y);
			_ymax = Math.Max(_ymax, y);
		}

		/// <summary>
		/// Sets the target screen rectangle onto the managed
		/// window that was calculated by <c>ProjectToWindow</c>.
		/// </summary>
		public void MapWindowToScreen(RectangleF screen)
		{
			RectangleF w = this.Window;
			float xorg = w.X;
			float yorg = w.Y;
			float xscale = w.Width / screen.Width;
			float yscale = w.Height / screen.Height;
			// Takes the larger ratio so the whole window fits in both directions with its aspect
			// kept; a 10x5 window into a 100x100 screen gives ratios 0.1 and 0.05, scale 0.1,
			// _vpScale 10.
			float scale = Math.Max(xscale, yscale);
			_vpScale = float.NaN;
			if (Util.Math.AbsGreaterEps(scale))
			{
				_vpScale = 1.0f / scale;
				// Centres the leftover space; in that example yfit is 25, so yOffset is 100 - 25 =
				// 75 and window y 0..5 lands on screen y 75..25.
				float xfit = (screen.Width - w.Width * _vpScale) / 2.0f;
				float yfit = (screen.Height - w.Height * _vpScale) / 2.0f;
				_xOffset = screen.X + xfit - xorg * _vpScale;
				_yOffset = screen.Y + screen.Height - 
					(yfit - yorg * _vpScale);
			}
		}
		public PointF ProjectToScreen(PointF p)
		{
			float x = p.X * _vpScale + _xOffset;
			// Negates y because screen y grows downward while window y grows upward.
			float y = -p.Y * _vpScale + _yOffset;
			return new PointF(x,y);
		}
		public void ProjectToScreen(PointF[] pa)
		{
			for (int i = 0; i < pa.Length; i++)
				pa[i] = ProjectToScreen(pa[i]);
		}

		private float _xmin;
		private float _xmax;
		private float _ymin;
		private float _ymax;
		private float _vpScale;
		private float _xOffset;
		private float _yOffset;
	}
} // namespace Drareno.Drawing3D
