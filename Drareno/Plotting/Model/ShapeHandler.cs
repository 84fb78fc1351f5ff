/*
 * Builds shapes and changes their look inside a frame that is found by path. Every method starts
 * with GetFrame and returns false when no frame matches. The Set methods change a shape that
 * already exists at a given (x, y) position, while the Draw methods add a new shape to the frame's
 * Shapes collection. DrawString, DrawNumber and DrawImage are the exceptions: they first look for
 * a shape of their own interface type at the same position and reuse it if one is there. Pens,
 * brushes, fonts, colours and images are looked up by name through inherited helpers.
 */
using System;
using System.Collections;

using Drareno.Services;
using Drareno.Drawing;

namespace Drareno.Plotting.Model
{
	/*======================================================================*\
	|* abstract class ShapeHandler
	\*======================================================================*/

	public abstract class ShapeHandler : PlotServiceBase
	{
  		//==========================================================================
		// Border

		public bool SetShapeBorder(string path, float x, float y, string pen, 
			string style, float rad)
		{
			string method = "SetShapeBorder";
			Debug(method, FormatPlot(path, x, y)+", pen="+pen+", style="+style
				+", rad="+Format(rad));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// The position indexer finds a shape at (x, y); a shape found there that does not
			// implement IBorderRect counts as not found.
			IBorderRect shp = frm.Shapes[x, y] as IBorderRect;
			if (shp == null)
				Logger.LogWarning(this, "SetBorder", "BorderRect '"+FormatPlot(path, x, y)+
					"' not found!");
			else
			{
				// A null or unrecognised style ends as BorderStyle.None and hides the border,
				// while the pen and radius are still applied.
				BorderStyle bstyle = BorderStyle.None;

				if (style == null)
					style = String.Empty;
				else
					style = style.ToLower();

				switch (style)
				{
					case "horizontal": case "hor": case "x":
						bstyle = BorderStyle.Horizontal;
						break;

					case "vertical": case "vert": case "y":
						bstyle = BorderStyle.Vertical;
						break;

					// Unlike the frame-level SetBorder, "all", "box" and "obox" all produce the
					// same rectangle here.
					case "all": case "box": case "obox":
						bstyle = BorderStyle.Rectangle;
						break;

					// "note" is the only style that selects Surround.
					case "note":
						bstyle = BorderStyle.Surround;
						break;
				}

				shp.BorderStyle = bstyle;
				shp.Pen = GetPen(pen);
				shp.BorderRadius = rad;

				UpdateAlias(path, shp);
			}
			return shp != null;
		}

		public bool SetShapeBackground(string path, float x, float y,
			string brush)
		{
			Debug("SetShapeBackground", FormatPlot(path, x, y)+", brush="+brush);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// Any shape type found at the position is accepted, because only a brush is set.
			IShape shp = frm.Shapes[x, y];
			if (shp == null)
				Logger.LogWarning(this, "SetBackground", "Shape '"+FormatPlot(path, x, y)+
					"' not found!");
			else
				shp.Brush = GetBrush(brush);

			return shp != null;
		}

		public bool SetShapeShadow(string path, float x, float y, float offset)
		{
			Debug("SetShapeShadow", FormatPlot(path, x, y)+", offset="+Format(offset));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			IShape shp = frm.Shapes[x, y];
			if (shp == null)
				Logger.LogWarning(this, "SetShadow", "Shape '"+FormatPlot(path, x, y)+
					"' not found!");
			else
			{
				shp.ShadowOffset = offset;
				UpdateAlias(path, shp);
			}
			return shp != null;
		}

  		//==========================================================================
		// Text

