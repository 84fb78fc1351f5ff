/*
 * Static drawing helpers for a page: a background grid, a foreground watermark and title line, and
 * a dashed "Design Mode" cross. All settings are read from the DrawContext by string key. The grid
 * pen belongs to the context, so its width is changed only for the duration of each grid pass and
 * restored afterwards. DrawGrid draws either full lines or a lattice of dots and small crosses,
 * depending on the style. DrawCross saves the Graphics transform and puts it back, so the caller's
 * coordinate system is left unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Drawing;
using Drareno.Services;
using Drareno.Util;

namespace Drareno.Pages
{
	internal class FrameDrawUtil
	{
		/// <summary>
		/// Grid sizes are taken as millimetres when Page.Grid.Metric is set, otherwise as inches
		/// and converted here.
		/// </summary>
		private static readonly float INCH = 25.4f;	// 1 INCH = 25.4 mm

		/// <summary>
		/// A single shared format, left-aligned and vertically centred, set up once by the static
		/// constructor and used for the Design Mode labels.
		/// </summary>
		private static StringFormat STR_FORM = new StringFormat();

		static FrameDrawUtil()
		{
			STR_FORM.Alignment = StringAlignment.Near;
			STR_FORM.LineAlignment = StringAlignment.Center;
		}

		internal static void DrawPageBackground(Graphics g, DrawContext dc, IPage page)
		{
			Pen penGrid = dc.GetPen("Page.Grid.Pen");
			if (penGrid != null)
			{
				// The original width is kept because SetPenWidth changes the context's own pen,
				// which must end with the width it started with.
				float penWidth = PenContainer.GetPenWidth(penGrid);

				float minorSize = dc.GetFloat("Page.Grid.Minor.Size");
				int minorStyle = dc.GetInt("Page.Grid.Minor.Style");
				float majorSize = dc.GetFloat("Page.Grid.Major.Size");
				int majorStyle = dc.GetInt("Page.Grid.Major.Style");
				if (! dc.GetBool("Page.Grid.Metric"))
				{
					// For example, an inch-based minor size of 0.1 becomes 2.54 mm.
					minorSize *= INCH;
					majorSize *= INCH;
				}
				// A size of zero or less switches that grid level off.
				if (minorSize > 0)
				{
					PenContainer.SetPenWidth(penGrid, penWidth);
					DrawGrid(g, penGrid, page, minorSize, minorStyle);
				}
				if (majorSize > 0)
				{
					// The major grid is drawn with twice the minor width, for example 0.2 becomes
					// 0.4.
					PenContainer.SetPenWidth(penGrid, penWidth + penWidth);
					DrawGrid(g, penGrid, page, majorSize, majorStyle);
				}
				// restore to original width
				PenContainer.SetPenWidth(penGrid, penWidth);
			}
		}

		private static void DrawGrid(Graphics g, Pen pen, IPage page, float incr, int style)
		{
			if (style < 0)
			{
				// The far ends are snapped down to the last whole grid step, so lines stop on the
				// last grid line; for example, Left 0, Right 105 and incr 10 give right = 100.
				float right = page.Left + (float)System.Math.Floor((page.Right-page.Left)/incr)*incr;
				float bottom = page.Top + (float)System.Math.Floor((page.Bottom-page.Top)/incr)*incr;
				for (float y=page.Top; y <= page.Bottom; y += incr)
				{
					g.DrawLine(pen, page.Left, y, right, y);
				}
				for (float x=page.Left; x <= page.Right; x += incr)
				{
					g.DrawLine(pen, x, page.Top, x, bottom);
				}
			}
			else
			{
				// A style of 0 draws only dots, because the cross condition needs style > 0. A
				// style of n draws a small cross on every nth column and row, counted from the
				// first.
				int grid_nr = 0;
				Brush brush = new SolidBrush(pen.Color);
				for (float x=page.Left; x <= page.Right; x += incr)
				{
					int grid_nr2 = 0;
					for (float y=page.Top; y <= page.Bottom; y += incr)
					{
						// For example, style 5 puts crosses at column and row indices 0, 5, 10 and
						// so on, and dots everywhere else.
						if (style > 0 && grid_nr%style==0 && grid_nr2%style==0)
						{
							g.DrawLine(pen, x-1, y, x+1, y);
							g.DrawLine(pen, x, y-1, x, y+1);
						}
						else
						{
							// A dot of 0.5 units in diameter, centred on the grid point.
							g.FillEllipse(brush, x-0.25f, y-0.25f, 0.5f, 0.5f);
						}
						grid_nr2++;
					}
					grid_nr++;
				}
				brush.Dispose();
			}
		}

		internal static void DrawPageForeground(Graphics g, DrawContext dc, IPage page)
		{
			TextAttrib waterMark = dc["Page.Watermark"] as TextAttrib;
			if (waterMark != null && waterMark.Text != null 
				&& waterMark.Text.Length > 0)
			{
				RectangleF outer = page.PaperInfo.OuterBounds;
				// phi is the angle of the paper diagonal and len its length; for example, 297 by
				// 210 gives len of about 363.7.
				float phi = (float)Drareno.Util.Math.Atan2(outer.Height, outer.Width);
				float len = (float)System.Math.Sqrt(outer.Width*outer.Width+outer.Height*outer.Height);
				DTextShape wm = new DTextShape(0, outer.Height, len, 0, phi, waterMark);
				wm.Draw(g, dc);
			}

			TextAttrib attrib = dc["Page.Title.Attrib"] as TextAttrib;
			if (attrib != null)
			{
				float margin = dc.GetFloat("Page.Title.Margin");
				// The margin is taken off both sides; for example, margin 5 on a width of 210
				// leaves 200.
				float xmargin = margin + margin;

				RectangleF outer = page.PaperInfo.OuterBounds;
				DTextShape ts = new DTextShape(margin, margin, outer.Width - xmargin, outer.Height - xmargin, 0, attrib);
				string file = page.DefaultFileName;
				string user = page.PageInfo.UserName;
				string mach = page.PageInfo.MachineName;
				string date = page.PageInfo.CreationTime;
				// Each item is added only when its flag is set and its value is non-empty, and
				// Append joins the items with "; ".
				if (dc.GetBool("Page.Title.ShowFileName") && NotEmpty(file))
					ts.Text = Append(ts.Text, "File: \"" + file + "\"");
				if (dc.GetBool("Page.Title.ShowUserName") && NotEmpty(user))
					ts.Text = Append(ts.Text, "User: " + user);
				if (dc.GetBool("Page.Title.ShowMachineName") && NotEmpty(mach))
					ts.Text = Append(ts.Text, "Machine: " + mach);
				if (dc.GetBool("Page.Title.ShowDate") && NotEmpty(date))
					ts.Text = Append(ts.Text, "Date: " + date);

				ts.Draw(g, dc);
			}
		}

		/// <summary>utility: appends 'a' to 't', inherting a seperator if neccessary</summary>
		private static string Append(string t, string a)
		{
			// A separator is added only when text is already present; t must not be null, because
			// its Length is read.
			if (t.Length > 0)
				t += "; ";
			return t + a;
		}

		/// <summary>utility: return true if string has at least one character</summary>
		private static bool NotEmpty(string s)
		{
			return s != null && s.Length > 0;
		}

		internal static void DrawCross(Graphics g, float width, float height)
		{
			Matrix save = g.Transform;

			GraphicsPath path = new GraphicsPath();
			int n = 4;
			// The outer radius is half the smaller side, and r1 (one fifth of it) is the
			// half-width of each arm.
			float len = (float)System.Math.Min(width, height)/2;
			float xoff0 = (float)width/2;
			float yoff0 = (float)height/2;

			g.TranslateTransform(xoff0, yoff0);
			float r0 = len;
			float r1 = len/5;

			for (int i=0; i < n; i++)
			{
				// Four arms spaced 90 degrees apart, turned by -45 degrees so that they point
				// diagonally; each arm runs from alpha - PI/4 to alpha + PI/4 at radius r1.
				double alpha = i*2*System.Math.PI/n - System.Math.PI/4;
				double alpha0 = alpha-System.Math.PI/n;
				double alpha1 = alpha+System.Math.PI/n;

				float x0 = (float)(r1*System.Math.Cos(alpha0));
				float y0 = (float)(r1*System.Math.Sin(alpha0));

				float x1 = (float)((r0-r1)*System.Math.Cos(alpha));
				float y1 = (float)((r0-r1)*System.Math.Sin(alpha));

				float x2 = (float)(r1*System.Math.Cos(alpha1));
				float y2 = (float)(r1*System.Math.Sin(alpha1));

				// Three lines per arm: out along one side, across the tip, and back in.
				// CloseFigure then joins the last arm to the first.
				path.AddLine(x0, y0, x0+x1, y0+y1);
				path.AddLine(x0+x1, y0+y1, x2+x1, y2+y1);
				path.AddLine(x2+x1, y2+y1, x2, y2);
			}
			path.CloseFigure();

			Pen p = new Pen(Color.Gray, 1.5f);
			p.DashStyle = DashStyle.Dash;
			g.DrawPath(p, path);
			path.Dispose();

			Font f = new Font("Arial", 2.8f, GraphicsUnit.Millimeter);
			// The first label starts at -45 degrees and each later one turns 90 degrees, matching
			// the arm angles; the leading spaces move the text away from the centre.
			g.RotateTransform(-45);
			for (int i=0; i < 4; i++)
			{
				g.DrawString("  Design Mode", f, p.Brush, 0, 0, STR_FORM);
				g.RotateTransform(90);
			}
			f.Dispose();
			p.Dispose();
			// Restores the caller's transform, which was changed by the translate and rotate calls
			// above.
			g.Transform = save;
		}

		/// <summary>
		/// The private constructor prevents instances; all members are static.
		/// </summary>
		private FrameDrawUtil()
		{}
	}
}
