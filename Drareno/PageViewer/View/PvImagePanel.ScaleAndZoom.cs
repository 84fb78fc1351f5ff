using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Drawing;

namespace Drareno.PageViewer.View
{
	internal partial class PvImagePanel
	{
		/// <summary>
		/// Takes the angle as the running total of quarter turns and keeps it within 0 to 270, so
		/// rotating right from 0 gives 270.
		/// </summary>
		private void SetRotation(int angle)
		{
			_rotated = ((angle % 360) + 360) % 360;
			if (!_autoScale)
				UpdateImageSize();
			Invalidate();
		}

		/// <summary>
		/// The image size at scale 1 is the page in screen pixels, as shown: width and height swap
		/// for a quarter turn. The scroll area follows it.
		/// </summary>
		internal void UpdateImageSize()
		{
			float w = _page.Width * Scaling.ScreenScale;
			float h = _page.Height * Scaling.ScreenScale;
			_imageSize = Landscape ? new SizeF(h, w) : new SizeF(w, h);
			UpdateScrollSize();
		}

		/// <summary>
		/// Sets the scale so the page fits the panel: 0 whole page (best fit), 1 width, 2 height.
		/// Fitting one side leaves room for the scroll bar of the other.
		/// </summary>
		internal void ScaleToFit(int style)
		{
			UpdateImageSize();
			double xRatio = _panel.Width / _imageSize.Width;
			double yRatio = _panel.Height / _imageSize.Height;
			switch (style)
			{
				case 1: ScaleFactor = (_panel.Width - SystemInformation.VerticalScrollBarWidth) / _imageSize.Width; break;
				case 2: ScaleFactor = (_panel.Height - SystemInformation.HorizontalScrollBarHeight) / _imageSize.Height; break;
				default: ScaleFactor = System.Math.Min(xRatio, yRatio); break;
			}
		}

		/// <summary>
		/// In zoom mode the left button starts the frame of a zoom to area and the middle button
		/// drags the page; OnMouseMove and OnMouseUp carry both on.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!_autoScale && !_blocking && !_dragging)
			{
				_start = new Point(e.X, e.Y);
				if (e.Button == MouseButtons.Left)
				{
					_blocking = true;
					_rect = ToRect(_start, _start);
					ControlPaint.DrawReversibleFrame(_rect, SystemColors.Control, FrameStyle.Dashed);
					Cursor = Cursors.Cross;
				}
				else if (e.Button == MouseButtons.Middle)
				{
					_dragging = true;
					Cursor = Cursors.SizeAll;
				}
			}
			base.OnMouseDown(e);
		}
	}
}
