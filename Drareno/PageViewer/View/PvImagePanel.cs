/*
 * Shows one page inside a panel that fits or scrolls, draws it rotated and scaled, and reports
 * pointer positions in page units to the owning view. The control wraps itself in an inner panel
 * that supplies scrolling. In auto-scale mode the page is fitted to the control's size. Otherwise
 * `_imageSize` times `_scale` sets the scroll area. All painting runs from OnPaintBackground:
 * GetBounds lays out the page rectangle and fills the margins, Draw renders the page, and the
 * rulers repaint from the same layout. Mouse handlers scroll while dragging, or draw a reversible
 * selection frame and zoom into it on release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Drawing;

namespace Drareno.PageViewer.View
{
	internal partial class PvImagePanel : Panel, IPlotStatusBarSubject
	{
		/// <summary>
		/// Smallest overlap, in pixels, between a selection and the page that still triggers a zoom
		/// on mouse up.
		/// </summary>
		private const int MIN_SIZE = 8;
		private bool _autoScale = true;
		/// <summary>
		/// Rotation in degrees; only 0, 90, 180 and 270 get special handling.
		/// </summary>
		private int _rotated = 0;
		private bool _dblBuffer = false;
		private double _scale = 1;
		private bool _blocking = false, _dragging = false;
		private SizeF _imageSize;
		private Panel _panel;
		private IPage _page;
		private Point _start;
		private Rectangle _rect;
		private Rulers _rulers;
		private PvMainView _view;

		/// <summary>
		/// Wraps this control in a new docked panel, which supplies the scroll bars, and puts that
		/// panel first among the parent's children, in front of the others.
		/// </summary>
		public PvImagePanel(PvMainView view, Control parent, IPage page, Rulers rulers)
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			Dock = DockStyle.Fill;
			DoubleBuffer = false;
			Visible = true;
			_view = view;
			_page = page;
			_rulers = rulers;
			_panel = new Panel();
			_panel.Dock = DockStyle.Fill;
			_panel.AutoScrollPosition = new Point(0, 0);
			_panel.AutoScrollMinSize = new Size(0, 0);
			_panel.AutoScroll = false;
			_panel.Controls.Add(this);
			parent.Controls.Add(_panel);
			parent.Controls.SetChildIndex(_panel, 0);
		}

		public string SubjectName { get { return _page.DefaultFileName; } }
		internal IPage Page { get { return _page; } }
		/// <summary>
		/// True for quarter turns, where the page's width and height swap on screen.
		/// </summary>
		private bool Landscape { get { return _rotated == 90 || _rotated == 270; } }
		private int ImageWidth { get { float w = Landscape ? _imageSize.Height : _imageSize.Width; return (int)(_scale * w); } }
		private int ImageHeight { get { float h = Landscape ? _imageSize.Width : _imageSize.Height; return (int)(_scale * h); } }
		/// <summary>
		/// Turning auto-scale on clears the scroll area so the page fits the control. Turning it
		/// off sizes the image and enables scrolling. Either way the zoom resets to 1.
		/// </summary>
		public bool AutoScale
		{
			get { return _autoScale; }
			set
			{
				if (_autoScale != value)
				{
					_autoScale = value;

					if (value)
						_panel.AutoScrollMinSize = new Size(0, 0);
					else
						UpdateImageSize();

					_panel.AutoScroll = !value;
					ScaleFactor = 1;
				}
			}
		}

		public int Rotation { get { return _rotated; } set { SetRotation(value); } }
		public double ScaleFactor
		{
			get { return _scale; }
			set
			{
				// Clamps the zoom to the range Scaling allows.
				_scale = Math.Max(Math.Min(value, Scaling.DefaultMaxScale), Scaling.DefaultMinScale);

				// Keeps the point at the viewport centre fixed while zooming. Example: a 400 px
				// wide viewport (w = 200), an old width of 1000, a new width of 2000 and a scroll
				// X of -300 give (300 + 200) * 2000 / 1000 - 200 = 800. The old centre at 500
				// becomes 1000, which is centred again at offset 800.
				if (!_autoScale)
				{
					Point pos = _panel.AutoScrollPosition;
					Size old = _panel.AutoScrollMinSize;
					UpdateScrollSize();

					// Skipped when there was no previous scroll area, which would otherwise divide
					// by zero.
					if (old.Width > 0 && old.Height > 0)
					{
						int w = _panel.Width;
						// When the content overflows, a scroll bar takes part of the visible
						// extent, so its thickness is left out of the centre.
						if (w < old.Width)
							w -= SystemInformation.VerticalScrollBarWidth;
						w /= 2;

						int h = _panel.Height;
						if (h < old.Height)
							h -= SystemInformation.HorizontalScrollBarHeight;
						h /= 2;

						Size m = _panel.AutoScrollMinSize;
						pos.X = ((-pos.X) + w) * m.Width / old.Width - w;
						pos.Y = ((-pos.Y) + h) * m.Height / old.Height - h;

						_panel.AutoScrollPosition = pos;
					}
				}

				Invalidate();
			}
		}

		public bool DoubleBuffer
		{
			get { return _dblBuffer; }
			set
			{
				if (_dblBuffer != value)
				{
					_dblBuffer = value;
					SetStyle(ControlStyles.DoubleBuffer, value);
				}
			}
		}

		/// <summary>
		/// Returns the scroll panel's client size, not the page image size.
		/// </summary>
		public Size ImageSize { get { return _panel.ClientSize; } }
		public GridInfo GridInfo { get { return null; } }

		#region Private helpers

		/// <summary>
		/// Computes the page rectangle in control coordinates. With a Graphics it also paints the
		/// margins in the back colour; with null it only measures. In auto-scale mode it fits by
		/// aspect ratio. Example: a 400x300 control and a ratio of 0.5 give w = 150 and h = 800.
		/// Since 150 fits, x = 125 and h = 300, so the result is (125, 0, 150, 300).
		/// </summary>
		private RectangleF GetBounds(Graphics g)
		{
			Brush paper = (g == null) ? null : new SolidBrush(BackColor);

			float panelWidth = this.Width;
			float panelHeight = this.Height;
			float x = 0, y = 0;
			float w, h;
			if (_autoScale)
			{
				// For quarter turns the on-screen width is the page height, so the ratio inverts.
				float pageRatio = Landscape ? (_page.Height / _page.Width) : (_page.Width / _page.Height);
				w = panelHeight * pageRatio;
				h = panelWidth / pageRatio;
				if (w > panelWidth)
				{
					y = (panelHeight - h) / 2;
					w = panelWidth;
				}
				else
				{
					x = (panelWidth - w) / 2;
					h = panelHeight;
				}
			}
			else
			{
				w = (float)(_imageSize.Width * _scale);
				h = (float)(_imageSize.Height * _scale);
				// A page smaller than the control is centred; a larger one starts at 0 and
				// scrolls.
				if (panelWidth > w)
					x = (panelWidth - w) / 2;
				if (panelHeight > h)
					y = (panelHeight - h) / 2;
			}

			if (g != null)
			{
				if (y >= 0)
				{
					float bottom = y + h - 1;
					// The margin strips overlap the page edge by a pixel or two, so no unpainted
					// seam remains.
					g.FillRectangle(paper, 0, 0, panelWidth, y + 2);
					g.FillRectangle(paper, 0, bottom, panelWidth, y + 2);
				}
				if (x >= 0)
				{
					float right = x + w - 2;
					g.FillRectangle(paper, 0, 0, x, panelHeight);
					g.FillRectangle(paper, right, 0, panelWidth - right, panelHeight);
				}
			}

			return new RectangleF(x, y, w, h);
		}

		private void UpdateScrollSize()
		{
			int w = (int)(_imageSize.Width * _scale);
			int h = (int)(_imageSize.Height * _scale);
			_panel.AutoScrollMinSize = new Size(w, h);
		}

		/// <summary>
		/// Ignored during a selection or drag and in auto-scale mode. Each 120-unit wheel notch
		/// scrolls an eighth of the panel height, horizontally when Ctrl is held. Example: a scroll
		/// Y of -300, height 400 and one notch up give newY = -250. The setter takes the positive
		/// 250, so the view moves up 50 px.
		/// </summary>
		internal void SendMouseWheelEvent(MouseEventArgs e)
		{
			if (!_blocking && !_dragging && !_autoScale)
			{
				int delta = e.Delta / 120;

				int newX, newY;
				if ((Control.ModifierKeys & Keys.Control) != 0)
				{
					newX = _panel.AutoScrollPosition.X + delta * _panel.Height / 8;
					newY = _panel.AutoScrollPosition.Y;
				}
				else
				{
					newX = _panel.AutoScrollPosition.X;
					newY = _panel.AutoScrollPosition.Y + delta * _panel.Height / 8;
				}
				_panel.AutoScrollPosition = new Point(-newX, -newY);
			}
		}

		/// <summary>
		/// Builds a rectangle from two corners in any order, clips it to the client area and
		/// converts it to screen coordinates, which DrawReversibleFrame expects.
		/// </summary>
		private Rectangle ToRect(Point p, Point q)
		{
			int x = Math.Min(p.X, q.X);
			int y = Math.Min(p.Y, q.Y);
			int w = Math.Abs(p.X - q.X);
			int h = Math.Abs(p.Y - q.Y);
			Rectangle result = new Rectangle(x, y, w, h);

			result.Intersect(ClientRectangle);
			return RectangleToScreen(result);
		}

		#endregion
		#region Overridables

		protected override void Dispose(bool d)
		{
			_page = null;
			_panel = null;
			_view = null;
			base.Dispose(d);
		}

		protected override void OnMove(EventArgs e) { DrawRulers(); base.OnMove(e); }
		/// <summary>
		/// All painting happens here rather than in OnPaint; the rulers repaint after each paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.PageScale = 1f; // always 1.0 (see _scale)
			Draw(g, GetBounds(g));
			DrawRulers();
		}

		#endregion

		/// <summary>
		/// Layout comes from this control's size, not the bitmap's. The scroll offset shifts the
		/// drawing so the bitmap matches the scrolled view.
		/// </summary>
		internal Bitmap Export(Size size)
		{
			Bitmap image = new Bitmap(size.Width, size.Height);
			Graphics g = Graphics.FromImage(image);

			Point p = _panel.AutoScrollPosition;	// I need to get the translation
							        // offset from the panel's scroll position
			g.TranslateTransform(p.X, p.Y);
			Draw(g, GetBounds(g));

			return image;
		}

		/// <summary>
		/// Locks on the shared GDI root while drawing. Rectangles of 16 px or less on a side are
		/// only filled white. Otherwise the transforms move to r, rotate, shift the rotated page
		/// back into r and scale page units to pixels, so the page draws in its own coordinates.
		/// The minus 1 keeps the last pixel inside r.
		/// </summary>
		private void Draw(Graphics g, RectangleF r)
		{
			lock (ContainerBase.GdiSyncRoot)
			{
				if (r.Height > 16 && r.Width > 16)
				{
					float width = Landscape ? r.Height : r.Width;
					float height = Landscape ? r.Width : r.Height;
					float wRatio = (width - 1) / _page.Width;
					float hRatio = (height - 1) / _page.Height;
					float ratio = Math.Min(wRatio, hRatio);

					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					g.TranslateTransform(r.X, r.Y);
					g.RotateTransform(-_rotated);
					switch (_rotated)
				  {
						case 90: g.TranslateTransform(-r.Height + 1, 0); break;
						case 180: g.TranslateTransform(-r.Width + 1, -r.Height + 1); break;
						case 270: g.TranslateTransform(0, -r.Width + 1); break;
				  }

					g.ScaleTransform(ratio, ratio);
					g.FillRectangle(Brushes.White, 0, 0, _page.Width, _page.Height);
					_page.Draw(g, _page.DrawContext);
				}
				else
				{
					g.FillRectangle(Brushes.White, r.X, r.Y, r.Width, r.Height);
				}
			}
		}

		/// <summary>
		/// Measures without painting. When the page touches the left or top edge, the scroll offset
		/// becomes the ruler origin, so the rulers follow scrolling.
		/// </summary>
		private void DrawRulers()
		{
			RectangleF r = GetBounds(null);
			if (r.X == 0) r.X = _panel.AutoScrollPosition.X;
			if (r.Y == 0) r.Y = _panel.AutoScrollPosition.Y;
			_rulers.Repaint(r, _page, _rotated);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Redrawing the old reversible frame erases it before the new one is drawn. Once both
			// sides reach EPSILON the selection size is reported; before that, the position.
			if (_blocking)
			{
				ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
				_rect = ToRect(_start, new Point(e.X, e.Y));
				ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);

				int w = Math.Abs(e.X - _start.X);
				int h = Math.Abs(e.Y - _start.Y);
				if (w < Drareno.Util.Math.EPSILON || h < Drareno.Util.Math.EPSILON)
					UpdateMousePos(e.X, e.Y, false);
				else
					UpdateMousePos(w, h, true);
			}
			else
			{
				// Scrolls by the pointer's offset from the drag start; the setter takes positive
				// values, hence the negation.
				if (_dragging)
				{
					Point pos = _panel.AutoScrollPosition;
					pos.X += e.X - _start.X;
					pos.Y += e.Y - _start.Y;
					_panel.AutoScrollPosition = new Point(-pos.X, -pos.Y);
				}
				UpdateMousePos(e.X, e.Y, false);
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_blocking)
			{
				ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
				_blocking = false;

				// The zoom fits the selection's overlap with the page into the panel, less scroll
				// bars, and never drops below 1. The selection corner's fractional position in the
				// old bounds is found again in the new bounds and scrolled to. Example: an 800x600
				// panel and a 200x100 overlap give xRatio near 3.9 and yRatio near 5.8, so the
				// zoom multiplies by about 3.9.
				RectangleF blocked = RectangleToClient(_rect);
				RectangleF origin = GetBounds(null);
				RectangleF common = RectangleF.Intersect(blocked, origin);
				if (common.Width >= MIN_SIZE && common.Height >= MIN_SIZE)
				{
					double x = (blocked.X - origin.X) / origin.Width;
					double y = (blocked.Y - origin.Y) / origin.Height;

					double xRatio = (_panel.Width - SystemInformation.VerticalScrollBarWidth) / common.Width;
					double yRatio = (_panel.Height - SystemInformation.HorizontalScrollBarHeight) / common.Height;
					double ratio = Math.Min(xRatio, yRatio);

					ratio = Math.Max(ratio, 1);
					ScaleFactor *= ratio;
					_view.UpdateZoom(ScaleFactor);

					RectangleF newOrigin = GetBounds(null);
					double newX = newOrigin.X + x * newOrigin.Width;
					double newY = newOrigin.Y + y * newOrigin.Height;
					_panel.AutoScrollPosition = new Point((int)newX, (int)newY);
					Invalidate();
				}
			}
			else if (_dragging)
			{
				_dragging = false;
			}
			Cursor = Cursors.Default;
			UpdateMousePos(e.X, e.Y, false);

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Converts client pixels to page units and passes them to the view. For a position it
		/// removes the centring offset, scales, clamps to the page, undoes rotation and subtracts
		/// the page's Left/Top. Example: unrotated, client 400 wide, image 200, page 100 and x =
		/// 150 give (150 - 100) * 100 / 200 = 25.
		/// </summary>
		private void UpdateMousePos(int x, int y, bool blocking)
		{
			if (!_dragging)
			{
				RectangleF r = GetBounds(null);
				Size s = ClientSize;

				double realImageWidth = r.Width;
				double realImageHeight = r.Height;
				double targetWidth = _page.Width;
				double targetHeight = _page.Height;
				double frameLeft = _page.Left;
				double frameTop = _page.Top;

				if (_rotated == 90 || _rotated == 270)
				{
					targetWidth = targetHeight;
					targetHeight = _page.Width;
				}

				if (!blocking)
				{
					double dx = (s.Width - realImageWidth) / 2;
					double dy = (s.Height - realImageHeight) / 2;
					double tx = (x - dx) * targetWidth / realImageWidth;
					double ty = (y - dy) * targetHeight / realImageHeight;
					tx = Math.Min(targetWidth, Math.Max(0, tx));
					ty = Math.Min(targetHeight, Math.Max(0, ty));
					switch (_rotated)
					{
						case 0: _view.UpdateMousePos(tx - frameLeft, ty - frameTop, false); break;
						case 90: _view.UpdateMousePos(targetHeight - ty - frameLeft, tx - frameTop, false); break;
						case 180: _view.UpdateMousePos(targetWidth - tx - frameLeft, targetHeight - ty - frameTop, false); break;
						case 270: _view.UpdateMousePos(ty - frameLeft, targetWidth - tx - frameTop, false); break;
					}
				}
				else
				{
					// Here x and y are selection sizes, so they are only scaled, with axes swapped
					// for quarter turns.
					double tx = x * targetWidth / realImageWidth;
					double ty = y * targetHeight / realImageHeight;
					tx = Math.Min(targetWidth, Math.Max(0, tx));
					ty = Math.Min(targetHeight, Math.Max(0, ty));
					if (_rotated == 90 || _rotated == 270)
						_view.UpdateMousePos(ty, tx, true);
					else
						_view.UpdateMousePos(tx, ty, true);
				}
			}
		}
	}
}
