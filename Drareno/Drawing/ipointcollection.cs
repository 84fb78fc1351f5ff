using System.Collections;
using Drareno.Serial;
using System.Drawing.Design;
using Drareno.Drawing.Design;

namespace Drareno.Drawing
{
	/// <summary>
	/// Interface for DPointf objects.
	/// </summary>
	public interface IPointCollection : IList
	{
		/// <summary>
		/// Hides the untyped IList indexer with one typed to DPoint.
		/// </summary>
		new DPoint this[int index] {get; set;}
	}
}
