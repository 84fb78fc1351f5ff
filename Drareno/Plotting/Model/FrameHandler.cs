/*
 * Turns path-addressed frame commands into changes on frame objects: each public method looks up a
 * frame by its path and updates its clipping, border, shadow, background, geometry, padding,
 * spacing, alignment or text, number and image field defaults, returning false when no frame
 * exists at that path. The Dfn methods route through CreateFrame, which resolves the parent frame
 * from the path and builds a child frame of the requested class through reflection. After each
 * change the path and the affected frame go to UpdateAlias. Shape-level drawing comes from the
 * ShapeHandler base class.
 */
using System;

using Drareno.Services;
using Drareno.Drawing;
using Drareno.Pages;

namespace Drareno.Plotting.Model
{
	/*======================================================================*\
	|* abstract class FrameHandler
	\*======================================================================*/

	public abstract class FrameHandler : ShapeHandler
	{
		/// <summary>
		/// Constructor signature CreateFrame looks for: a single string parameter, which receives
		/// the frame's name taken from the path.
		/// </summary>
		private static readonly Type[] CTOR_PARAM =  { typeof(string) };

		//==========================================================================
		// Init

		public bool UseFrame(string path)
		{
			Debug("UseFrame", FormatPath(path));

			// A missing frame only triggers a warning here; callers see it through the false
			// return value.
			IFrame frm = GetFrame(path);
			if (frm != null)
				UpdateAlias(path, frm);
			else
				Logger.LogWarning(this, "UseFrame", "Frame not found: "+path);

			return frm != null;
		}

		protected bool CreateFrame(string path, Type type)
		{
			Debug("CreateFrame", FormatPath(path)+", type="+type);

			string name;
			// GetParentFrame yields the parent and, through name, the last path segment; when it
			// returns null, CreateFrame returns false without logging anything of its own.
			IFrame parent = GetParentFrame(path, out name);
			if (parent == null)
				return false;

			// An existing child with the same name is left untouched and the call is rejected with
			// a warning.
			IFrame frm = parent.FindFrame(name);
			if (frm == null)
			{
				// The class passed in must have a constructor taking one string and must implement
				// both IFrame and IBorderRect, because the new object is cast to each; without
				// such a constructor the call logs a warning and returns false.
				System.Reflection.ConstructorInfo cInfo = type.GetConstructor(CTOR_PARAM);
				if (cInfo == null)
				{
					Logger.LogWarning(this, "CreateFrame", "Missing Constructor!");
					return false;
				}
				frm = (IFrame)cInfo.Invoke(new Object[] { name });

				((IBorderRect)frm).BorderStyle = BorderStyle.Rectangle;
				// New frames start with a rectangular border style in Section mode, the same mode
				// that a later "box" border on a frame without a pen selects.
				frm.BorderMode = BorderMode.Section;
				parent.Shapes.Add(frm);

				UpdateAlias(path, frm);
				return true;
			}
			Logger.LogWarning(this, "CreateFrame", "Frame of name '"+name
				+"' already exists - command ignored.");
			return false;
		}

	    public bool DfnFrame(string path) 
	    { 
	    	// Each Dfn method differs only in the frame class it hands to CreateFrame.
	    	return CreateFrame(path, typeof(Frame)); 
	    }
	    
	    public bool DfnTable(string path) 
	    { 
	    	return CreateFrame(path, typeof(TableFrame)); 
	    }

	    public bool DfnLinearPlotFld(string path) 
	    { 
	    	return CreateFrame(path, typeof(LinearPlotFrame)); 
	    }

	    public bool DfnPolarPlotFld(string path) 
	    { 
	    	return CreateFrame(path, typeof(PolarPlotFrame)); 
	    }

	    public bool DfnCylPlotFld(string path) 
	    { 
	    	return CreateFrame(path, typeof(CylPlotFrame)); 
	    }

		//==========================================================================
		// Properties

		public bool SetClip(string path, bool clip)
		{
			Debug("SetClip", FormatPath(path)+", clip="+clip);

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Clip = clip;
				UpdateAlias(path, frm);
			}

			return frm != null;
		}

