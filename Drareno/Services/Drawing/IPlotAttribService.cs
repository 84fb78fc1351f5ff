/*
 * Service contract handing out PlotAttrib entries by int id in plain, point and bad-point
 * variants; setters define point attributes from a pen string or Pen, and link a bad-point id to
 * an id.
 */
using System.Collections;
using System.Drawing;

using Drareno.Drawing;
using Drareno.Services.Serial;

namespace Drareno.Services.Drawing
{
	public interface IPlotAttribService : IEnvService, ISynchronizable, IXmlSerializable, IEnumerable
	{
		PlotAttrib this[int id] { get; }

		PlotAttrib Get(int id);
		PlotAttrib GetPointAttrib(int id);
		PlotAttrib GetBadPointAttrib(int id);
		
		bool SetPointAttrib(int id, string pen, int mark, bool peak);
		bool SetPointAttrib(int id, Pen pen, int mark, bool peak);
		bool SetBadPointAttrib(int badid, int id);
		 
	}
}
