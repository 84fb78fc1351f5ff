/*
 * Reuses the frame formatter's Format and Parse unchanged and only reports ImageFrame as its
 * format name.
 */
using System.Xml;

using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class ImageFrameFormatter : FrameFormatter
	{
		public override string FormatName { get { return "ImageFrame"; } }
	}
}
