using System.Drawing;

namespace Drareno.Logging
{
	/// <summary>
	/// A page of the log viewer's tab control (the file view or a list view).
	/// </summary>
	internal interface ILogPage
	{
		Color TextForeColor { get; set; }
		Color TextBackColor { get; set; }
		Font TextFont { get; set; }

		/// <summary>
		/// What the LogServiceProperties store of this page.
		/// </summary>
		ViewData ViewData { get; }

		void Clear();
		void CheckMaxLines();

		/// <summary>
		/// Selects the next match of the regular expression; the position of the match, or -1.
		/// </summary>
		int Search(string pattern, int offset, bool searchUp, bool ignoreCase);

		/// <summary>
		/// Column and line (1-based) of a character position.
		/// </summary>
		Point TranslatePosition(int pos);
	}
}
