/*
 * Provides the read-only text tab that shows logged lines as plain text. Every line is kept in a
 * StringBuilder. The RichTextBox is appended to only while the page is visible, and it is reloaded
 * from the buffer when the page becomes visible or after trimming. Once the line count passes the
 * view's MaxLines, it is trimmed back to MinLines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

namespace Drareno.Logging
{
	internal class LogTextPage : TabPage, ILogPage
	{
		#region INTERNAL PROPERTIES

		public Color TextForeColor
		{
			get{ return _textbox.ForeColor; }
			set{ _textbox.ForeColor = value; }
		}

		public Color TextBackColor
		{
			get{ return _textbox.BackColor; }
			set{ _textbox.BackColor = value; }
		}

		public System.Drawing.Font TextFont
		{
			get{ return _textbox.Font; }
			set{ _textbox.Font = value; }
		}

		public ViewData ViewData
		{
			// The type alone marks the text page; LogTabControl restores the text page from any
			// entry that is not a list entry.
			get{ return new FileViewData();}
		}

		#endregion

		#region INTERNAL METHODS

		internal LogTextPage(LogView view, ContextMenu menu)
		{
			_view = view;

			// VIEWTEXT
			{
				_textbox = new RichTextBox();
				_textbox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
				_textbox.BackColor = System.Drawing.SystemColors.Window;
				_textbox.BorderStyle = BorderStyle.Fixed3D;
				_textbox.Dock = DockStyle.Fill;
				_textbox.Font = new Font("Courier New", 9F);
				_textbox.ReadOnly = true;
				_textbox.Size = new Size(832, 89);
				_textbox.Text = "";
				_textbox.WordWrap = false;
				_textbox.ContextMenu = menu;
			}

			this.Name = "pageTextView";
			this.Text = "File View";
			this.Controls.Add(_textbox);
		}

		public void Clear()
		{
			_buffer.Remove(0, _buffer.Length);
			_lineCount = 0;
			_textbox.Clear();
		}

		public void CheckMaxLines()
		{
			if(_lineCount>_view.MaxLines)
			{
				string s = _buffer.ToString();
				int removedLines = 0;
				int i;
				
				// Counts newlines from the start until _lineCount - MinLines lines are dropped,
				// leaving i just past the last removed newline. For example, with 1001 lines,
				// MaxLines 1000 and MinLines 800, the first 201 lines are cut.
				for(i=0;i<s.Length && removedLines<_lineCount-_view.MinLines;i++)
				{
					if(s[i]=='\n')
					{	
						removedLines++;
					}
				}
				_lineCount-= removedLines;
				_buffer.Remove(0, i);
				UpdateFromBuffer();
			}
		}


		public int Search(string pattern, int offset, bool searchUp, bool ignoreCase)
		{	
			string s = _textbox.Text;
			RegexOptions ro = 0;
			if(ignoreCase) ro |= RegexOptions.IgnoreCase;
			// RightToLeft makes Match scan backward from offset.
			if(searchUp)
			{
				ro |= RegexOptions.RightToLeft;
				// A reverse search starting at zero starts at the end of the text instead.
				if(offset==0){ offset = s.Length; }
			}
			try
			{
				Regex r = new Regex(pattern, ro);
				Match m = r.Match(s, offset);
				if(m!=null && m.Index>0)
				{
					// HideSelection set to false keeps the highlight visible while focus is
					// elsewhere.
					_textbox.HideSelection = false;
					_textbox.Select(m.Index, m.Length);
					_textbox.ScrollToCaret();
					return m.Index;
				}
			}
			catch(Exception e)
			{
				// An invalid pattern is logged and reported as -1, the same as a miss.
				LogService.LogError(this, "Search", "Invalid Regular Expression", e);
			}
			return -1;
		}

		public Point TranslatePosition(int pos)
		{
			// A negative pos returns (0,0).
			int x=0, y=0;
			if(pos>=0 && _textbox!=null)
			{
				string s = _textbox.Text;
				// Counts the line and column of pos, and '\r' adds no column. For example,
				// "ab\ncd" at pos 4 gives (2,2) once the final increments make both values
				// 1-based.
				for(int i=0;i<s.Length && i<pos;i++)
				{
					char c = s[i];
					if(c == '\n')
					{
						y++;
						x=0;
					}
					else if(c != '\r')
					{
						x++;
					}
				}
				y++;
				x++;
			}
			return new Point(x,y);
		}

		#endregion

		#region INTERNAL METHODS

		internal void Init()
		{
			// Forces creation of the text box's handle.
			_textbox.CreateControl();			
		}

		internal void ScrollToEnd()
		{
			if(_textbox.Text.Length>1)
			{
				_textbox.Select(_textbox.Text.Length-1, 1);
				_textbox.ScrollToCaret();
			}
		}

		internal void Append(string s)
		{
			_buffer.Append(s);
			if (Visible) 
            {
                _textbox.AppendText(s);
            }
			// Counts one line per call whatever s contains, so each caller must add exactly one
			// line.
			_lineCount++;
			CheckMaxLines();
		}

		#endregion

		#region PRIVATE METHODS

		private void UpdateFromBuffer()
		{
			_textbox.Clear();
			_textbox.Text = _buffer.ToString();
		}

		/// <summary>
		/// Text appended while the page was hidden reaches the box only here.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				this.UpdateFromBuffer();
			}
			base.OnVisibleChanged(e);
		}

		#endregion

		#region PRIVATE VARIABLES

		private LogView _view;
		private RichTextBox _textbox;
		private int _lineCount = 0;
		private StringBuilder _buffer = new StringBuilder(65536);
		#endregion
	}
}
