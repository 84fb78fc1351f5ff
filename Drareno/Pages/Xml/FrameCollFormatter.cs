using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter.Collections;

namespace Drareno.Pages.Xml
{
	/// <summary>
	/// Converts a FrameShapeCollection object to/from XML
	/// </summary>
	public class FrameCollFormatter : IListFormatter
	{
		/// <summary>
		/// Saved as a plain list of its items.
		/// </summary>
		public FrameCollFormatter()
		{
			SetType(typeof(FrameShapeCollection));
		}
	}
}
