/*
 * Writes per-page drawing settings into a page's DrawContext under string keys such as
 * "Page.Title.Margin" or "Page.Hpgl.PaperScale". Each method logs its arguments, finds the page by
 * number through GetPage, and stores values only when both the page and its DrawContext exist. The
 * return value tells only whether the page was found. A page with a null DrawContext still returns
 * true even though nothing was stored. Pen, brush, font and color names are looked up through
 * GetPen, GetBrush, GetFont and GetColor at call time, so they should be defined before these
 * calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Collections;
using Drareno.Drawing;


namespace Drareno.Plotting.Model
{
	public abstract class ContextAttributeHandler : TableHandler
	{
		// interface for page context
		
		public bool
		ResetContextAttribs(
			int page
			)
		{
			Debug("ResetContextAttributes", "#" + page);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				pointer.DrawContext.Reset();
			}
			// True means only that the page exists; it does not mean the context was reset.
			return pointer != null;
		}
		
		public bool
		SetDesignMode(
			int page,
			bool mode
			)
		{
			Debug("SetDesignMode", "#" + page + ", mode=" + mode);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				pointer.DrawContext["Design.DesignMode"] = mode;
			}
			return pointer != null;
		}
		
		public bool
		EnableBackground(
			int page,
			bool mode
			)
		{
			Debug("EnableBackground", "#" + page + ", mode=" + mode);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				pointer.DrawContext["DrawBackground"] = mode;
			}
			return pointer != null;
		}
		
		public bool
		SetPaperOffset(
			int page,
			float x, float y
			)
		{
			Debug("SetPaperOffset", "#" + page + ", x=" + Format(x) + ", y=" + Format(y));
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// Both offsets are stored together as a single PointF under one key.
				pointer.DrawContext["Page.PaperOffset"] = new PointF(x, y);
			}
			return pointer != null;
		}
		
		public bool
		SetTitle(
			int page,
			int flags,
			float margin,
			string text,
			string font,
			float fsz,
			string col,
			string style,
			int align
			)
		{
		// flags: &0x1 (date), &0x2 (filename), &0x4 (machine), &0x8 (user)
			Debug("SetTitle", "#" + page + ", flags=" + flags.ToString("x") + ", margin=" + Format(margin) + ", text=" + text + ", font=" + font + "(" + Format(fsz) + "), col=" + col + ", style=" + style + ", align=" + align);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// Each bit sets one flag. For example, flags=5 (binary 0101) turns on ShowDate and
				// ShowMachineName and turns off ShowFileName and ShowUserName.
				pointer.DrawContext["Page.Title.ShowDate"     ] = ((flags&1) != 0);
				pointer.DrawContext["Page.Title.ShowFileName" ] = ((flags&2) != 0);
				pointer.DrawContext["Page.Title.ShowMachineName"] = ((flags&4) != 0);
				pointer.DrawContext["Page.Title.ShowUserName" ] = ((flags&8) != 0);
				pointer.DrawContext["Page.Title.Margin"       ] = margin;
				// The title attributes are an existing TextAttrib changed in place. If the key is
				// missing or holds another type, the text, font, color, style and align settings
				// are skipped, but the flags and margin above are already stored.
				TextAttrib attrib = pointer.DrawContext["Page.Title.Attrib"] as TextAttrib;
				if (attrib != null) {
					attrib.Text = text;
					attrib.Font = GetFont(font,fsz);
					attrib.TextColor = GetColor(col);
					attrib.TextStyle = TextAttrib.ParseTextStyle(style);
					attrib.Align = AlignedAttrib.ParseAlign(align);
				}
			}
			return pointer != null;
		}
		
		public bool
		SetWatermark(
			int page,
			string text,
			string font,
			float fsz,
			string col,
			string style,
			int align
			)
		{
			Debug("SetWatermark", "#" + page + ", text=" + text + ", font=" + font + "(" + Format(fsz) + "), col=" + col + ", style=" + style + ", align=" + align);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// As with the title, the watermark is changed only when the context already holds
				// a TextAttrib under this key; otherwise nothing is stored and the method still
				// returns true.
				TextAttrib attrib = pointer.DrawContext["Page.Watermark"] as TextAttrib;
				if (attrib != null) {
					attrib.Text = text;
					attrib.Font = GetFont(font,fsz);
					attrib.TextColor = GetColor(col);
					attrib.TextStyle = TextAttrib.ParseTextStyle(style);
					attrib.Align = AlignedAttrib.ParseAlign(align);
				}
			}
			return pointer != null;
		}
		
		public bool
		SetShadowBrush(
			int page,
			string brush
			)
		{
			Debug("SetDesignMode", "#" + page + ", brush=" + brush);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// The brush is looked up by name now, and the resulting object is stored rather
				// than the name.
				pointer.DrawContext["ShadowBrush"] = GetBrush(brush);
			}
			return pointer != null;
		}
		
		public bool
		SetPageGrid(
			int page,
			string pen,
			float minor,
			float major,
			bool metric
			)
		{
			Debug("SetPageGrid", "#" + page + ", pen=" + pen + ", minor=" + Format(minor) + ", major=" + Format(major) + ", metric=" + metric);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				pointer.DrawContext["Page.Grid.Pen"] = GetPen(pen);
				pointer.DrawContext["Page.Grid.Minor"] = minor;
				pointer.DrawContext["Page.Grid.Major"] = major;
				pointer.DrawContext["Page.Grid.Metric"] = metric;
			}
			return pointer != null;
		}
		
		public bool
		SetTextStyleAttribs(
			int page,
			string hatchStyle,
			float relOffset,
			float penWidth
			)
		{
			Debug("SetDesignMode", "#" + page + ", hatch=" + hatchStyle + ", relOffs=" + Format(relOffset) + ", penWidth=" + Format(penWidth));
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// Offset and pen width are stored before the hatch name is parsed, so they take
				// effect even when parsing fails.
				pointer.DrawContext["TextStyle.Offset"] = relOffset;
				pointer.DrawContext["TextStyle.PenWidth"] = penWidth;
				// Parsing ignores case and also accepts numeric strings. An unknown or null name
				// throws, the exception is swallowed, and the style falls back to 0, which is
				// HatchStyle.Horizontal.
				HatchStyle hstyle = 0;
				try {
					hstyle = (HatchStyle)System.Enum.Parse(typeof(HatchStyle), hatchStyle, true);
				}
				catch(Exception) {
				}
				pointer.DrawContext["TextStyle.HatchStyle"] = hstyle;
			}
			return pointer != null;
		}
		
		// hpgl specific

		public bool
		IgnoreColorsHpgl(
			int page,
			bool mode
			)
		{
			Debug("IgnoreColorsHpgl", "#" + page + ", mode=" + mode);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// The keys below belong to the HPGL output path and are stored like the other
				// context settings.
				pointer.DrawContext["Page.Hpgl.IgnoreColors"] = mode;
			}
			return pointer != null;
		}

		public bool
		AdjustFontHpgl(
			int page,
			string name,
			int relSize
			)
		{
			Debug("AdjustFontHpgl", "#" + page + ", fontName=" + name + ", relSize=" + relSize);
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				pointer.DrawContext["Page.Hpgl.Font.Name"] = name;
				// The relative size is stored as an int, not a float like the other scales.
				pointer.DrawContext["Page.Hpgl.Font.Scale"] = relSize;
			}
			return pointer != null;
		}
		
		public bool
		AdjustPaperScaleHpgl(
			int page,
			float scale
			)
		{
			Debug("AdjustPaperScaleHpgl", "#" + page + ", scale=" + Format(scale));
			IPage pointer = GetPage(page);
			if (pointer != null && pointer.DrawContext != null) {
				// The scale is stored as given, without any range check.
				pointer.DrawContext["Page.Hpgl.PaperScale"] = scale;
			}
			return pointer != null;
		}
	}
}
