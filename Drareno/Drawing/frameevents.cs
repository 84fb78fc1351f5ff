/*
 * Frame event delegate and the operation codes distinguishing change, disposal and sync.
 */
using XmlElem=System.Xml.XmlElement;

namespace Drareno.Drawing
{
	public delegate void FrameEventHandler(object source, FrameEventArgs args);
	public enum FrameEventOpCode
	{
		FrameChanged,
		FrameDisposed,
		FrameSync
	}
}
