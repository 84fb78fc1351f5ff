/*
 * Decides whether a log entry passes a set of six text criteria, where a criterion counts as a
 * wildcard if it is null, "Any", "*" or ".*". Level is tested as a substring, Thread, Assembly and
 * Namespace by exact equality, and Source and Message as regular expressions. The same rules apply
 * to LogMessage objects and to list rows built by LogMessage.Item. A malformed pattern is reported
 * through LogService.LogError, and that criterion then lets the entry through. ToString renders
 * only the criteria that are not wildcards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using Drareno.Services.Log;
using Drareno.Applic;

namespace Drareno.Logging
{
	internal class Filter : ServiceProperties
	{
		/// <summary>
		/// Null counts as a wildcard, so a criterion that was never set never rejects anything.
		/// </summary>
		private static bool Any(string s)
		{
			return s == null || s.Equals("Any") || s.Equals("*") || s.Equals(".*");
		}

		public string Level;
		public string Thread;
		public string Assembly;
		public string Namespace;
		public string Source;
		public string Message;
		public Color  Color;

		public Filter()
		{		
			// All defaults are wildcards, so a new Filter is not Active and matches every entry.
			Level = Thread = Assembly = Namespace = "Any";
			Source = Message = "*";
			Color = Color.Black;
		}

		internal Filter(string level, string thread, string assembly, string nspace, string source, string message, Color col)
		{		
			Level = level;
			Thread = thread;
			Assembly = assembly;
			Namespace = nspace;
			Source = source;
			Message = message;
			Color = col;
		}

		public bool Active
		{
			get 
			{ 
				// True as soon as any single criterion is not a wildcard.
				return	!Any(Level) ||
						!Any(Thread) ||
						!Any(Assembly) ||
						!Any(Namespace) ||
						!Any(Source) ||
						!Any(Message);
			}
		}

		public Filter Copy() 
		{
			return	new	Filter(Level, Thread, Assembly, Namespace, Source, Message, Color);
		}

		public bool Match(LogMessage item)
		{
			// This is a substring test, not equality: a Level of "Err" passes an entry whose level
			// is "Error".
			if(!Any(Level) && (item.LogLevel.IndexOf(Level) < 0))
				return false;
			if(!Any(Thread) && !item.Thread.Equals(Thread))
				return false;
			if(!Any(Assembly) && !item.Assembly.Equals(Assembly))
				return false;
			if(!Any(Namespace) && !item.Namespace.Equals(Namespace))
				return false;
			if(!Any(Source))
				try
				{
					// A new Regex is built on every call; if the pattern fails to compile, the
					// catch logs it and the entry is not rejected by this criterion.
					if(!new Regex(Source).Match(item.Source).Success)
						return false;
				}
				catch(Exception ex)
				{
					LogService.LogError(this, "Match", "Malformed Regular Expression: " + Source, ex);
				}

			if(!Any(Message))
				try
				{
					if(!new Regex(Message).Match(item.Text).Success)
						return false;
				}
				catch(Exception ex)
				{
					LogService.LogError(this, "Match", "Malformed Regular Expression: " + Message, ex);
				}

			return true;
		}


		/// <summary>
		/// The subitem indices follow the column order of LogMessage.Item: 0 level, 2 thread, 3
		/// assembly, 4 namespace, 5 source, 6 text; column 1, the time, is never tested.
		/// </summary>
		public bool Match(ListViewItem item)
		{
			if(!Any(Level)	&& (item.SubItems[0].Text.IndexOf(Level) < 0))
				return false;
			if(!Any(Thread) && !item.SubItems[2].Text.Equals(Thread))
				return false;
			if(!Any(Assembly) && !item.SubItems[3].Text.Equals(Assembly))
				return false;
			if(!Any(Namespace) && !item.SubItems[4].Text.Equals(Namespace))
				return false;			
			if(!Any(Source))
				try
				{
					if(!new Regex(Source).Match(item.SubItems[5].Text).Success)
						return false;
				}
				catch(Exception ex)
				{
					LogService.LogError(this, "Match", "Malformed Regular Expression: " + Source, ex);
				}
			if(!Any(Message))
				try
				{
					if(!new Regex(Message).Match(item.SubItems[6].Text).Success)
						return false;
				}
				catch(Exception ex)
				{
					LogService.LogError(this, "Match", "Malformed Regular Expression: " + Message, ex);
				}

			return true;
		}

		public override string ToString()
		{
			// An inactive filter is shown as the fixed text "{*.*}".
			if(!Active)
				return "{*.*}";

			StringBuilder sb = new StringBuilder();
			sb.Append('{');
			bool first = true;
			// For example, with Level "Error", Message "disk" and all else wildcards, this
			// produces {L="Error", M="disk"}.
			if(!Any(Level))
				Append(sb, ref first, "L", Level);
			if(!Any(Thread))
				Append(sb, ref first, "T", Thread);
			if(!Any(Assembly))
				Append(sb, ref first, "A", Assembly);
			if(!Any(Namespace))
				Append(sb, ref first, "N", Namespace);
			if(!Any(Source))
				Append(sb, ref first, "S", Source);
			if(!Any(Message))
				Append(sb, ref first, "M", Message);
			sb.Append('}');

			return sb.ToString();
		}

		/// <summary>
		/// Writes the ", " separator only before the second and later entries, then clears first.
		/// </summary>
		private void Append(StringBuilder b, ref bool first, string pref, string suff)
		{
			if(!first)
				b.Append(", ");
			b.Append(pref);
			b.Append("=\"");
			b.Append(suff);
			b.Append('"');
			first = false;
		}
	}
}