		public bool DrawString(string path, string text, float x, float y, float w, 
			float h, float phi, string fnt, float fsz, string color, string style, 
			int align, bool merge, int flags)
		{
			RectF rect = new RectF(x, y, w, h, phi);
			Align ali = AlignedAttrib.ParseAlign(align);

			Debug("DrawText", FormatPath(path)+", text='"+text+"', "+rect+", "
				+FormatTextAttrib(fnt, fsz, color, style, ali)+", merge="+merge
				+", flags="+flags);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// Looking up by type means a text shape already at (x, y) is reused instead of getting
			// a second one stacked on it; its position already matches, so only size and angle are
			// copied over.
			ITextShape tex = frm.Shapes[rect.X, rect.Y, typeof(ITextShape)] as ITextShape;
			if (tex == null)
			{
				tex = new DTextShape(rect, text);
				frm.Shapes.Add(tex);
			}
			else
			{
				// With merge set, the new text is appended to the existing text, so repeated calls
				// build up one string.
				if (merge)
					tex.Text += text;
				else
					tex.Text = text;
		
				tex.Width = rect.Width;
				tex.Height = rect.Height;
				tex.Phi = rect.Phi;
			}
			tex.Font = GetFont(fnt, fsz);
			tex.TextColor = GetColor(color);
			tex.TextStyle = TextAttrib.ParseTextStyle(style);
			tex.Align = ali;
			// Bit flags: 0x01 turns on clipping, 0x02 word wrap and 0x04 vertical text; for
			// example flags=5 gives clipping and vertical text without wrap.
			tex.Clip = ((flags & 0x01) != 0);
			tex.Wrap = ((flags & 0x02) != 0);
			tex.Vertical = ((flags & 0x04) != 0);

			UpdateAlias(path, tex);
			return true;
		}

		public bool DrawNumber(string path, string text, float num, float x, float y, 
			float w, float h, float phi, string fnt, float fsz, string color, 
			string tstyle, int align, int nstyle, int digits, int flags)
		{
			RectF rect = new RectF(x, y, w, h, phi);
			Align ali = AlignedAttrib.ParseAlign(align);
			NumberStyle nstl = (NumberStyle)nstyle;

			Debug("DrawNumber", FormatPath(path)+", text='"+text+"', val='"+Format(num)
				+"', "+rect+", "+FormatTextAttrib(fnt, fsz, color, tstyle, ali)+", "
				+FormatNumberAttrib(nstl, digits));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// Reuses a number shape already at (x, y) in the same way as DrawString, but its value
			// is always replaced and never merged.
			INumberShape num2 = frm.Shapes[rect.X, rect.Y, typeof(INumberShape)] 
				as INumberShape;
			if (num2 == null)
			{
				num2 = new DNumberShape(rect, num);
				frm.Shapes.Add(num2);
			}
			else
			{
				num2.Value = num;
				num2.Width = rect.Width;
				num2.Height = rect.Height;
				num2.Phi = rect.Phi;
			}
			// Text and number formatting are set on every call, and unlike SetNumFldProp the digit
			// count is applied even when it is DONT_CARE.
			num2.Text = text;
			num2.Font = GetFont(fnt, fsz);
			num2.TextColor = GetColor(color);
			num2.TextStyle = TextAttrib.ParseTextStyle(tstyle);
			num2.Align = ali;
			num2.NumberStyle = nstl;
			num2.FractDigits = digits;
			num2.Clip = ((flags & 0x01) != 0);
			num2.Wrap = ((flags & 0x02) != 0);
			num2.Vertical = ((flags & 0x04) != 0);

			UpdateAlias(path, num2);
			return true;
		}

  		//==========================================================================
		// Shapes

		public bool DrawBox(string path, string pen, float x, float y, float w, 
			float h, float phi, float rad)
		{
			RectF rect = new RectF(x, y, w, h, phi);
			Debug("DrawBox", FormatPath(path)+", pen="+pen+", "+rect+", rad="+Format(rad));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// Boxes, circles, ellipses, polygons, arcs, lines and markers are always appended, so
			// calling the same command twice draws two overlapping shapes.
			DRect box = new DRect(rect, rad);
			box.BorderStyle = BorderStyle.Rectangle;
			box.Pen = GetPen(pen);
			frm.Shapes.Add(box);

			UpdateAlias(path, box);
			return true;
		}

		public bool DrawCircle(string path, string pen, float x, float y, float rad)
		{
			Debug("DrawCircle", FormatPath(path)+", pen="+pen+", x="+Format(x)+", y="
				+Format(y)+", rad="+Format(rad));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			DCircle crc = new DCircle(x, y, rad);
			crc.Pen = GetPen(pen);
			frm.Shapes.Add(crc);

			UpdateAlias(path, crc);
			return true;
		}

