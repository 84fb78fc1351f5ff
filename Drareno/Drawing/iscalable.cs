using System.ComponentModel;

namespace Drareno.Drawing
{
	/// <summary>
	/// Zusammenfassung für IScalable.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IScalable
	{
		 /// <summary>
		 /// Factor applied to the object's size.
		 /// </summary>
		 double ScaleFactor {get; set;}
	}
}
