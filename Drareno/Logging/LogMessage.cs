/*
 * Holds one log entry whose fields are set only in the constructor. It presents the entry three
 * ways: as ILogMessage properties, as a seven-column list row, and as a single line of text.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Drareno.Services.Log;

namespace Drareno.Logging
{
	internal class LogMessage : ILogMessage
	{
		/// <summary>
		/// The index is used as the image index of the list row that Item builds.
		/// </summary>
		public LogMessage(int index, string level, string time, string thread, string ass, string nspace, string source, string text, Exception ex)
		{
			_index = index;
			_level = level;
			_time = time;
			_thread = thread;
			_assembly = ass;
			_namespace = nspace;
			_source = source;
			_text = text;
			_exception = ex;
		}

		internal int ImageIndex
		{
			get { return _index; }
		}
		
		public string LogLevel
		{
			get { return _level; }
		}
		
		public string TimeStamp
		{
			get { return _time; }
		}

		public string Thread
		{
			get { return _thread; }
		}
		
		public string Assembly
		{
			get { return _assembly; }
		}

		public string Namespace
		{
			get { return _namespace; }
		}

		public string Source
		{
			get { return _source; }
		}

		public string Text
		{
			get { return _text; }
		}

		public Exception Exception
		{
			get { return _exception; }
		}

		/// <summary>
		/// A new ListViewItem is built on every read. Filter.Match(ListViewItem) reads the columns
		/// by position, so this order must not change without updating it.
		/// </summary>
		public ListViewItem Item
		{
			get 
			{
				string[] items = new string[7];
				items[0] = _level;
				items[1] = _time;
				items[2] = _thread;
				items[3] = _assembly;
				items[4] = _namespace;
				items[5] = _source;
				items[6] = _text;
				return	new ListViewItem(items, _index);
			}
		}

		/// <summary>
		/// If there is an exception, only its Message is appended; the stack trace is left out.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder(256);
			s.Append("LogLevel=");
			s.Append(_level);
			s.Append(", Time=");
			s.Append(_time);
			s.Append(", Thread=");
			s.Append(_thread);
			s.Append(", Assembly=");
			s.Append(_assembly);
			s.Append(", Namespace=");
			s.Append(_namespace);
			s.Append(", Source=");
			s.Append(_source);
			s.Append(", Text=");
			s.Append(_text);
			if(_exception != null)
			{
				s.Append(", Exception=");
				s.Append(_exception.Message);
			}
			return s.ToString();
		}
		
		
		private int _index;
		private string _level;
		private string _time;
		private string _thread;
		private string _assembly;
		private string _namespace;
		private string _source;
		private string _text;
		private Exception _exception;
	}
}
