using System.Drawing;

namespace Drareno.Applic
{
	/// <summary>
	/// The stored state of a ServiceView window: text language and resource file, place, size
	/// and visibility. A new object holds the defaults of ServiceViewBase.
	/// </summary>
	public class ViewProperties : ServiceProperties
	{
		public string Language = null;
		public string TextResourceFile = null;
		public Point Location = ServiceViewBase.DefaultLocation;
		public bool Visible = true;
		public Size ClientSize = ServiceViewBase.DefaultWindowSize;

		public ViewProperties()
		{
		}
	}
}