		public bool SetBorder(string path, string pen, string style, float rad)
		{
			Debug("SetBorder", FormatPath(path)+", pen="+pen+", style="+style
				+", rad="+Format(rad));

			IFrame frm = GetFrame(path);
			if (frm == null)
				return false;
			// UpdateAlias runs before the border changes and even when the style matches no case,
			// so an unrecognised or null style still returns true with nothing changed.
			UpdateAlias(path, frm);

			System.Drawing.Pen p = GetPen(pen);

			if (style == null)
				style = String.Empty;
			switch (style.ToLower())
			{
				// Horizontal and vertical styles only set table grid pens; on a frame that is not
				// an ITableFrame they do nothing.
				case "horizontal": case "hor": case "x":
					ITableFrame hor = frm as ITableFrame;
					if (hor != null)
						hor.Table.HorBorderPen = p;
					break;

				case "vertical": case "vert": case "y":
					ITableFrame vrt = frm as ITableFrame;
					if (vrt != null)
						vrt.Table.VertBorderPen = p;
					break;

				// "all" draws a full rounded rectangle with pen p and, for tables, also applies p
				// to every grid line.
				case "all":
					((IBorderRect)frm).BorderStyle = BorderStyle.Rectangle;
					frm.Pen = p;
					frm.BorderMode = BorderMode.Rectangle;
					((IBorderRect)frm).BorderRadius = rad;

					ITableFrame tab = frm as ITableFrame;
					if (tab != null)
						tab.Table.BorderPens = p;
					break;

				case "box":
					// The mode depends on the pen the frame had before this call, which is why the
					// check comes before the assignment: a frame that already had a pen gets
					// Rectangle, one without gets Section.
					frm.BorderMode = frm.Pen != null ? BorderMode.Rectangle : BorderMode.Section;
					frm.Pen = p;
					((IBorderRect)frm).BorderRadius = rad;
					break;

				case "obox":
					// Same as "box", but a frame that had no pen switches to Area mode instead of
					// Section.
					frm.BorderMode = frm.Pen != null ? BorderMode.Rectangle : BorderMode.Area;
					frm.Pen = p;
					((IBorderRect)frm).BorderRadius = rad;
					break;
			}

			return true;
		}

		public bool SetShadow(string path, float offset)
		{
			Debug("SetShadow", FormatPath(path)+", offset="+Format(offset));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.ShadowOffset = offset;
				UpdateAlias(path, frm);
			}
			return frm != null;
		}
		
		public bool SetBackground(string path, string brush)
		{
			Debug("SetBackground", FormatPath(path)+", brush="+brush);

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Brush = GetBrush(brush);
				UpdateAlias(path, frm);
			}
			return frm != null;
		}
	    
		public bool SetBox(string path, float x, float y, float w, float h, float phi)
		{
			Debug("SetBox", FormatPath(path)+", "+new RectF(x, y, w, h, phi));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Set(x, y, w, h, phi);
				UpdateAlias(path, frm);
			}
			return frm != null;
		}

		public bool SetPadd(string path, float x, float y)
		{
			Debug("SetPadd", FormatPath(path)+", "+new Padding(x, y));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Padding.Set(x, y);
				UpdateAlias(path, frm);
			}
			return frm != null;
		}

		public bool SetSpace(string path, float left, float right, float top, 
			float bottom)
		{
			Debug("SetSpace", FormatPath(path)+", "
				+new Spacing(left, right, top, bottom));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Spacing.Set(left, right, top, bottom);
				UpdateAlias(path, frm);
			}
			return frm != null;
		}

  		//==========================================================================
		// Alignment

		public bool SetAlign(string path, int align)
		{
			// ParseAlign turns the integer code into an Align value before it is logged and
			// applied.
			Align ali = AlignedAttrib.ParseAlign(align);

			Debug("SetAlign", FormatPath(path)+", align="+ali);

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				frm.Alignment.Align = ali;
				UpdateAlias(path, frm);
			}
			return frm != null;
		}

  		//==========================================================================
		// TextFld

		public bool SetTextFldProp(string path, string font, float fsz,
			string color, string style)
		{
			Debug("SetTextFldProp", FormatPath(path)+", "
				+FormatTextAttrib(font, fsz, color, style));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				// An empty font, colour or style string leaves that property unchanged; the size
				// fsz is only used together with a new font.
				if (font.Length > 0)
					frm.Alignment.Font = GetFont(font, fsz);
				if (color.Length > 0)
					frm.Alignment.TextColor = GetColor(color);
				if (style.Length > 0)
					frm.Alignment.TextStyle = TextAttrib.ParseTextStyle(style);

				UpdateAlias(path, frm);
			}
			return frm != null;
		}

  		//==========================================================================
		// NumberFld

		public bool SetNumFldProp(string path, int style, int digits)
		{
			NumberStyle nstl = (NumberStyle)style;

			Debug("SetNumFldProp", FormatPath(path)+", "
				+FormatNumberAttrib(nstl, digits));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				// A negative style keeps the current number style, and DONT_CARE for digits keeps
				// the current fraction digit count; the cast above happens first only so the log
				// shows the value.
				if (style >= 0) 
					frm.Alignment.NumberStyle = nstl;
				if (digits != DONT_CARE)
					frm.Alignment.FractDigits = digits;

				UpdateAlias(path, frm);
			}
			return frm != null;
		}

  		//==========================================================================
		// ImgFld

		public bool SetImgFldProp(string path, int align, float scale)
		{
			ImageAlign imAli = (ImageAlign)align;

			Debug("SetImgFldProp", FormatPath(path)+", align="+imAli+" ("+align+")"
				+", scale="+Format(scale));

			IFrame frm = GetFrame(path);
			if (frm != null)
			{
				// A negative alignment code keeps the current image alignment, and a scale of zero
				// or less keeps the current scale.
				if (imAli >= 0)
					frm.Alignment.ImageAlign = imAli;
				if (scale > 0)
					frm.Alignment.ImageScale = scale;

				UpdateAlias(path, frm);
			}
			return frm != null;
		}
	}
}
