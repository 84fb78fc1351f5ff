using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	/// <summary>
	/// Converts a FrameDrawContext object to/from XML
	/// </summary>
	public class FrameDrawContextFormatter : DrawContextFormatter
	{
		/// <summary>
		/// Reuses the draw-context format for this type.
		/// </summary>
		public FrameDrawContextFormatter()
		{
			SetType(typeof(FrameDrawContext));
		}
	}
}
