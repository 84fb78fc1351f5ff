/*
 * Registers the page base formatter's Format and Parse for the Page type, with no extra data.
 */
using System.Xml;

using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class PageFormatter : PageBaseFormatter
	{
		public PageFormatter()
		{
			this.SetType(typeof(Page));
		}
	}
}
