using Drareno.Serial;

namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für Marker.
	/// </summary>
	
	public interface IMarker : IRect
	{
		/// <summary>
		/// Rectangle drawn as a marker of type MarkerId.
		/// </summary>
		MarkerId MarkerId {get; set;}
		bool Filled {get; set;}

		void Set(IMarker marker);
	}
}
