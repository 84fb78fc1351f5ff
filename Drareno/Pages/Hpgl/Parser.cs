/*
 * Interprets pen-plotter command strings, made of two-letter mnemonics and their arguments, in
 * three ways: Split cuts a stream into pages, Format reads the plot scale into a PaperInfo, and
 * Draw renders the commands onto a Graphics. Each static entry point builds a fresh Parser, so
 * pen, position and font state never carry over from one call to the next. Each internal loop gets
 * a mnemonic from the Scanner, passes the matching Token this Parser, and then skips to the next
 * command. The public command methods read their own arguments from _scanner. Plot Y values are
 * negated into _py, so upward plot motion goes up on screen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Pages.Hpgl
{
	class Parser
	{
		#region Constants
		/// <summary>
		/// A page is kept only when both the raw slice length and the page's CommandsLength exceed
		/// this many characters. Shorter fragments between split commands are dropped.
		/// </summary>
		private static readonly int MIN_LENGTH = 128;

		// Character Metrics
		private static readonly float FONT_SCALE = 16;
		/// <summary>
		/// DrawLabel shifts text up by this fraction of the font's line height, so the glyphs sit
		/// above the current point instead of hanging below it.
		/// </summary>
		private static readonly float FONT_HEIGHT = 0.75f;
		/// <summary>
		/// Factor in the horizontal stretch computed in DrawLabel. With the default 3 by 3 size and
		/// no extra space, the stretch is 1.09 * 3 * 1.45 / 3 ≈ 1.58.
		/// </summary>
		private static readonly float FONT_WIDTH = 1.45f;

		// Fill types
		private const int FILL_SOLID = 1;
		/// <summary>
		/// UpdateBrush maps fill type 3 to a horizontal hatch, 4 to a cross hatch and anything
		/// above 4 to a diagonal hatch. Every other value, including 1, 2, 0 and negatives, fills
		/// solid in the pen's colour.
		/// </summary>
		private const int FILL_SHADING2 = 3;
		private const int FILL_SHADING3 = 4;

		// Linetype and dash patterns
		private static readonly float [] [] DASH = {
			null,
			new float[] { 1.0f, 5},
			new float[] { 3, 3},
			new float[] { 9.0f, 4.5f },
			new float[] { 9.0f, 2, 0.5f, 2 },
			new float[] { 9.0f, 1.5f, 1.5f, 1.5f},
			new float[] { 7.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f}
		};

		/// <summary>
		/// Indexed by pen number 1..8, and slot 0 is never used. The array is static, so the dash
		/// and width changes made by UpdatePen and LineType land on instances shared by every
		/// Parser and persist until they are changed again.
		/// </summary>
		private static readonly Pen[] PENS = {
			null,
			new Pen(Color.Black, 5.0f),
			new Pen(Color.Black, 5.0f),
			new Pen(Color.Red, 5.0f),
			new Pen(Color.Green, 5.0f),
			new Pen(Color.Blue, 5.0f),
			new Pen(Color.Yellow, 5.0f),
			new Pen(Color.Orange, 5.0f),
			new Pen(Color.Violet, 5.0f)
		};

		/// <summary>
		/// Same indexing as PENS. Slot 0 is white, and pens 1 and 2 are both black.
		/// </summary>
		private static readonly Brush[] BRUSHES = {
			Brushes.White,
			Brushes.Black,
			Brushes.Black,
			Brushes.Red,
			Brushes.Green,
			Brushes.Blue,
			Brushes.Yellow,
			Brushes.Orange,
			Brushes.Violet
		};

		#endregion
		#region PlotFormat
		/// <summary>
		/// Formats coordinates for the log messages written by ReadPoints.
		/// </summary>
		private static string FD(double d)
		{
            return Drareno.Util.Strings.Format(d);
		}
		#endregion
		#region Initial state
		/// <summary>
		/// Current pen number. SelectPen and UpdatePen clamp it to 1..8 so it can index both PENS
		/// and BRUSHES.
		/// </summary>
		private int _pnr;
		private Pen _pen;
		private Brush _brush;
		/// <summary>
		/// Pattern taken from DASH by LineType, or null for a solid line. UpdatePen reapplies it
		/// whenever the pen changes.
		/// </summary>
		private float[] _dash;
		/// <summary>
		/// Raw fill type as given. It is only classified when UpdateBrush runs.
		/// </summary>
		private int _fill;

		// Absolute/Relative Plotting
		private bool _down;
		/// <summary>
		/// When set, ReadPoints treats each coordinate pair as an offset from the current position.
		/// </summary>
		private bool _relative;
		/// <summary>
		/// Set only from the draw context. It forces the black pen and black text, and UpdateBrush
		/// then fills white.
		/// </summary>
		private bool _ignoreCol;

		/// <summary>
		/// Current pen position in drawing coordinates, with Y already negated. Lines, rectangles,
		/// labels and symbols all start from here.
		/// </summary>
		private float _px, _py;
		/// <summary>
		/// Rotation in degrees for labels and symbols. It is applied as -_dir because Y is flipped.
		/// </summary>
		private float _dir;
		/// <summary>
		/// Only the sign is used: a positive value selects an italic font.
		/// </summary>
		private float _slant;

		// Character Metrics
		private string _fontName;
		/// <summary>
		/// Width and height are the CharSize arguments times FONT_SCALE. The height becomes the
		/// font size in millimetres, and also the step used by CharPlot and the symbol size.
		/// </summary>
		private float _fontWidth;
		private float _fontHeight;
		/// <summary>
		/// Multiplier taken from the context percentage, e.g. 150 gives 1.5.
		/// </summary>
		private float _fontScale;
		/// <summary>
		/// ES arguments. DrawLabel reads only _esWidth.
		/// </summary>
		private float _esWidth, _esHeight;

		Pen Pen {
			get {
				return _pen;
			}
		}
		Brush FillBrush {
			get {
				return _brush;
			}
		}
		/// <summary>
		/// Text follows the pen number's colour unless colours are ignored, in which case it is
		/// black.
		/// </summary>
		Brush TextBrush {
			get {
				if (_ignoreCol) {
					return BRUSHES[1];
				} else {
					return BRUSHES[_pnr];
				}
			}
		}

		/// <summary>
		/// Clamps the pen number, selects the shared pen, and reapplies the current dash pattern.
		/// The dash must be reapplied because each pen instance keeps whatever style it was last
		/// given. The pen width is passed to Drawing.PenContainer.SetPenWidth.
		/// </summary>
		void UpdatePen() 
		{
			if (_pnr<1 || _pnr>8) {
				_pnr = 1;
			}
			_pen = _ignoreCol ? PENS[1] : PENS[_pnr];
			if (_dash != null) {
				_pen.DashStyle = DashStyle.Custom;
				_pen.DashPattern = _dash;
			} else {
				_pen.DashStyle = DashStyle.Solid;
			}
			Drawing.PenContainer.SetPenWidth(_pen, 0.175f);
		}

		/// <summary>
		/// Reads _pen.Color for the hatch foreground, so it must run after UpdatePen whenever the
		/// pen changes; SelectPen keeps that order. For example, fill 3 with pen 3 gives a
		/// horizontal red hatch on white.
		/// </summary>
		private void UpdateBrush() {
			if (_ignoreCol) {
				_brush = Brushes.White;
			} 
			else if (_fill == FILL_SHADING2) {
				_brush = new HatchBrush(HatchStyle.Horizontal, Color.White, _pen.Color);
			}
			else if (_fill == FILL_SHADING3) {
				_brush = new HatchBrush(HatchStyle.Cross, Color.White, _pen.Color);
			} 
			else if (_fill > FILL_SHADING3) {
				_brush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.White, _pen.Color);
			} else {
				_brush = BRUSHES[_pnr];
			}
		}
		#endregion
		#region Init-State
		/// <summary>
		/// Startup state: pen 1, solid line, solid fill, pen up, absolute mode at the origin, and a
		/// 3 by 3 Courier New font. _ignoreCol is left untouched, so colour suppression survives a
		/// Default command.
		/// </summary>
		private void Reset()
		{
			_pnr = 1;
			_pen = PENS[_pnr];
			_brush = BRUSHES[_pnr];
			_dash = null;
			_fill = FILL_SOLID;

			_down=false;
			_relative = false;
			_px = _py = 0;
			_dir = 0;
			_slant = 0;

			_fontName="Courier New";
			_fontWidth=3.0f;
			_fontHeight=3.0f;
			_fontScale=1.0f;
			_esWidth=_esHeight=0.0f;
		}
		#endregion 
		#region Page Format
		/// <summary>
		/// Strips CR and LF, and drops every escape sequence from ESC up to and including the next
		/// colon. For example, "PA1,2;\r\nPD3,4;" becomes "PA1,2;PD3,4;". A null input returns
		/// null.
		/// </summary>
		internal static string NormBuffer(string cmds)
		{
			if (cmds != null) {
				System.Text.StringBuilder sb = new System.Text.StringBuilder(cmds.Length);
				bool esc = false;
				foreach (char c in cmds) {
					if (esc) {
						if (c == Scanner.COLON) esc = false;
					} else {
						switch (c) {
							case '\n':
							case '\r': continue;
							default: 
								if (c == Scanner.ESC) esc = true;
								else sb.Append(c);
								break;
						}
					}
				}
				return sb.ToString();
			}
			return null;
		}

		/// <summary>
		/// Reads the whole stream as text. A read failure is logged and yields null, not an empty
		/// array.
		/// </summary>
		internal static HpglPage[] Split(System.IO.Stream str)
		{
			string buffer = null;
			System.IO.StreamReader sr = null;
			try {
				sr = new System.IO.StreamReader(str);
				buffer = sr.ReadToEnd();
			}
			catch(Exception ex) {
				Services.Logger.LogError(null, "Parser.CreateFromStream", "", ex);
			}
			if (buffer != null) {
				Parser p = new Parser();
				return p.SplitIntern(buffer);
			}
			return null;
		}
	
		/// <summary>
		/// Only PaperInfo is touched; nothing is drawn.
		/// </summary>
		internal static void Format(string cmds, Drareno.Drawing.PaperInfo info)
		{
			if (cmds != null) {
				Parser p = new Parser();
				p.FormatIntern(cmds, info);
			}
		}
		#endregion
		#region Draw Page 

		/// <summary>
		/// The context is optional. Without a DrawContext the default colours, font and scale
		/// apply.
		/// </summary>
		internal static void Draw(string cmds,  Graphics g, object context)
		{
			if (cmds != null) {
				Parser p = new Parser();
				p.DrawIntern(cmds, g, context);
			}
		}
		#endregion
		#region Parser-State
		/// <summary>
		/// Replaced at the start of every internal pass. The command methods read from it, so they
		/// only work while one of those loops is running.
		/// </summary>
		Scanner _scanner;

		private Parser() 
		{
			Reset();
		}
		#endregion 

		/// <summary>
		/// The start position is captured before the mnemonic is read. When a token's Split returns
		/// true, the text from start to that command becomes a candidate page. The split command
		/// itself belongs to no page, and the next page starts right after it. For example, a split
		/// command at 300 in a 500-character buffer yields the slice [0,300) and then the
		/// remainder. The final slice only needs the same length test.
		/// </summary>
		HpglPage[] SplitIntern(string buffer)
		{
			_scanner = new Scanner(buffer);
			int start = 0;
			System.Collections.ArrayList res = new System.Collections.ArrayList();

			while (_scanner.HasMoreTokens) {
				int pos = _scanner.CurrentPosition;
				Token token = Token.Lookup(_scanner.NextMnemonic);
				if (token != null && token.Split(this))	{
					// This test sees only the raw slice length; CommandsLength is checked again
					// once the page holds the text.
					if (pos - start > MIN_LENGTH)	{
						HpglPage page = new HpglPage();
						page.Commands = buffer.Substring(start, pos-start);
						if (page.CommandsLength > MIN_LENGTH) {
							res.Add(page);
						}
					}
					_scanner.SkipCommand();
					start = _scanner.CurrentPosition;
				}
				else {
					_scanner.SkipCommand();
				}
			}
			if (_scanner.CurrentPosition - start > MIN_LENGTH)	{
				HpglPage page = new HpglPage();
				page.Commands = buffer.Substring(start);
				if (page.CommandsLength > MIN_LENGTH) {
					res.Add(page);
				}
			}
			return (HpglPage[])res.ToArray(typeof(HpglPage));
		}

		/// <summary>
		/// Unknown mnemonics are skipped without a warning, unlike in DrawIntern.
		/// </summary>
		void FormatIntern(string buffer, Drareno.Drawing.PaperInfo info) 
		{
			_scanner = new Scanner(buffer);
			while (_scanner.HasMoreTokens) {
				Token token = Token.Lookup(_scanner.NextMnemonic);
				if (token != null)	{
					token.Format(this, info);
				}
				_scanner.SkipCommand();
			}
		}

		/// <summary>
		/// Context settings are applied once, before the loop: colour suppression, font scale as a
		/// percentage, a non-empty font name override, and a positive paper scale as a uniform
		/// transform on g.
		/// </summary>
		void DrawIntern(string buffer, Graphics g, object context)
		{
			_scanner = new Scanner(buffer);
			Drawing.DrawContext ctx = context as Drawing.DrawContext;
			// Reset to 1 here so that a missing context or setting leaves labels at their natural
			// size.
			_fontScale = 1.0f;
			if (ctx != null) {
				_ignoreCol = ctx.GetBool("Page.Hpgl.IgnoreColors");
				float fontScale = ctx.GetInt("Page.Hpgl.Font.Scale");
				if (!float.IsNaN(fontScale)) {
					_fontScale = fontScale / 100f;
				}
				string fontName = ctx.GetString("Page.Hpgl.Font.Name");
				if (fontName != null && fontName.Length > 0) {
					_fontName = fontName;
				}
				float paperScale = ctx.GetFloat("Page.Hpgl.PaperScale");
				if (paperScale > 0) {
					g.ScaleTransform(paperScale, paperScale);
				}
			}
			while (_scanner.HasMoreTokens) {
				int pos = _scanner.CurrentPosition;
				string mnemonic = _scanner.NextMnemonic;
				Token token = Token.Lookup(mnemonic);
				if (token != null) {
					token.Draw(this, g);
				} else {
					// Logs the buffer position and nearby text. SkipCommand below still advances,
					// so one bad command does not stop the page.
					Services.Logger.LogWarning(this, "Parse", "Pos="+pos+", Cmd="+mnemonic+" - ignoring "+_scanner.CurrentToken);
				}
				_scanner.SkipCommand();
			}
		}

		public void Default()
		{
			Reset();
		}

		public void Init()
		{
		}

		#region Commands
		/// <summary>
		/// Sets the pen state first, so any coordinate pairs in the same command draw with it.
		/// </summary>
		public void PenDown(Graphics g) 
		{
			_down = true;
			ReadPoints(g);
		}

		public void PenUp(Graphics g) 
		{
			_down = false;
			ReadPoints(g);
		}

		public void PlotAbs(Graphics g) 
		{
			_relative = false;
			ReadPoints(g);
		}

		public void PlotRel(Graphics g) 
		{
			_relative = true;
			ReadPoints(g);
		}

		/// <summary>
		/// Consumes every coordinate pair left in the command. A pair with an unparsable value
		/// (float.MinValue) is skipped and the position stays put. In relative mode X is added and
		/// Y subtracted, so from (10,-20) the pair (5,5) moves to (15,-25). A failed DrawLine is
		/// logged and the position still advances.
		/// </summary>
		private void ReadPoints(Graphics g)
		{
			while (_scanner.HasMoreArgs) {
				PointF pt = _scanner.NextPoint;
				if (pt.X > Single.MinValue && pt.Y > Single.MinValue) {
					float px = _relative ? _px + pt.X : pt.X;
					float py = _relative ? _py - pt.Y : -pt.Y;
					if (_down) {
						try {
							g.DrawLine(Pen, _px, _py, px, py);
						} catch(Exception ex) {
							Services.Logger.LogError(this, "ReadPoints", "Draw Line ("+FD(_px)+";"+FD(_py)+") -> ("+FD(px)+";"+FD(py)+")", ex);
						}
					}
					_px = px;
					_py = py;
				}
			}
		}
		#endregion
		#region Shapes
		/// <summary>
		/// Draws the outline between the current position and the given corner; the current
		/// position does not move. A zero width or height draws nothing.
		/// </summary>
		public void RectAbs(Graphics g) 
		{
			PointF pt = _scanner.NextPoint;
			if (pt.X > Single.MinValue && pt.Y > Single.MinValue) {
				RectangleF rc = ToRectAbs(pt);
				if (rc.Width > 0 && rc.Height > 0) {
					g.DrawRectangle(Pen, rc.X, rc.Y, rc.Width, rc.Height);
				}
			}
		}

		public void RectRel(Graphics g) 
		{
			PointF pt = _scanner.NextPoint;
			if (pt.X > Single.MinValue && pt.Y > Single.MinValue) {
				RectangleF rc = ToRectRel(pt);
				if (rc.Width > 0 && rc.Height > 0) {
					g.DrawRectangle(Pen, rc.X, rc.Y, rc.Width, rc.Height);
				}
			}
		}

		/// <summary>
		/// Same geometry as RectAbs, but filled with the brush from the last SelectPen or FillType.
		/// </summary>
		public void FillRectAbs(Graphics g) 
		{
			PointF pt = _scanner.NextPoint;
			if (pt.X > Single.MinValue && pt.Y > Single.MinValue) {
				RectangleF rc = ToRectAbs(pt);
				if (rc.Width > 0 && rc.Height > 0) {
					g.FillRectangle(FillBrush, rc);
				}
			}
		}

		public void FillRectRel(Graphics g) 
		{
			PointF pt = _scanner.NextPoint;
			if (pt.X > Single.MinValue && pt.Y > Single.MinValue) {
				RectangleF rc = ToRectRel(pt);
				if (rc.Width > 0 && rc.Height > 0) {
					g.FillRectangle(FillBrush, rc);
				}
			}
		}

		/// <summary>
		/// Normalises the corner to a top-left and size. From (10,-20), the corner (4,30) maps to Y
		/// -30 and gives x 4, y -30, width 6, height 10.
		/// </summary>
		private RectangleF ToRectAbs(PointF pt)
		{
			float x = Math.Min(_px, pt.X);
			float y = Math.Min(_py, -pt.Y);
			float cx = Math.Abs(_px - pt.X);
			float cy = Math.Abs(_py + pt.Y);
			return new RectangleF(x, y, cx, cy);
		}

		/// <summary>
		/// From (10,-20), the offset (-4,5) gives x 6, y -25, width 4, height 5.
		/// </summary>
		private RectangleF ToRectRel(PointF pt)
		{
			float x = Math.Min(_px, _px + pt.X);
			float y = Math.Min(_py, _py - pt.Y);
			float cx = Math.Abs(pt.X);
			float cy = Math.Abs(pt.Y);
			return new RectangleF(x, y, cx, cy);
		}
		#endregion
		#region Label
		public void Label(Graphics g) 
		{
			string text = _scanner.NextLabel;
			DrawLabel(g, _fontName, text);
		}

		/// <summary>
		/// The transform is saved first and restored after the catch, so the temporary translate,
		/// rotate and stretch never leak into later drawing, even when font creation throws. The
		/// font is _fontHeight times _fontScale millimetres high. _px then advances by the
		/// stretched text width, so consecutive labels run on.
		/// </summary>
		private void DrawLabel(Graphics g, string font, string str) {

			Matrix mx = g.Transform;

			try {
				float size = _fontHeight * _fontScale;
				FontStyle style = (_slant > 0) ? FontStyle.Italic : FontStyle.Regular;
				Font f0 = new Font(font, size, style, GraphicsUnit.Millimeter);

				Font f1 = Drawing.FontInfo.ScaleFont(g, f0);

				g.TranslateTransform(_px, _py);
				g.RotateTransform(-_dir);
				// Lifts the text by 0.75 of the line height so its lower part sits at the current
				// point.
				g.TranslateTransform(0, -f1.GetHeight(g) * FONT_HEIGHT);

				float sx = (_esWidth + 1.09f) * _fontWidth * FONT_WIDTH /((_fontHeight));
				
				g.ScaleTransform(sx, 1);

				g.DrawString(str, f1, TextBrush, 0, 0);
				SizeF sz = g.MeasureString(str, f1);
				_px += sz.Width * sx;

				// ScaleFont may return the same instance, so f0 is disposed separately only when a
				// new font came back.
				if (f0 != f1) {
					f0.Dispose();
				}
				f1.Dispose();

			} catch(Exception ex) {
				Services.Logger.LogError(this, "DrawLabel",
					"Unable to draw Label '"+str+"', fontHeight="+_fontHeight+", fontScale="+_fontScale, ex);
			}
			g.Transform = mx;
		}
		#endregion 
		#region Various
		/// <summary>
		/// A command without an argument restores upright text.
		/// </summary>
		public void CharSlant()
		{
			_slant = 0;
			if (_scanner.HasMoreArgs) {
				_slant = _scanner.NextReal;
			}
		}

		/// <summary>
		/// A missing argument or a value outside 1..8 both select pen 1; for example, 0 and 9 give
		/// pen 1.
		/// </summary>
		public void SelectPen() 
		{
			_pnr = 1;
			if (_scanner.HasMoreArgs) {
				_pnr = (int)_scanner.NextReal;
			}
			if (_pnr<1 || _pnr>8) _pnr = 1;

			UpdatePen();
			UpdateBrush();
		}

		/// <summary>
		/// A missing argument, 0 or a value above 6 gives a solid line. Negative values use their
		/// magnitude, so -3 picks DASH[3]. The style goes straight onto the current shared pen, and
		/// UpdatePen reapplies it on later pen changes.
		/// </summary>
		public void LineType() 
		{
			_dash = null;
			_pen.DashStyle = DashStyle.Solid;
			if (_scanner.HasMoreArgs) {
				int len = (int)_scanner.NextReal;
				if (len > int.MinValue) {
					len = Math.Abs(len);
					if (len > 0 && len <= 6) {
						_dash = DASH[len];
						_pen.DashStyle = DashStyle.Custom;
						_pen.DashPattern = _dash;
					}
				}
			}
		}

		/// <summary>
		/// A missing argument means solid fill. The brush is rebuilt with the current pen colour.
		/// </summary>
		public void FillType() 
		{
			_fill = FILL_SOLID;
			if (_scanner.HasMoreArgs) {
				_fill = (int)_scanner.NextReal;
			}
			UpdateBrush();
		}
		#endregion 
		#region Character Display
		/// <summary>
		/// Each missing or unparsable value falls back to the current font width or height. Only
		/// the width feeds DrawLabel's stretch: with 0.5 it becomes (0.5 + 1.09) * _fontWidth *
		/// 1.45 / _fontHeight.
		/// </summary>
		public void ExtraSpace()
		{
			_esWidth = _fontWidth;
			_esHeight = _fontHeight;

			float x = _scanner.NextReal;
			float y = _scanner.NextReal;
			if (x > Single.MinValue) {
				_esWidth = x;
			}
			if (y > Single.MinValue) {
				_esHeight = y;
			}
		}

		/// <summary>
		/// The angle of the vector (x,y) from atan2, scaled by RAD2DEG; for example, (0,1) gives
		/// π/2 times RAD2DEG. No argument, or an unparsable one, resets the direction to 0.
		/// </summary>
		public void DirectionAbs() {
			_dir = 0;
			if (_scanner.HasMoreArgs) {
				float x = _scanner.NextReal;
				float y = _scanner.NextReal;
				if (x > Single.MinValue && y > Single.MinValue) {
					_dir = (float)(Drareno.Util.Math.RAD2DEG * Math.Atan2(y, x));
				}
			}
		}

		/// <summary>
		/// Both sizes are clamped to at least 0.01, which also catches the float.MinValue of a
		/// missing number. For example, 0.2 and 0.3 give a width of 3.2 and a height of 4.8.
		/// </summary>
		public void CharSize() 
		{
			if (_scanner.HasMoreArgs) {
				float w = Math.Max(_scanner.NextReal, 0.01f);
				float h = Math.Max(_scanner.NextReal, 0.01f);
				_fontWidth = FONT_SCALE * w;
				_fontHeight = FONT_SCALE * h;
			}
		}

		/// <summary>
		/// Moves by character cells, using the font height as the step in both directions. A
		/// positive line count raises the point in plot terms. With height 3, spaces 2 adds 6 to
		/// _px.
		/// </summary>
		public void CharPlot() 
		{
			float l = _scanner.NextReal;
			float s = _scanner.NextReal;
			if (l > Single.MinValue)	{
				_px += _fontHeight * l;
			}
			if (s > Single.MinValue)	{
				_py -= _fontHeight * s;
			}
		}

		public void SelectAltChars() { }
		public void SelectStdChars() { }

		public void DesignateAltChars() {}
		public void DesignateStdChars() {}

		#endregion
		#region Screen Layer
		public void InputPoints(Drareno.Drawing.PaperInfo info)
		{
		}

		// Scale
		// Forms:
		// SC[<Xmin>,<Xmax>,<Ymin>,<Ymax>[,[<Type>](,<Left>,<Bottom>]]]
		public void Scale(Drareno.Drawing.PaperInfo info) 
		{
			// Without arguments the PaperInfo stays unchanged.
			if (!_scanner.HasMoreArgs) {
				return;
			}
			float xmin = _scanner.NextReal;
			float xmax = _scanner.NextReal;
			float ymin = _scanner.NextReal;
			float ymax = _scanner.NextReal;
			int type = 0;
			if (_scanner.HasMoreArgs) {
				type = (int)_scanner.NextReal;
			}

			// All four bounds must parse and the type must be 0, 1 or 2. Otherwise a warning is
			// logged and nothing changes.
			if (xmin > Single.MinValue && xmax > Single.MinValue && ymin > Single.MinValue && ymax > Single.MinValue
				&& type >=0 && type <=2) {

				if (type == 1 && _scanner.HasMoreArgs) {
					float left = _scanner.NextReal;
					float bottom = _scanner.NextReal;
				}

				// Landscape when the X range reaches further than the Y range.
				info.Landscape = xmax > ymax;

				// The paper format is chosen from the extent. If no standard size matches, the
				// extent itself becomes the paper size.
				info.PaperFormat = PlotFormat.Lookup(xmax - xmin, ymax - ymin); 
				if (info.PaperFormat == Drawing.PaperFormat.Userdef) {
					info.Width = xmax - xmin;
					info.Height = ymax - ymin;
				}

				// Centres the extent on the paper with equal margins. For example, width 420 and
				// extent 400 give 10 on each side; for a user-defined size the margins are 0.
				float w = (info.Width - (xmax - xmin)) / 2; 
				float h = (info.Height - (ymax - ymin)) / 2;

				info.LeftMargin = info.RightMargin = w;
				info.TopMargin = info.BottomMargin = h;

			} else {
				Services.Logger.LogWarning(this, "Scale", "Invalid Arguments: "+_scanner.CurrentToken);
			}
		}
		public void Rotate(Drareno.Drawing.PaperInfo info) 
		{
		}

		public void InputWindow()
		{
		}
		#endregion 
		#region Symbol Extensions 
		/// <summary>
		/// Numbers up to 15 draw a vector mark centred on the current point, rotated by _dir, sized
		/// from d = 0.6 times the font height (height 3 gives d 1.8, d2 0.9, d4 0.45, d8 0.225).
		/// These marks leave the position where it was. Higher numbers draw one character through
		/// DrawLabel, which does advance _px.
		/// </summary>
		public void ExtraSymbol(Graphics g) 
		{
			if (_scanner.HasMoreArgs) {
				int nr = (int)_scanner.NextReal;
				if (nr <= 15) {
					Pen pen = this.Pen;
					float d = _fontHeight * 0.60f;
					float d2 = d /2;
					float d4 = d /4;
					float d8 = d /8;

					Matrix mx = g.Transform;
					g.TranslateTransform(_px, _py);
					g.RotateTransform(-_dir);
					// Negative numbers match no case, so nothing is drawn, but the transform is
					// still restored below.
					switch(nr) {
						case 0:
							g.DrawLine(pen, -d4, -d2, d4, -d2);
							g.DrawLine(pen,  d4, -d2,  d4,  d2);
							g.DrawLine(pen,  d4,  d2, -d4,  d2);
							g.DrawLine(pen, 0, 0, d4, 0);
							break;
						case 1: g.DrawEllipse(pen, -d4, -d4, d2, d2); break;
						case 2:
							// triangle up
							g.DrawLine(pen, 0, 0, 0, -d2);
							g.DrawLine(pen, 0, -d2, d4, d2);
							g.DrawLine(pen, d4, d2, -d4, d2);
							g.DrawLine(pen, -d4, d2, 0, -d2);
							break;
						case 3:
							g.DrawLine(pen, 0, -d2, 0, d2);
							g.DrawLine(pen, -d2, 0, d2, 0);
							break;
						case 4:
							g.DrawLine(pen, -d2, -d2, d2, d2);
							g.DrawLine(pen, -d2, d2, d2, -d2);
							break;
						case 5:
							g.DrawLine(pen, 0, -d2, d2, 0);
							g.DrawLine(pen, d2, 0, 0, d2);
							g.DrawLine(pen, 0, d2, -d2, 0);
							g.DrawLine(pen, -d2, 0, 0, -d2);
							break;
						case 6:
							g.DrawLine(pen, 0, d2, 0, -d2);
							g.DrawLine(pen, 0, -d2, d4, 0);
							g.DrawLine(pen, d4, 0, -d4, 0);
							g.DrawLine(pen, -d4, 0, 0, -d2);
							break;
						case 7:
							g.DrawLine(pen, -d2, d2, d2, -d2);
							g.DrawLine(pen, d2, -d2, -d2, -d2);
							g.DrawLine(pen, -d2, -d2, d2, d2);
							break;
						case 8:
							g.DrawLine(pen, -d4, d2, d4, d2);
							g.DrawLine(pen, d4, -d2, -d4, d2);
							g.DrawLine(pen, -d4, -d2, d4, -d2);
							g.DrawLine(pen, -d8, 0, d8, 0);
							break;
						case 9:
							g.DrawLine(pen, -d2, -d2, 0, 0);
							g.DrawLine(pen, d2, -d2, 0, 0);
							g.DrawLine(pen, 0, 0, 0, d2);
							break;
						case 10:
							g.DrawLine(pen, -d2, -d2, d2, d2);
							g.DrawLine(pen, -d2, d2, d2, -d2);
							g.DrawEllipse(pen, -d8, -d8, d4, d4);
							break;
						case 11:
							g.DrawLine(pen, -d2, -d2, d2, d2);
							g.DrawLine(pen, -d2, 0, d2, 0);
							g.DrawLine(pen, -d2, d2, d2, -d2);
							g.DrawLine(pen, 0, -d2, 0, d2);
							break;
						case 12:
							g.DrawLine(pen, -d2, d2, d2, -d2);
							g.DrawLine(pen, d2, -d2, -d2, -d2);
							g.DrawLine(pen, -d2, -d2, d2, d2);
							g.DrawLine(pen, d2, d2, -d2, d2);
							break;
						case 13:
							g.DrawLine(pen, 0, d2, 0, -d2);
							break;
						case 14:
							g.DrawLine(pen, -d2, -d4, d2, -d4);
							g.DrawLine(pen, d2, -d4, 0, d2);
							g.DrawLine(pen, 0, d2, -d2, -d4);
							g.DrawLine(pen, -d2, d4, d2, d4);
							g.DrawLine(pen, d2, d4, 0, -d2);
							g.DrawLine(pen, 0, -d2, -d2, d4);
							break;
						case 15:
							g.DrawLine(pen, -d2, 0, d2, 0);
							break;
					}
					g.Transform = mx;
				} else {
					// Only 128..151 map to a character. Any other number above 15 draws a space,
					// which still advances _px by its width.
					char ch = ' ';
					string fontName = "Symbol";
					switch(nr)	{
						case 128: ch = 'a'; break;
						case 129: ch = 'b'; break;
						case 130: ch = 'g'; break;
						case 131: ch = 'd'; break;
						case 132: ch = 'e'; break;
						case 133: ch = 'z'; break;
						case 134: ch = 'h'; break;
						case 135: ch = 'q'; break;
						case 136: ch = 'i'; break;
						case 137: ch = 'k'; break;
						case 138: ch = 'l'; break;
						case 139: ch = 'm'; break;
						case 140: ch = 'n'; break;
						case 141: ch = 'x'; break;
						case 142: ch = 'o'; break;
						case 143: ch = 'p'; break;
						case 144: ch = 'r'; break;
						case 145: ch = 's'; break;
						case 146: ch = 's'; break;
						case 147: ch = 't'; break;
						case 148: ch = 'j'; break;
						case 149: ch = 'c'; break;
						case 150: ch = 'y'; break;
						case 151: ch = 'w'; break;
					}
					DrawLabel(g, fontName, ch.ToString());
				}
			}

		}
		#endregion
	}
}