		public bool DrawEllipse(string path, string pen, float x, float y, float w, 
			float h, float phi)
		{
			RectF rect = new RectF(x, y, w, h, phi);
			Debug("DrawEllipse", FormatPath(path)+", pen="+pen+", "+rect);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			DEllipse elp = new DEllipse(rect);
			elp.Pen = GetPen(pen);
			frm.Shapes.Add(elp);

			UpdateAlias(path, elp);
			return true;
		}

		public bool DrawPolygon(string path, string pen, float x, float y, float phi,
			bool closed, bool spline, IEnumerable points)
		{
			Debug("DrawPolygon", FormatPath(path)+", pen="+pen+", x="+Format(x)
				+", y="+Format(y)+", phi="+Format(phi)+", closed="+closed
				+", spline="+spline);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			DPolygon poly = new DPolygon(x, y, phi, points);
			poly.IsClosed = closed;
			poly.IsSpline = spline;
			poly.Pen = GetPen(pen);
			frm.Shapes.Add(poly);

			UpdateAlias(path, poly);
			return true;
		}

		public bool DrawArc(string path, string pen, float x, float y, float dia,
			float start, float end, bool closed)
		{
			Debug("DrawArc", FormatPath(path)+", pen="+pen+", ctr="
				+new DPoint(x, y)+", dia="+Format(dia)+", start="+Format(start)
				+", end="+Format(end)+", closed="+closed);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// The caller passes a diameter but the segment takes a radius: dia=10 gives radius 5.
			DCircleSegment seg = new DCircleSegment(x, y, dia/2, start, end);
			// An open arc leaves out the connecting edges, while closed=true draws a closed
			// segment.
			seg.IsArc = !closed;
			seg.Pen = GetPen(pen);
			frm.Shapes.Add(seg);

			UpdateAlias(path, seg);
			return true;
		}

		public bool DrawLine(string path, string pen, float x1, float y1, float x2,
			float y2)
		{
			Debug("DrawLine", FormatPath(path)+", pen="+pen+", "
				+new DPoint(x1, y1)+" -> "+new DPoint(x2, y2));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			DLine lne = new DLine();
			lne.Pen = GetPen(pen);
			lne.Set(new DPoint(x1, y1), new DPoint(x2, y2));
			frm.Shapes.Add(lne);

			UpdateAlias(path, lne);
			return true;
		}

		public bool DrawImage(string path, string image, float x, float y, float w, 
			float h, float phi, int align, int imAlign, float imScale)
		{
			RectF rect = new RectF(x, y, w, h, phi);
			Align ali = AlignedAttrib.ParseAlign(align);
			ImageAlign imAli = (ImageAlign)imAlign;

			Debug("DrawImage", FormatPath(path)+", image='"+image+"', "+rect+", align="
				+ali+", imAlign="+imAli+" ("+imAlign+"), imScale="+Format(imScale));
			
			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// When an image shape already sits at (x, y), only its image is replaced; its width,
			// height and angle stay as they were, while the new image is loaded at the requested
			// width and height.
			IImageShape img = frm.Shapes[rect.X, rect.Y, typeof(IImageShape)] 
				as IImageShape;
			if (img == null)
			{
				img = new DImageShape(rect, GetImage(image, rect.Width, rect.Height));
				frm.Shapes.Add(img);
			}
			else
				img.Image = GetImage(image, rect.Width, rect.Height);

			img.Align = ali;
			img.ImageAlign = imAli;
			img.ImageScale = imScale;

			UpdateAlias(path, img);
			return true;
		}

		public bool DrawMarker(string path, string pen, string brush, MarkerId id, 
			float x, float y, float size, float phi, bool fill)
		{
			Debug("DrawMarker", FormatPath(path)+", id="+id+", "
				+new RectF(x, y, size, size, phi)+", fill="+fill);

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;

			// One size is used for both width and height, so markers always fit a square before
			// rotation by phi.
			DMarkerShape mrk = new DMarkerShape(x, y, size, size, phi, id);
			mrk.Brush = GetBrush(brush);
			mrk.Pen = GetPen(pen);
			mrk.Filled = fill;
			frm.Shapes.Add(mrk);

			UpdateAlias(path, mrk);
			return true;
		}
	}
}
