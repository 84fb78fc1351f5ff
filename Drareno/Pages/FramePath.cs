/*
 * Parses a frame path string into an optional alias, a page number, an optional reference and a
 * list of frame names, splitting on either slash. Parsing happens once, in the constructor; the
 * properties only expose the result, and ToString renders it for logging. Only a null or empty
 * token makes the path invalid. Frame names that fail the syntax check are logged and dropped, and
 * they do not mark the path invalid.
 */
using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections;

using Drareno.Services;

namespace Drareno.Pages
{
	/// <summary>
	/// Frame path: complete hirarchy
	/// </summary>
	public class FramePath
	{
		private static char[] SEP_CHARS = { '\\', '/' };

		private static Regex FRAME_NAME = new Regex("^[0-9a-zA-Z_\\$]+$");

		/// <summary>returns true is name is syntactically correct</summary>
		public static bool IsFrameNameValid(string name)
		{
			// Null, empty, or any character outside letters, digits, underscore and $ makes the
			// name invalid.
			return name != null && name.Length > 0 && FRAME_NAME.Match(name).Success;
		}

		private string _token;
		private bool _valid;

		private int _nr;
		private string _alias, _ref;
		private ArrayList _frames;

		public FramePath(string token)
		{
			_token = token;
			_valid = true;

			_nr = 0;
			_alias = null;
			_frames = new ArrayList();

			Parse(token);
		}

		public bool IsValid
		{
			get { return _valid; }
		}

		public bool IsRoot
		{
			// A path counts as root when it has no frames, or when its only frame is the page
			// name.
			get { return _frames.Count == 0
					|| (_frames.Count == 1 && (string) _frames[0] == PageBase.PageName); }
		}

		public bool IsReference
		{
			get { return _ref != null; }
		}

		public int PageNr
		{
			get { return _nr; }
		}

		public string Alias
		{
			get { return _alias; }
		}

		public string Reference
		{
			get { return _ref; }
		}

		public IList Frames
		{
			get { return _frames; }
		}

		public string Token
		{
			get { return _token; }
		}

		/// <summary>parse frame expression</summary>
		/// <code>
		/// token:	  [ alias ':=' ] [pagenr] [ ('/'|'\') '->' reference ] ( ('/'|'\') name)*
		/// alias:	  any text
		/// pagenr:	  number
		/// name:	  [ alphanum | $ ]+
		/// alpha		a..z, A..Z
		/// alphanum	alpha, 0..9, _
		/// </code>
		private void Parse(string token)
		{
			if (token == null || token.Length == 0)
			{
				_valid = false;
				return;
			}

			// format: alias := ...
			int p = token.IndexOf(":=");
			// Everything before the first ":=" becomes the alias, which may be empty; for example,
			// "a:=1/x" gives alias "a" and leaves "1/x".
			if (p >= 0)
			{
				_alias = token.Substring(0, p);
				token = token.Substring(p+2);
			}

			// format: pagenr/...
			string[] parts = token.Split(SEP_CHARS);
			// i is the index of the first part after the page number. For example, "2/->r/f1"
			// gives nr 2, ref "r" and frames [f1], while "/f1" starts at part 1.
			int i = 1;
			if (parts[0].Length > 0)
			{
				// Only the first character is tested. "12a" fails int.Parse, is logged, and is
				// then treated as a frame name from part 0, so a leading name such as "abc" also
				// becomes a frame.
				if (Char.IsNumber(parts[0][0]))
				{
					try
					{
						_nr = int.Parse(parts[0], NumberStyles.Integer);
					}
					catch (Exception)
					{
						Logger.LogWarning(this, "Parse", "Unable to parse Page Number: '"+parts[0]+"'");
						i = 0;
					}
				}
				else
					i = 0;
			}
			else
				i = 1;	// empty token (first part is empty)

			// format: ->reference
			if (i < parts.Length && parts[i].StartsWith("->"))
			{
				// "->" is recognised only in the part directly after the page number; anywhere
				// later it fails the name check and is dropped.
				_ref = parts[i].Substring(2);
				i++;
			}

			// parse frames
			for (int j=i; j < parts.Length; j++)
			{
				string name = parts[j];
				if (name != null)
				{
					// Empty parts, such as the one between "a//b", fail the check and produce a
					// warning.
					if (IsFrameNameValid(name))
						_frames.Add(name);
					else
						Logger.LogWarning(this, "Parse", "Invalid Frame Name: '" + name + "'");
				}
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(128);
			sb.Append("[Path] ");
			sb.Append(_valid ? "Valid" : "Invalid");
			if (_alias != null)
			{
				sb.Append(", alias='");
				sb.Append(_alias);
				sb.Append("'");
			}
			sb.Append(", #");
			sb.Append(_nr);
			if (_ref != null)
			{
				sb.Append(", ref='");
				sb.Append(_ref);
				sb.Append("'");
			}
			sb.Append(", frames=");
			bool first = true;
			foreach (string frame in _frames)
			{
				if (! first)
					sb.Append('/');
				first = false;
				sb.Append('\'');
				sb.Append(frame);
				sb.Append('\'');
			}
			return sb.ToString();
		}
	}
}
