using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;

namespace Drareno.Controls
{
	#region MagicTabPageCollection
	
	/// <summary>
	/// Collection of MagicTabPage objects.
	/// </summary>
	public class MagicTabPageCollection : CollectionWithEvents
	{
		/// <summary>
		/// Gets the <see cref="MagicTabPage"/> at the specified index.
		/// </summary>
		public MagicTabPage this[int index]
		{
			get
			{
				// Returns null when the stored item is not a MagicTabPage.
				return List[index] as MagicTabPage;
			}
		}

		/// <summary>
		/// Returns the first page whose Title matches, or null if none does.
		/// </summary>
		public MagicTabPage this[string title]
		{
			get
			{
				foreach(MagicTabPage page in List)
					if(page.Title == title)
						return page;

				return null;
			}
		}

		/// <summary>
		/// Adds the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		public MagicTabPage Add(MagicTabPage value)
		{
			this.List.Add(value);
			return value;
		}

		/// <summary>
		/// Adds the range of MagicTabPage objects.
		/// </summary>
		/// <param name="values">The values.</param>
		public void AddRange(MagicTabPage[] values)
		{
			foreach(MagicTabPage page in values)
				Add(page);
		}

		/// <summary>
		/// Removes the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		public void Remove(MagicTabPage value)
		{
			this.List.Remove(value);
		}

		/// <summary>
		/// Inserts the specified MagicTabPage at the given index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="value">The value.</param>
		public void Insert(int index,MagicTabPage value)
		{
			this.List.Insert(index, value);
		}

		/// <summary>
		/// Returns true if the collection contains a particular value.
		/// </summary>
		/// <param name="value">The value.</param>
		public bool Contains(MagicTabPage value)
		{
			return this.List.Contains(value);
		}

		/// <summary>
		/// Indexes the of specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		public int IndexOf(MagicTabPage value)
		{
			return this.List.IndexOf(value);
		}
	}
	#endregion

	#region MagicTextBox
	public class MagicTextBox : TextBox
	{
		#region Private fields
		private DrawState _drawState = DrawState.Normal;

		private TextBoxDomain _domain = TextBoxDomain.Text;
		private bool _valid = true;
		private int _prec = 2;
		#endregion

		#region Events
		public event EventHandler ContentValidChanged;
		#endregion

