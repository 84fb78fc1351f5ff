using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Drareno.Applic;

namespace Drareno.Controls
{
	/// <summary>
	/// layoutChanged is true when tags, line numbers, wrap or tab size differ. Those settings need
	/// the text to be formatted again. Font and colour changes alone leave it false.
	/// </summary>
	public delegate void SourceLayoutPropertiesChanged (
			SourceLayoutProperties props, bool layoutChanged);


	/// <summary>Properties class with a <c>Changed</c> event.
	/// This class is used by <c>SourceLayoutDialog</c>, and <c>XmlTextBox</c>.</summary>
	public class SourceLayoutProperties : ServiceProperties, IDisposable
	{
		private Color		_fore = Color.Black;
		private Color		_back = Color.White;
		private Font		_font = Control.DefaultFont;
		// A default settings needs to be defined in order to serve as model
		// for the <c>SourceLayoutDialog</c>.
		private bool		_highlightTags = false;
		private bool		_showLineNumbers = false;
		private bool		_wordWrap = false;
		private int			_tabSize = 2;

		public event SourceLayoutPropertiesChanged	Changed;


		/// <summary>Constructor.</summary>
		public SourceLayoutProperties()
		{
			Set (null);
		}

		/// <summary>Copy Constructor.</summary>
		public SourceLayoutProperties (SourceLayoutProperties props)
		{
			Set (props);
		}


		/// <summary>Check whether all properties are a default state.</summary>
		public bool IsDefault
		{
			get
			{
				// Font and colours are left out. A box with only a font or colour change still
				// counts as default and shows plain text.
				return !_highlightTags && !_showLineNumbers && !_wordWrap && _tabSize == 2;
			}
		}


		/// <summary>Get/Set the used <c>Font</c>.</summary>
		public Font Font
		{
			get { return _font; }
			set
			{
				if (_font != value)
				{
					_font = value;
					FireChangedEvent (false);
				}
			}
		}

		/// <summary>Get/Set the foreground color.</summary>
		public Color ForeColor
		{
			get { return _fore; }
			set
			{
				if (_fore != value)
				{
					_fore = value;
					FireChangedEvent (false);
				}
			}
		}

		/// <summary>Get/Set the background color.</summary>
		public Color BackColor
		{
			get { return _back; }
			set
			{
				if (_back != value)
				{
					_back = value;
					FireChangedEvent (false);
				}
			}
		}

		/// <summary>Get/Set the 'tag highlighting' boolean.</summary>
		public bool HighlightTags
		{
			get { return _highlightTags; }
			set
			{
				if (_highlightTags != value)
				{
					_highlightTags = value;
					FireChangedEvent (true);
				}
			}
		}

		/// <summary>Get/Set the 'display line number' boolean.</summary>
		public bool ShowLineNumbers
		{
			get { return _showLineNumbers; }
			set
			{
				if (_showLineNumbers != value)
				{
					_showLineNumbers = value;
					FireChangedEvent (true);
				}
			}
		}

		/// <summary>Get/Set the 'word wrap' boolean.</summary>
		public bool WordWrap
		{
			get { return _wordWrap; }
			set
			{
				if (_wordWrap != value)
				{
					_wordWrap = value;
					FireChangedEvent (true);
				}
			}
		}

		/// <summary>Get/Set the number blanks for a tab char.</summary>
		public int TabSize
		{
			get { return _tabSize; }
			set
			{
				if (_tabSize != value)
				{
					_tabSize = value;
					FireChangedEvent (true);
				}
			}
		}


		/// <summary>IDisposable interface</summary>
		public void Dispose()
		{
			// Dropping all subscribers means no handler fires after disposal and subscribers are
			// not kept alive.
			if (Changed != null)
			{
				Changed = null;
			}
		}

		private void FireChangedEvent (bool layoutChanged)
		{
			if (Changed != null)
			{
				Changed (this, layoutChanged);
			}
		}

		/// <summary>Check for equality.</summary>
		public bool Equals (SourceLayoutProperties props)
		{
			// EqualsLayout is checked first and returns false for null, so the dereferences that
			// follow never see null.
			bool		result = (EqualsLayout (props)
							&& props.ForeColor.Equals (ForeColor)
							&& props.BackColor.Equals (BackColor)
							&& props.Font.Equals (Font));
			return result;
		}

		/// <summary>Check for equality concerning only the layout aspects.</summary>
		public bool EqualsLayout (SourceLayoutProperties props)
		{
			bool		result = (props != null
							&& props.HighlightTags == HighlightTags
							&& props.ShowLineNumbers == ShowLineNumbers
							&& props.WordWrap == WordWrap
							&& props.TabSize == TabSize);
			return result;
		}

