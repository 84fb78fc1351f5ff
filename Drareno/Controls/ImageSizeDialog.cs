/*
 * Edits an image's pixel size either as scale factors (boxX, boxY) or as an absolute width and
 * height, and keeps each pair in step. Resolution sets both the current size and the original
 * size. A scale entry multiplies the original size, and a width or height entry is divided by the
 * original size to get the scale. The changeX and changeY flags mark a pair as being updated, so
 * that when a handler writes the partner box, that box's handler returns at once instead of
 * computing back. While the aspect ratio box is checked, the Y fields are disabled and the Y scale
 * follows the X scale.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Drareno.Util;

namespace Drareno.Controls
{
	public partial class ImageSizeDialog : Form
	{
		Button ok;
		TextBox boxX, boxY, boxWidth, boxHeight;
		CheckBox aspectRatio;
		
		PointF _scale;
		Size _res, _orgRes;
		bool changeX, changeY;	

		/// <summary>
		/// Invariant culture keeps the text readable by Parse whatever the user's locale is.
		/// </summary>
		static void Format (int n, TextBox box)
		{
			box.Text = n.ToString (CultureInfo.InvariantCulture);
		}
		
		static void Format (float n, TextBox box)
		{
			box.Text = n.ToString (CultureInfo.InvariantCulture);
		}
		
		static float Parse (TextBox box)
		{
			return float.Parse (box.Text, CultureInfo.InvariantCulture);
		}

		public Size Resolution
		{
			get { return _res; }
			set
			{
				// _orgRes is the base for all later scale arithmetic; _scale is not reset here.
				_orgRes = _res = value;						
				boxY.Enabled = boxHeight.Enabled = ! aspectRatio.Checked;
				Format (_res.Width, boxWidth);
				Format (_res.Height, boxHeight);
			}
		}
		
		void OnXScaleChanged (object sender, EventArgs e)
		{
			if (! changeX && (boxX.Text.Length > 0))
			{
				changeX = true;
				float r = Strings.ParseFloat (boxX.Text);
				// A NaN from Strings.ParseFloat is treated as bad input, and the box is restored
				// to the last good scale.
				if (! float.IsNaN (r))
				{
					_scale.X = r;
					if (_orgRes.Width != 0)
					{
						// Truncated, not rounded: an original width of 800 with scale 1.5 gives
						// 1200, and 0.333 gives 266. A zero original width skips this step.
						_res.Width = (int) (_orgRes.Width * _scale.X);
						Format (_res.Width, boxWidth);
						if (aspectRatio.Checked)
						{
							// Only the Y scale is updated here; the height changes only if boxY's
							// own handler runs on the new text.
							_scale.Y = _scale.X;
							Format (_scale.Y, boxY);
						}
					}
				}
				else Format (_scale.X, boxX);
				changeX = false;
			}
		}
		
		void OnYScaleChanged (object sender, EventArgs e)
		{
			if (! changeY && (boxY.Text.Length > 0))
			{
				changeY = true;
				float r = Strings.ParseFloat (boxY.Text);
				if (! float.IsNaN (r))
				{
					_scale.Y = r;
					if (_orgRes.Height != 0)
					{
						// Same as the X case, but aspect ratio is not enforced from the Y side,
						// because the Y boxes are disabled while it is checked.
						_res.Height = (int) (_orgRes.Height * _scale.Y);
						Format (_res.Height, boxHeight);
					}
				}
				else Format (_scale.Y, boxY);
				changeY = false;
			}
		}

		void OnWidthChanged (object sender, EventArgs e)
		{
			if (! changeX && (boxWidth.Text.Length > 0))
			{
				changeX = true;
				try
				{
					// The text is parsed as a float and then truncated, so "1200.7" gives 1200;
					// text that cannot be parsed restores the last width.
					_res.Width = (int) Parse (boxWidth);
					_scale.X = (float) _res.Width / (float) _orgRes.Width;
					Format (_scale.X, boxX);
					if (aspectRatio.Checked)
					{
						_scale.Y = _scale.X;
						Format (_scale.Y, boxY);
					}
				}
				catch (FormatException)
				{
					Format (_res.Width, boxWidth);
				}
				changeX = false;
			}
		}
		
		void OnHeightChanged (object sender, EventArgs e)
		{
			if (! changeY && (boxHeight.Text.Length > 0))
			{
				changeY = true;
				try
				{
					// Mirrors OnWidthChanged for the height and Y scale, without the aspect ratio
					// step.
					_res.Height = (int) Parse (boxHeight);
					_scale.Y = (float) _res.Height / (float) _orgRes.Height;
					Format (_scale.Y, boxY);
				}
				catch (FormatException)
				{
					Format (_res.Height, boxHeight);
				}
				changeY = false;
			}
		}
		
		void OnAspectRatioChanged (object sender, EventArgs e)
		{
			// Turning aspect ratio on copies the X scale to Y at once, so both axes match from
			// that point.
			boxY.Enabled = boxHeight.Enabled = ! aspectRatio.Checked;
			if (aspectRatio.Checked)
			{
				_scale.Y = _scale.X;
				Format (_scale.Y, boxY);
			}
		}
	} // end class ImageSizeDialog
} // end namespace Drareno.Controls
