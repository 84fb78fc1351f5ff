/*
 * Tokenizes a command string with a single cursor, pos. Mnemonics are two characters, arguments
 * are separated by spaces or commas, and a command ends at ';' or just before the next letter. The
 * Parser calls NextMnemonic, then argument readers such as NextReal, NextPoint or NextLabel, and
 * then SkipCommand. The field current records where the last mnemonic began, for the diagnostic
 * text in CurrentToken. An unparsable number comes back as float.MinValue, which callers test for.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Drareno.Pages.Hpgl
{
	class Scanner 
	{
		/// <summary>
		/// Parses '.' as the decimal point whatever the user's culture.
		/// </summary>
		private static readonly CultureInfo INVARIANT = CultureInfo.InvariantCulture;
		private static readonly char NUL = '\x0000';
		private static readonly char ETX = '\x0003';
		internal static readonly char ESC = '\x001b';
		private static readonly char TERM = ';';
		internal static readonly char COLON = ':';
		private static readonly char SEP = ',';
		private static readonly char SPACE = ' ';

		/// <summary>
		/// Characters taken into one numeric run. Signs and dots are accepted anywhere in it, and
		/// float.Parse alone decides validity.
		/// </summary>
		private static readonly string DIGITS = "+-0123456789.";

		private string buffer;
		private int pos;
		private int current;

		public Scanner(String buffer) 
		{
			this.buffer = buffer;
			this.pos = 0;
			this.current = 0;
		}

		public int CurrentPosition 
		{
			get {
				return pos;
			}
		}

		/// <summary>
		/// Diagnostic text: the characters from the mnemonic start to pos, framed by "&lt;|" and
		/// "|&gt;", followed by up to 8 characters that come next.
		/// </summary>
		public string CurrentToken
		{
			get {
				System.Text.StringBuilder r = new System.Text.StringBuilder();
				r.Append("<|");
				r.Append(buffer.Substring(current, pos-current));
				r.Append("|>");
				r.Append(buffer.Substring(pos, Math.Min((buffer.Length-pos),8)));
				return r.ToString();						
			}
		}

		/// <summary>
		/// Skips separators as a side effect, so pos may move.
		/// </summary>
		public bool HasMoreTokens 
		{
			get {
				SkipSep();
				return pos < buffer.Length;
			}
		}

		/// <summary>
		/// True when the next non-separator character is neither a letter nor ';'. After "PD" in
		/// "PD10,20;" it sees '1' and returns true.
		/// </summary>
		public bool HasMoreArgs 
		{
			get {
				SkipSep();
				bool r = false;
				if (pos < buffer.Length) {
					char ch = buffer[pos];
					r = !Char.IsLetter(ch) && ch != TERM;
				}
				return r;
			}
		}

		/// <summary>
		/// Returns NUL at the end of the buffer instead of throwing.
		/// </summary>
		private char NextChar 
		{
			get {
				SkipSep();
				char ch = NUL;
				if (pos < buffer.Length) {	
					ch = buffer[pos++];
				}
				return ch;
			}
		}

		/// <summary>
		/// Skips leading ';' characters and any number of escape sequences from ESC through the
		/// next colon. It then records current and takes two characters. Because NextChar skips
		/// separators, "P A" reads as "PA". Fewer than two remaining characters give null, which
		/// matches no token.
		/// </summary>
		public string NextMnemonic 
		{
			get {
				SkipTerm();
				char mn = this.NextChar;
				while (mn == ESC) 
				{
					while (pos < buffer.Length) {
						char ch = buffer[pos++];
						if (ch == COLON) break;
					}
					mn = NextChar;
				}
				current = Math.Max(pos-1,0);
				char ch2 = NextChar;
				string result = null;
				if (mn != NUL && ch2 != NUL) {
					char[] data = {mn, ch2};
					result = new string(data);
				}
				return result;
			}
		}

		/// <summary>
		/// Consumes the longest run of DIGITS characters; "12.5,3" yields 12.5 and leaves pos at
		/// the comma. An empty or malformed run logs a warning and returns float.MinValue. When the
		/// run is empty, pos does not advance.
		/// </summary>
		public float NextReal 
		{
			get {
				SkipSep();
				int start = pos;
				while (pos < buffer.Length) {
					char c = buffer[pos];
					if (DIGITS.IndexOf(c) >= 0) {
						pos++;
					} else break;
				}
				float result = float.MinValue;
				try {
                    string value = buffer.Substring(start, pos - start);
                    result = float.Parse(value, INVARIANT);
				} catch (Exception) {
					Services.Logger.LogWarning(this, "NextReal", "Invalid Number='"+CurrentToken+"'");
				}
				return result;
			}
		}

		/// <summary>
		/// Reads X and then Y. Either may be float.MinValue, so callers check both.
		/// </summary>
		public PointF NextPoint 
		{
			get {
                float x = NextReal;
                float y = NextReal;
                return new PointF(x, y);
			}
		}

		/// <summary>
		/// Does not skip separators, so the text starts exactly at pos. The text ends before the
		/// first ETX, and that ETX is consumed. For "AB" followed by ETX it returns "AB". One
		/// specific character is replaced by another in the result.
		/// </summary>
		public string NextLabel 
		{
			get {
				int start = pos;
				while (pos < buffer.Length) {
					char ch = buffer[pos++];
					if (ch == ETX) break;
				}
				string result = "";
				if (pos > start) {
					result = buffer.Substring(start, pos-start-1);
					result = result.Replace('Ì', 'µ');
				}
				return result;
			}
		}

		/// <summary>
		/// Only spaces and commas count as separators; other whitespace stops the skip.
		/// </summary>
		private void SkipSep() 
		{
			while (pos < buffer.Length) {
				char ch = buffer[pos];
				if (ch != SPACE && ch != SEP) {
					break;
				}
				pos++;
			}
		}

		private void SkipTerm() 
		{
			while (pos < buffer.Length) {
				char ch = buffer[pos];
				if (ch != TERM) {
					break;
				}
				pos++;
			}
		}

		/// <summary>
		/// Consumes a trailing ';' but stops before a letter without consuming it. After "PA1,2PD"
		/// it stops at the second 'P', so the next mnemonic is still read.
		/// </summary>
		public void SkipCommand() 
		{
			while (pos < buffer.Length) {
				char ch = buffer[pos];
				if (Char.IsLetter(ch)) {
					break;
				}
				pos++;
				if (ch == TERM) {
					break;
				}
			}
		}
	}
}