		/// <summary>Adopt all properties of the given object.</summary>
		public void Set (SourceLayoutProperties props)
		{
			// Both comparisons are made before any field is overwritten. Null counts as a change
			// unless the current state already equals the defaults.
			bool		isChanged = !Equals (props);
			bool		isLayoutChanged = !EqualsLayout (props);
			if (props != null)
			{
				_font = props.Font;
				_fore = props.ForeColor;
				_back = props.BackColor;
				_highlightTags = props.HighlightTags;
				_showLineNumbers = props.ShowLineNumbers;
				_wordWrap = props.WordWrap;
				_tabSize = props.TabSize;
			}
			else
			{
				_font = Control.DefaultFont;
				_fore = Color.Black;
				_back = Color.White;
				_highlightTags = false;
				_showLineNumbers = false;
				_wordWrap = false;
				_tabSize = 2;
			}
			if (isChanged)
			{
				FireChangedEvent (isLayoutChanged);
			}
		}

		/// <summary>Format the given text according to the store format properties.</summary>
		public string Format (string text)
		{
			// The capacity gets 500 extra characters to leave room for the RTF control words added
			// around the text.
			StringBuilder	b = new StringBuilder (text.Length + 500);
			b.Append ("{\\rtf1\\ansi\\b0 ");

			// handle tab size
			if (TabSize != 2)
			{
				// first replace existent tab simulators by a unique one
				char		uniqueTab = '袪';
				string		tab = new string (' ', 2);
				string		uniqueTabSpace = new string (uniqueTab, TabSize);
				string		tabSpace = new string (' ', TabSize);
				// Swapping through a placeholder character keeps spaces added by one Replace from
				// being caught by the next. For example, with size 4, "    " (two pairs) becomes 8
				// spaces.
				text = text.Replace (tab, uniqueTabSpace);
				text = text.Replace (uniqueTabSpace, tabSpace);
			}

			// add the illusion of a line number
			_currentLine = 0;
			AddLineNumber (b);

			if (HighlightTags)
			{
				int		status = 0;
				// internal state machine:
				// 0: outside a tag
				// 1: begin or end tag
				// 2: inside a tag
				// 3: quotes for a value
				// 4: comment
				foreach (char c in text)
				{
					switch (status)
					{
						case 0:
							if (c == '<')
							{
								b.Append ("\\b<");
								status = 1;
							}
							else
							{
								AppendNewline (b, c);
							}
							break;
						case 1:
							if (c == ' ')
							{
								// The first space ends the tag name. Attribute names after it are
								// underlined in plain type.
								b.Append("\\b0  \\ul ");
								status = 2;
							}
							else if (c == '>')
							{
								b.Append (">\\b0 ");
								status = 0;
							}
							else if (c == '/' || c == '?')
							{
								b.Append ("\\ul0\\b ");
								b.Append (c);
							}
							else if (c == '!')
							{
								b.Append (c);
								status = 4;
							}
							else
							{
								AppendNewline (b, c);
							}
							break;
						case 2:
							if (c == '/' || c == '?')
							{
								b.Append ("\\ul0\\b ");
								b.Append (c);
								status = 1;
							}
							else if (c == '=')
							{
								b.Append ("\\ul0=");
							}
							else if (c == '"')
							{
								b.Append (c);
								status = 3;
							}
							else
							{
								AppendNewline (b, c);
							}
							break;
						case 3:
							if (c=='"')
							{
								b.Append (c);
								b.Append ("\\b ");
								status = 1;
							}
							else
							{
								AppendNewline (b, c);
							}
							break;
						case 4:
							if (c == '>')
							{
								b.Append (c);
								b.Append ("\\b0 ");
								status = 0;
							}
							else
							{
								AppendNewline (b, c);
							}
							break;
						default:
							// this case should never occur
							break;
					}
				}
				// Closes any bold or underline left open by a tag that is not terminated.
				b.Append ("\\ul0\\b0 ");
			}
			// don't highlight tags
			else
			{
				foreach (char c in text)
				{
					AppendNewline (b, c);
				}
			}
			b.Append ("}");
			return b.ToString();
		}


		/// <summary>
		/// Only \n starts a new line, and \r is dropped, so both CRLF and LF input work.
		/// Backslashes and braces are escaped for RTF with a preceding backslash.
		/// </summary>
		private void AppendNewline (StringBuilder b, char c)
		{
			if (c == '\n')
			{
				b.Append ("\\par ");
				AddLineNumber (b);
			}
			else if (c != '\r')
			{
				if (c == '\\' || c == '{' || c == '}')
				{
					b.Append ('\\');
				}
				b.Append (c);
			}
		}

		private int _currentLine = 0;

		private void AddLineNumber (StringBuilder b)
		{
			if (ShowLineNumbers)
			{
				_currentLine++;
				// Numbers are zero-padded to five digits, for example 00042. Past 99999 the column
				// gets wider.
				b.Append (_currentLine.ToString ("d5"));
				b.Append (" ");
			}
		}
	}
}
