/*
 * Holds a string with font, colour, alignment, style and layout flags, and draws it into a box.
 * Text assigned through Text is decoded by ParseText, while copies use SetDecodedText so decoding
 * happens only once. Draw and GetMinimumSize take any font or alignment left unset here from a
 * context that is an ITextAlignable; Draw also takes colour and style from it. Both measure
 * through GetBounds. Draw then either calls DrawString or, for a style other than None, builds a
 * glyph path and paints the style layers in a fixed back-to-front order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Globalization;

namespace Drareno.Drawing {
	
	public class TextAttrib : AlignedAlias, ITextAlignable, IAlignable, ITextFormat, IScaledDrawable {
		
		#region String parsing
		
		public static string ParseText (string text)
		{
			StringBuilder builder = new StringBuilder (text.Length);
			bool isEsc = false;
			
			for (int i = 0; i < text.Length; ) {
				char ch = text [i++];
				if (ch == '@') {
					if (isEsc) {
						if (text.Length - i >= 4) {
							string str = text.Substring (i, 4);
							i += 4;
							char ch1 = (char) Int32.Parse (str, NumberStyles.AllowHexSpecifier | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite);
							builder.Append (ch1);
						} else {
							builder.Append ("@@");
						}
						isEsc = false;
					} else
						isEsc = true;
				} else {
					if (isEsc) {
						builder.Append ('@');
						isEsc = false;
					}
					builder.Append (ch);
				}
			}
			
			return builder.ToString ();
		}
		
		/// <summary>
		/// Tries three forms and returns the first that parses: Enum.Parse ignoring case, then a
		/// number truncated to int, then tokens split on ';', ',' or space and matched as prefixes.
		/// For example, "sh;o" gives Shadow | Outlined. Unknown tokens are ignored, and null or
		/// empty input gives None.
		/// </summary>
		public static TextStyle ParseTextStyle (string str)
		{
			TextStyle style = TextStyle.None;
			if (str != null && str.Length > 0) {
				try {
					return (TextStyle) Enum.Parse (typeof (TextStyle), str, true);
				} catch (Exception) {}
				
				try {
					return (TextStyle) (int) Single.Parse (str, CultureInfo.InvariantCulture);
				} catch (Exception) {}
				
				str = str.ToLower ();
				string[] str1 = str.Split (new char[] { ';', ',', ' ' });
				foreach (string s in str1) {
					if (s.Length > 0) {
						if (Match (s, "solid", 2))
							style |= TextStyle.Solid;
						else if (Match (s, "shadow", 2))
							style |= TextStyle.Shadow;
						else if (Match (s, "hollow", 2))
							style |= TextStyle.Hollow;
						else if (Match (s, "hatch", 2))
							style |= TextStyle.Hatch;
						else if (Match (s, "outlined", 1))
							style |= TextStyle.Outlined;
						else if (Match (s, "emboss", 2))
							style |= TextStyle.Emboss;
						else if (Match (s, "engrave", 2))
							style |= TextStyle.Engrave;
						else if (Match (s, "block", 1))
							style |= TextStyle.Block;
					}
				}
			}
			return style;
		}
		
		/// <summary>
		/// Returns true when text is a prefix of pattern at least min characters long. For example,
		/// "ho" matches "hollow" but "h" does not, while "b" alone matches "block".
		/// </summary>
		private static bool Match (string text, string pattern, int min)
		{
			return pattern.StartsWith (text) && text.Length >= min && text.Substring (0, min) == pattern.Substring (0, min);
		}
		
		#endregion
		
		#region Constructors
		
		public TextAttrib () : this ("") {}
		
		public TextAttrib (string t) : this (t, null) {}
		
		public TextAttrib (string t, Font f) : this (t, f, Color.Empty) {}
		
		public TextAttrib (string t, Font f, Color c) : this (t, f, c, Align.None) {}
		
		public TextAttrib (string t, Font f, Color c, Align a) : this (t, f, c, a, TextStyle.None) {}
		
		/// <summary>
		/// Runs Text through ParseText and allows a null font, which Draw then takes from its
		/// context. Clip and Wrap start off, which sets NoClip and NoWrap in the new StringFormat.
		/// </summary>
		public TextAttrib (string t, Font f, Color c, Align a, TextStyle s)
		{
			_text = new StringRef ();
			
			_format = new StringFormat ();
			
			_brush = new SolidBrush (c);
			
			Text = t;
			Font = f;
			Align = a;
			TextStyle = s;
			
			Clip = false;
			Wrap = false;
		}
		
		/// <summary>
		/// Clones the StringFormat so flags and alignment carry over without sharing. Recreates the
		/// brush in the same colour so each object owns its own. Takes the text already decoded so
		/// '@' sequences are not read twice. The Font object itself is shared.
		/// </summary>
		public TextAttrib (TextAttrib attrib) : base (attrib)
		{
			_text = new StringRef ();
			
			_format = (StringFormat) attrib._format.Clone ();
			
			Color c = attrib._brush.Color;
			
			_brush = new SolidBrush (c);
			
			TextStyle = attrib._style;
			
			SetDecodedText (attrib.Text);
			Font = attrib.Font;
		}
		
		#endregion
		
		#region Accessors
		
		public Font Font {
			get { return _font; }
			set { _font = value; }
		}
		
		public Color TextColor {
			get { return _brush.Color; }
			// Replaces the brush rather than recolouring it, so a brush obtained earlier through
			// Brush keeps its old colour.
			set { _brush = new SolidBrush (value); }
		}
		
		public TextStyle TextStyle {
			get { return _style; }
			set { _style = value; }
		}
		
		public virtual string Text {
			get { return _text.Text; }
			// Stores null as the empty string; any other value is decoded by ParseText first.
			set { _text.Text = value != null ? ParseText (value) : ""; }
		}
		
		/// <summary>
		/// Stores text that is already decoded, without parsing it again.
		/// </summary>
		protected virtual void SetDecodedText (string t)
		{
			_text.Text = t ?? "";
		}
		
		internal int Flags {
			// Packs the layout switches into bits: 1 is Clip, 2 is Wrap and 4 is Vertical. For
			// example, 5 means clipped, not wrapped, and vertical.
			get { return (Clip ? 1 : 0) + (Wrap ? 2 : 0) + (Vertical ? 4 : 0); }
			
			set {
				Clip = (value & 1) != 0;
				Wrap = (value & 2) != 0;
				Vertical = (value & 4) != 0;
			}
		}
		
		public bool Clip {
			// Clip is stored inverted as the NoClip format flag, so true means that flag is clear;
			// Wrap works the same way with NoWrap.
			get { return (_format.FormatFlags & StringFormatFlags.NoClip) == 0; }
			
			set {
				if (value)
					_format.FormatFlags &= ~StringFormatFlags.NoClip;
				else
					_format.FormatFlags |= StringFormatFlags.NoClip;
			}
		}
		
		public bool Wrap {
			get { return (_format.FormatFlags & StringFormatFlags.NoWrap) == 0; }
			
			set {
				if (value)
					_format.FormatFlags &= ~StringFormatFlags.NoWrap;
				else
					_format.FormatFlags |= StringFormatFlags.NoWrap;
			}
		}
		
		public bool Vertical {
			get { return (_format.FormatFlags & StringFormatFlags.DirectionVertical) != 0; }
			
			set {
				if (! value)
					_format.FormatFlags &= ~StringFormatFlags.DirectionVertical;
				else
					_format.FormatFlags |= StringFormatFlags.DirectionVertical;
			}
		}
		
		public Brush Brush {
			get { return _brush; }
		}
		
		public override object AliasValue {
			// Exposes the StringRef object itself rather than its text. The setter hands the
			// value, cast with as, to that StringRef's Set.
			get { return _text; }
			set { _text.Set (value as StringRef); }
		}
		
		#endregion
		
		#region TextAttrib Implementation
		
		/// <summary>
		/// Supplies the text that is both measured and drawn; this version ignores the context and
		/// returns the stored text.
		/// </summary>
		protected virtual string FormatText (DrawContext dc)
		{
			return _text.Text;
		}
		
		/// <summary>
		/// Copies another instance in place, as the copy constructor does. The text comes in
		/// already decoded, TextColor makes a new brush, the Font is shared, and the cloned format
		/// carries Clip, Wrap and Vertical.
		/// </summary>
		public void Set (TextAttrib attr)
		{
			base.Set (attr);
			
			SetDecodedText (attr.Text);
			TextColor = attr.TextColor;
			Font = attr.Font;
			TextStyle = attr.TextStyle;
			
			_format = (StringFormat) attr._format.Clone ();
		}
		
		/// <summary>
		/// Measures text and offsets it inside a width by height box. For example, with width 100
		/// and a measured width of 40, Center gives left 30, Right gives 60, and anything else
		/// gives 0. With width 0 the offsets are meaningless and only the size is used.
		/// </summary>
		private RectangleF GetBounds (string text, Graphics g, Font f, float width, float height, HorAlign hor, VertAlign vert)
		{
			if (f == null)
				return new RectangleF (0, 0, 0, 0);
			
			// Writes the alignment into the shared format, so the later DrawString or AddString
			// aligns lines as they were measured.
			_format.Alignment = AlignedAttrib.ToStringAlign (hor);
			
			// A positive width measures inside the box, so wrapping can apply; otherwise the text
			// is measured from a point with no width limit.
			SizeF size = width > 0 ? g.MeasureString (text, f, new SizeF (width, height), _format) : g.MeasureString (text, f, new PointF (), _format);
			
			float left = 0, top = 0;
			
			switch (hor) {
				case HorAlign.Center: left = (width - size.Width) / 2; break;
				case HorAlign.Right: left = width - size.Width; break;
			}
			switch (vert) {
				case VertAlign.Middle: top = (height - size.Height) / 2; break;
				case VertAlign.Bottom: top = height - size.Height; break;
			}
			
			return new RectangleF (left, top, size.Width, size.Height);
		}
		
		/// <summary>
		/// Returns the unconstrained size of the formatted text, measured with the font scaled for
		/// g as Draw does. If neither this object nor the context has a font, it returns an empty
		/// size.
		/// </summary>
		public SizeF GetMinimumSize (Graphics g, object context)
		{
			ITextAlignable aa = context as ITextAlignable;
			if (aa == null)
				aa = this;
			
			Font f = _font != null ? _font : aa.Font;
			
			if (f != null) {
				f = FontInfo.ScaleFont (g, f);
				
				HorAlign hor = HorAlign != HorAlign.Inherit ? HorAlign : aa.HorAlign;
				VertAlign vert = VertAlign != VertAlign.Inherit ? VertAlign : aa.VertAlign;
				
				return GetBounds (FormatText (context as DrawContext), g, f, 0, 0, hor, vert).Size;
			}
			
			return new SizeF ();
		}
		
		public void Draw (Graphics g, float width, float height)
		{
			Draw (g, width, height, null);
		}
		
		/// <summary>
		/// Builds a new brush in the context's colour only when this object's colour is empty. Draw
		/// disposes any brush that is not _brush.
		/// </summary>
		protected virtual Brush GetTextBrush (object context)
		{
			ITextAlignable aa = context as ITextAlignable;
			
			Color c = TextColor;
			Brush tbrush = ColorContainer.IsEmpty(c) && aa != null ? new SolidBrush (aa.TextColor) : _brush;
			
			return tbrush;
		}
		
		public void Draw (Graphics g, float width, float height, object dc)
		{
			DrawContext cxt = dc as DrawContext;
			
			ITextAlignable aa = dc as ITextAlignable;
			if (aa == null)
				aa = this;
			
			Brush tbrush = GetTextBrush (aa);
			
			// Takes each setting from the context only when unset here (null font, Inherit
			// alignment, None style). If there is still no font, nothing is drawn.
			Font f__ = _font != null ? _font : aa.Font;
			
			HorAlign hor = HorAlign != HorAlign.Inherit ? HorAlign : aa.HorAlign;
			VertAlign vert = VertAlign != VertAlign.Inherit ? VertAlign : aa.VertAlign;
			TextStyle style = TextStyle != TextStyle.None ? TextStyle : aa.TextStyle;
			
			if (f__ == null)
				return;
			
			string text = FormatText (cxt);
			
			Font f = FontInfo.ScaleFont (g, f__);
			
			RectangleF bounds = GetBounds (text, g, f, width, height, hor, vert);
			
			// Plain text goes straight to DrawString. Every style instead needs the glyph outline,
			// laid out in the same bounds and format.
			if (style == TextStyle.None) {
				g.DrawString (text, f, tbrush, bounds, _format);
			} else {
				float fontSize = PointsToPageUnits (g, f);
				
				// Scales offset and pen width with font size. The context supplies factors;
				// otherwise they are one tenth and one fiftieth, for example 1 and 0.2 for size
				// 10.
				float offset = cxt != null ? fontSize * cxt.GetFloat ("TextStyle.Offset") : fontSize / 10;
				float penWidth = cxt != null ? fontSize * cxt.GetFloat ("TextStyle.PenWidth") : fontSize / 50;
				
				GraphicsPath gp = new GraphicsPath ();
				
				gp.AddString (text, f.FontFamily, (int) f.Style, fontSize, bounds, _format);
				
				gp.CloseFigure ();
				
				bool filled = false;
				
				// Hatch swaps in a hatch brush of the text colour, Trellis unless the context
				// holds a HatchStyle. This relies on the text brush being a SolidBrush, and a
				// brush made by GetTextBrush is disposed first.
				if ((style & TextStyle.Hatch) != 0) {
					HatchStyle h = HatchStyle.Trellis;
					if (cxt != null) {
						object h_ = cxt["TextStyle.HatchStyle"];
						if (h_ != null && h_ is HatchStyle)
							h = (HatchStyle) h_;
					}
					Brush b = new HatchBrush (h, ((SolidBrush) tbrush).Color);
					if (tbrush != null && tbrush != _brush)
						tbrush.Dispose ();
					tbrush = b;
				}

				// Builds the pen after the hatch swap, so hollow and outlined strokes are hatched
				// too.
				Pen pen = new Pen (tbrush, penWidth);
				

				// Paints shadow first so later layers cover it. Shadow does not set filled, so
				// shadow alone still gets the final plain fill. Each shifted layer restores
				// g.Transform so the next layer starts from the original position.
				if ((style & TextStyle.Shadow) != 0) {
					Brush b = cxt != null ? cxt.GetBrush ("ShadowBrush") : Brushes.LightGray;

					Matrix m1 = g.Transform;
					g.TranslateTransform (offset, offset);
					g.FillPath (b, gp);
					g.Transform = m1;
				}
				
				// Emboss fills a text-coloured copy shifted down-right by the pen width, then a
				// white fill on top leaves a coloured lower-right edge. Engrave shifts up-left
				// instead.
				if ((style & TextStyle.Emboss) != 0) {
					Matrix m1 = g.Transform;
					g.TranslateTransform (penWidth, penWidth);
					g.FillPath (tbrush, gp);
					g.Transform = m1;
					g.FillPath (Brushes.White, gp);
					filled = true;
				}
				
				if ((style & TextStyle.Engrave) != 0) {
					Matrix m1 = g.Transform;
					g.TranslateTransform (-penWidth, -penWidth);
					g.FillPath (tbrush, gp);
					g.Transform = m1;
					g.FillPath (Brushes.White, gp);
					filled = true;
				}

				// Block starts at (-offset, +offset) and fills black copies, moving 1/8 right and
				// up each time back toward the origin; offset 1 gives 8 copies. The text fill is
				// then drawn on top.
				if ((style & TextStyle.Block) != 0) {
					Matrix m1 = g.Transform;
					g.TranslateTransform (-offset, offset);
					for (int f1 = 0; f1 < offset * 8; f1++) {
						g.FillPath (Brushes.Black, gp);
						g.TranslateTransform (1f / 8, -1f / 8);
					}
					g.Transform = m1;
					g.FillPath (tbrush, gp);
					filled = true;
				}
				if ((style & TextStyle.Hollow) != 0) {
					g.DrawPath (pen, gp);
					filled = true;
				}
				
				if ((style & TextStyle.Outlined) != 0) {
					g.FillPath (Brushes.White, gp);
					g.DrawPath (pen, gp);
					filled = true;
				}
				
				// Solid always fills. Otherwise this fill is the fallback when no layer marked the
				// text filled, such as with Shadow or Hatch alone.
				if ((style & TextStyle.Solid) != 0 || ! filled) {
					g.FillPath (tbrush, gp);
				}
				
				pen.Dispose ();
				
				gp.Dispose ();
			}
			
			// Disposes only what was created here: the scaled font if ScaleFont returned a new
			// object, and a brush that is not _brush.
			if (f != null && f__ != f)
				f.Dispose ();
			if (tbrush != null && tbrush != _brush)
				tbrush.Dispose ();
		}
		
		/// <summary>
		/// Computes dpi * points / 72, so 12 pt at 96 dpi gives 16. In millimetre page units, the
		/// dpi is replaced by 100 / Scaling.ScreenScale.
		/// </summary>
		private float PointsToPageUnits (Graphics g, Font f)
		{
			float dpiX = g.DpiX;
			if (g.PageUnit == GraphicsUnit.Millimeter)
				dpiX = 100f / Scaling.ScreenScale;
			float fontSizeInMillimeters = dpiX * f.SizeInPoints / 72;
			
			return fontSizeInMillimeters;
		}
		
		/// <summary>
		/// Uses the copy constructor, so the copy owns its brush and format but shares the Font.
		/// </summary>
		public override AlignedAttrib Copy ()
		{
			return new TextAttrib (this);
		}
		
		public override string ToString ()
		{
			return FormatText (null);
		}
		
		#endregion
		
		#region Fields
		
		/// <summary>
		/// Handed out as-is by AliasValue.
		/// </summary>
		private StringRef _text;
		private Font _font;
		/// <summary>
		/// The owned brush, which Draw never disposes; Draw disposes only brushes it created
		/// itself.
		/// </summary>
		private SolidBrush _brush;
		/// <summary>
		/// Holds Clip, Wrap, Vertical and the alignment last written by GetBounds.
		/// </summary>
		private StringFormat _format;
		private TextStyle _style;
		
		#endregion
	}
}