		#region Initialization
		public MagicTextBox()
		{
			BorderStyle = BorderStyle.Fixed3D;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// BorderStyle is readonly and is always Fixed3D.
		/// </summary>
		public new BorderStyle BorderStyle
		{
			// Only Fixed3D is allowed, because the painting below overdraws a two-pixel border.
			set
			{
				if(value != BorderStyle.Fixed3D)
				{
					const string message = "BorderStyle can only be Fixed3D for this class";
					ArgumentException e = new ArgumentException("BorderStyle", message);
					throw e;
				}
				base.BorderStyle = value;
			}
			get
			{
				return base.BorderStyle;
			}
		}

		/// <summary>
		/// Decimal precision when setting Number property.
		/// </summary>
		public int Precision
		{
			get
			{
				return _prec;
			}
			set
			{
				// Negative values clamp to 0, so -1 gives the format "F0" and whole numbers only.
				_prec = Math.Max(value,0);
			}
		}

		/// <summary>
		/// Type of the content of the MagicTextBox that can by any of the values from
		/// TextBoxDomain enum. This controls ForeColor (whether the value is valid) and
		/// also other properties like Number and Integer.
		/// </summary>
		public TextBoxDomain Domain
		{
			get
			{
				return _domain;
			}
			set
			{
				_domain = value;
				// Recheck now, because the rules changed but the text did not, so no TextChanged
				// will come.
				CheckContentValid();
			}
		}

		/// <summary>
		/// Returns whether the current value is valid for current Domain values.
		/// </summary>
		public bool ContentValid
		{
			get
			{
				return _valid;
			}
		}
		#endregion

		#region Protected properties
		/// <summary>
		/// Checks whether current string represents valid content
		/// according to the current domain.
		/// </summary>
		protected virtual bool Valid
		{
			get
			{
				bool ret = true;
				string text = this.Text;
				
				switch(_domain)
				{
					case TextBoxDomain.Numbers:
						ret = !double.IsNaN(Number);
						break;
					case TextBoxDomain.PositiveNumbers:
						double posNum = Number;
						ret = !double.IsNaN(posNum) && posNum > 0;
						break;
					case TextBoxDomain.NonNegativeNumbers:
						double nnNum = Number;
						ret = !double.IsNaN(nnNum) && nnNum >= 0;
						break;
					case TextBoxDomain.Integers:
						// Because of the marker, Int32.MinValue itself is never a valid entry in
						// this domain.
						ret = Integer > Int32.MinValue;
						break;
					case TextBoxDomain.PositiveIntegers:
						ret = Integer > 0;
						break;
					case TextBoxDomain.NonNegativeIntegers:
						ret = Integer >= 0;
						break;
					case TextBoxDomain.Text:
						break;
				}

				return ret;
			}
		}
		#endregion

		#region Conversion
		/// <summary>
		/// Gets or sets floating point number represented the content of the
		/// text box. If content cannot be represented by a number, NaN is returned.
		/// </summary>
		[Browsable(false)]
		public double Number
		{
			get
			{
				try
				{
					string s = this.Text;
					// Accept a comma as the decimal mark, so "1,5" parses as 1.5. Text with both a
					// comma and a dot, such as "1,234.5", becomes "1.234.5" and yields NaN.
					s = s.Replace(',','.');
					return double.Parse(s,NumberFormatInfo.InvariantInfo);
				}
				catch(FormatException)
				{
					// Empty or non-numeric text ends up here, so callers test for NaN rather than
					// catching exceptions.
					return double.NaN;
				}
			}
			set
			{
				// Fixed-point with Precision decimals: with Precision 2, 3.14159 gives "3.14".
				// Setting Text goes through OnTextChanged, so validity and colour update too.
				this.Text = string.Format(CultureInfo.InvariantCulture,"{0:F" + _prec + "}",value);
			}
		}

		/// <summary>
		/// Gets or sets integer value represented by the content of the text
		/// box. If content cannot be represented by an integer, Int32.MinValue
		/// is returned.
		/// </summary>
		[Browsable(false)]
		public int Integer
		{
			get
			{
				try
				{
					return int.Parse(Text,NumberFormatInfo.InvariantInfo);
				}
				catch(FormatException)
				{
					// Int32.MinValue doubles as the failure marker, so the text "-2147483648"
					// reads the same as unparsable text.
					return Int32.MinValue;
				}
				catch(OverflowException)
				{
					return Int32.MinValue;
				}
			}
			set
			{
				Text = value.ToString(NumberFormatInfo.InvariantInfo);
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Called each time the string content changes.
		/// </summary>
		private void CheckContentValid()
		{
			bool oldval = _valid;
			_valid = Valid;
			this.ForeColor = _valid ? NetColors.ValidText : NetColors.InvalidText;
			// The colour is set on every check, but the event fires only when validity actually
			// flips.
			if(oldval != _valid && ContentValidChanged != null)
				ContentValidChanged(this,EventArgs.Empty);
		}
		#endregion

		#region Event overrides
		protected override void OnTextChanged(EventArgs e)
		{
			// Validate before the base raises TextChanged, so handlers already see the new
			// ContentValid.
			CheckContentValid();
			base.OnTextChanged (e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			_drawState = DrawState.Hot;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			// While focused, keep the hot border after the mouse leaves; OnLostFocus resets it.
			if (!ContainsFocus)
			{
				_drawState = DrawState.Normal;
				Invalidate();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			_drawState = DrawState.Hot;
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			_drawState = DrawState.Normal;
			Invalidate();
		}
		#endregion

		private void DrawTextBoxState(DrawState drawState)
		{
			WinShell.RECT bounds = new WinShell.RECT();
			WinShell.WindowsAPI.GetWindowRect(Handle, ref bounds);
			// Use window coordinates with origin 0, because GetWindowDC covers the whole window,
			// frame included.
			Rectangle rect = new Rectangle(0, 0, bounds.right - bounds.left, bounds.bottom - bounds.top);

			IntPtr dc = WinShell.WindowsAPI.GetWindowDC(Handle);
			using (Graphics g = Graphics.FromHdc(dc))
			{
				using (Pen p = new Pen(SystemBrushes.Window))
				{
					// Repaint the inner frame ring in the window colour. For a width of 100, the
					// inner ring spans x 1..98 and the outer ring spans 0..99.
					g.DrawRectangle(p, rect.Left + 1, rect.Top + 1, rect.Width - 3, rect.Height - 3);
					if (drawState == DrawState.Normal)
					{
						g.DrawRectangle(p, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
					}
					else if (drawState == DrawState.Hot)
					{
						g.DrawRectangle(SystemPens.Highlight, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
					}
					else if (drawState == DrawState.Disable)
					{
						// When disabled, wipe the whole window and redraw the text greyed, centred
						// vertically: a height of 20 and a text height of 13 put it at y 3.
						g.FillRectangle(SystemBrushes.Window, rect);
						Size size = MagicHelper.GetTextSize(g,Text,Font);
						Point p2 = new Point(rect.Left + 1,rect.Top + (rect.Height - size.Height) / 2);
						g.DrawString(Text,Font,SystemBrushes.ControlDark,p2);
					}
				}
			}

			// Release the DC only after the Graphics built on it has been disposed.
			WinShell.WindowsAPI.ReleaseDC(Handle, dc);
		}

		protected override void WndProc(ref Message m)
		{
			// Let the base paint first, then draw the border over the window frame it produced.
			base.WndProc (ref m);

			if (m.Msg == 0xf)	// WM_PAINT
			{
				DrawTextBoxState(Enabled ? _drawState : DrawState.Disable);
			}
		}
	}
	#endregion

	#region MultiRect
	internal class MultiRect
	{
		/// <summary>
		/// Rectangle is a struct, so X, Y, Width and Height write into this field. Code outside
		/// cannot assign to Rect.X, because Rect returns a copy.
		/// </summary>
		protected Rectangle _rect;
		protected int _index;

		public MultiRect(Rectangle rect, int index)
		{
			_rect = rect;
			_index = index;
		}

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index
		{
			get {return _index;}
		}

		/// <summary>
		/// Gets or sets the rect.
		/// </summary>
		/// <value>The rect.</value>
		public Rectangle Rect
		{
			get {return _rect;}
			set {_rect = value;}
		}

		/// <summary>
		/// Gets or sets the x.
		/// </summary>
		/// <value>The x.</value>
		public int X
		{
			get {return _rect.X;}
			set {_rect.X = value;}
		}
		
		/// <summary>
		/// Gets or sets the y.
		/// </summary>
		/// <value>The y.</value>
		public int Y
		{
			get {return _rect.Y;}
			set {_rect.Y = value;}
		}
		
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		public int Width
		{
			get {return _rect.Width;}
			set {_rect.Width = value;}
		}
		
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		public int Height
		{
			get {return _rect.Height;}
			set {_rect.Height = value;}
		}
	}
	#endregion

	#region class TabHostPanel
	public class TabHostPanel : Panel
	{
		public TabHostPanel()
		{
			// Together these give flicker-free painting done only during WM_PAINT.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.UserPaint,true);
		}

		protected override void OnResize(EventArgs e)
		{
			// Every child is given the panel's full Size, not ClientSize, before the base raises
			// Resize.
			foreach(Control wnd in this.Controls)
				wnd.Size = this.Size;

			base.OnResize (e);
		}
	}
	#endregion
}
