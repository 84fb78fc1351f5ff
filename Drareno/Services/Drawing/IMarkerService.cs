/*
 * Service contract keeping IMarker entries by int id, read through the indexer and replaced
 * through Set with a whole marker or its parts, fill optional; Empty and Default are separate
 * markers.
 */
using System.Collections;
using System.Drawing;

using Drareno.Drawing;
using Drareno.Services.Serial;

namespace Drareno.Services.Drawing
{
	public interface IMarkerService : IEnvService, ISynchronizable, IXmlSerializable, IEnumerable
	{
		IMarker this[int id] { get; set; }

		IMarker Empty { get; }
		IMarker Default { get; }

		void Set(int id, IMarker mark);
		void Set(int id, MarkerId mark, float size, float phi, Pen pen, Brush brush);
		void Set(int id, MarkerId mark, float size, float phi, Pen pen, Brush brush, bool fill);
	}
}
