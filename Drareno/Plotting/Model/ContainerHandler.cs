/*
 * Keeps named colors, pens, brushes, fonts and image shortcuts in the _colors, _pens, _brushes,
 * _fonts and _images collections, and fills the MarkerContainer and PlotAttribContainer singletons
 * with marker and point definitions. Each method first logs its arguments through Debug and then
 * stores the definition. Most return true without checking anything. DfnImage, DfnImageSearchPath
 * and the point attribute methods pass back a real success value. DfnPenFromBrush and DfnMarker
 * look up brush and pen names through GetBrush and GetPen when they are called, so those names
 * should be defined first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using Drareno.Collections;
using Drareno.Drawing;


namespace Drareno.Plotting.Model
{
	public abstract class ContainerHandler : ContextAttributeHandler
	{
	// color/pen/brush/image interface
		public bool
		DfnColor(
			string name,
			string color
			)
		{
			Debug("DfnColor", name + " := " + color);
			_colors.Set(name, color);
			return true;
		}
		
		public bool
		DfnPen(
			string name,
			string color,
			float width,
			string dash,
			string align
			)
		{
			Debug("DfnPen", name + " := (" + color + ", " + Format(width) + ", " + dash + ", " + align + ")");
			_pens.Set(name, color, width, dash, align);
			return true;
		}

		public bool
		DfnPenFromBrush(
			string name,
			string brush,
			float width
			)
		{
			Debug("DfnPen", name + " := (" + brush + ", " + Format(width) + ")");
			// The brush is looked up by name now, and the new Pen is built from it with the given
			// width.
			_pens.Set(name, new Pen(GetBrush(brush),width));
			return true;
		}

		public bool
		DfnBrush(
			string name,
			string color
			)
		{
			Debug("DfnBrush", name + " := (" + color + ")");
			_brushes.SetSolid(name, color);
			return true;
		}

		public bool
		DfnFillBrush(
			bool   hill,
			string hatch,
			string fore,
			string back
			)
		{
			// Only two fill brush names exist: a true hill flag stores under "Hill" and false
			// stores under "Valley".
			string name = (hill) ? "Hill" : "Valley";
			Debug("DfnFillBrush", name + " := (" + hatch + ", " + fore + ", " + back + ")");
			_brushes.SetHatch(name, hatch, fore, back);
			return true;
		}
		
		public bool
		DfnHatchBrush(
			string name,
			string style,
			string fore,
			string back
			)
		{
			Debug("DfnHatchBrush", name + " := (" + style + ", " + fore + ", " + back + ")");
			_brushes.SetHatch(name, style, fore, back);
			return true;
		}
		
		public bool
		DfnGradientBrush(
			string name,
			RectangleF bounds,
			string start,
			string end,
			float angle,
			string wrap
			)
		{
			Debug("DfnGradientBrush", name + " := (" + bounds + ", " + start + ", " + end + ", angle=" + Format(angle) + ", wrap=" + wrap + ")");
			_brushes.SetGradient(name, bounds, start, end, angle, wrap);
			return true;
		}
		
		public bool
		DfnTextureBrush(
			string name,
			string texture,
			float scale,
			string wrap
			)
		{
			Debug("DfnTextureBrush", name + " := (texture=" + texture+ ", scale=" + Format(scale) + ", wrap=" + wrap + ")");
			_brushes.SetTexture(name, texture, scale, wrap);
			return true;
		}
		
		public bool
		DfnFont(
			string name,
			string font
			)
		{
			Debug("DfnFont", name + " := " + font);
			_fonts.Set(name, font);
			return true;
		}
		
		public bool
		DfnImage(
			string name,
			string file
			)
		{
			bool ok = _images.AddShortcut(name, file);
			Debug("DfnImage", name + " := (" + file + "), result=" + ok);
			return ok;
		}
		
		public bool
		DfnImageSearchPath(
			string  path,
			int     mode
			)
		{
			string modeStr;
			// This mapping only labels the debug output; a mode outside 0 to 2 is logged as
			// "Unknown", matches no case below, and makes the method return false.
			switch(mode) {
			case 2: modeStr = "Append";  break;
			case 1: modeStr = "Prepend"; break;
			case 0: modeStr = "Clear";   break;
			default:modeStr = "Unknown"; break;
			}
			bool exists = Directory.Exists(path);
			Debug("DfnImage", "path=" + path + ", mode=" + modeStr + "(" + mode + "), path valid=" + exists);
			bool result = false;
			// If the directory does not exist, the search path is left unchanged and the result
			// stays false.
			if (exists) {
				switch (mode) {
				case 0:  // clear
					// Clear mode replaces the whole folder list, so afterwards the list holds only
					// this path.
					_images.SearchPath.Folders.Clear();
					_images.SearchPath.Folders.Add(path);
					result = true;
					break;
				case 1:  // prepend
					_images.SearchPath.Folders.Prepend(path);
					result = true;
					break;
				case 2:  // append
					_images.SearchPath.Folders.Append(path);
					result = true;
					break;
				}
			}
			return result;
		}
		
		public bool
		ClearImagePath(
			)
		{
			Debug("ClearImagePath", "");
			// This calls Clear on the image collection itself, not on SearchPath.Folders as mode 0
			// of DfnImageSearchPath does.
			_images.Clear();
			return true;
		}
	
		public bool
		DfnMarker(
			int id,
			string pen,
			MarkerId mrk,
			float size,
			float phi,
			bool fill
			)
		{
			Debug("DfnMarker", id + " := (pen=" + pen + ", mrk=" + mrk + ", size=" + Format(size) + ", phi=" + Format(phi) + ", fill=" + fill + ")");
			// The pen argument may carry a brush as "pen:brush", split at the first colon. For
			// example "Red:Fill" gives pen "Red" and brush "Fill", and "a:b:c" gives pen "a" and
			// brush "b:c". Without a colon, brushName stays null and is passed to GetBrush as
			// null.
			int p = pen.IndexOf(':');
			string brushName = null;
			if (p >= 0) {
				brushName = pen.Substring(p+1);
				pen = pen.Substring(0,p);
			}
			MarkerContainer.Instance.Set(
				id,
				mrk,
				size,
				phi,
				GetPen(pen),
				GetBrush(brushName),
				fill
			);
			return true;
		}
		
	// point attribute handling
		public bool
		DfnPointAtt(
			int id,
			string pen,
			int mrk,
			bool peak
			)
		{
			Debug("DfnPointAtt", id + " := (pen=" + pen + ", mrk=" + mrk + ", peak=" + peak + ")");
			// The container's own success value is passed back to the caller unchanged.
			return PlotAttribContainer.Instance.SetPointAttrib(id, pen, mrk, peak);
		}

		public bool
		DfnBadPointAtt(
			int id,
			int pid
			)
		{
			Debug("DfnBadPointAtt", id + " := (pid=" + pid + ")");
			return PlotAttribContainer.Instance.SetBadPointAttrib(id, pid);
		}
	}
}
