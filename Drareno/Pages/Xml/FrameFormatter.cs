/*
 * Stores a frame's name, alignment, layout settings and contained shapes in XML, on top of the
 * rectangle formatter, and restores them in Parse. Format skips settings that hold their defaults:
 * default spacing and padding, clipping off, BorderMode.AnyFirst and an empty shape list. Parse
 * changes only what it finds, so a skipped setting keeps the value the base parse produced.
 */
using System.Xml;

using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Collections;

using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class FrameFormatter : RectFormatter
	{
		public FrameFormatter()
		{
			this.SetType(typeof(Frame));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			Frame frame = (Frame)obj;

			XmlFormatter.Append(doc, yNode, "Name", frame.Name);
			XmlFormatter.Append(doc, yNode, "Alignment", frame.Alignment);

			if (!frame.Spacing.IsDefault)
				XmlFormatter.Append(doc, yNode, "Spacing", frame.Spacing);

			if (!frame.Padding.IsDefault)
				XmlFormatter.Append(doc, yNode, "Padding", frame.Padding);

			if (frame.Clip)
				XmlFormatter.Append(doc, yNode, "Clip", frame.Clip);

			if (frame.BorderMode != BorderMode.AnyFirst)
				XmlFormatter.Append(doc, yNode, "BorderMode", frame.BorderMode);

			if (frame.Shapes.Count > 0)
				XmlFormatter.Append(doc, yNode, "Shapes", frame.Shapes);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			Frame obj = (Frame)base.Parse(elt);

			// string.IsInterned returns null for a name that was never interned, and the case
			// labels are interned literals, so an unknown element name matches no case and is
			// skipped.
			foreach (XmlElement yNode in elt.ChildNodes)
			{
				switch (string.IsInterned(yNode.Name))
				{
					case "Name":
						obj.Name = (string)XmlFormatter.Extract(yNode, typeof(string));
						break;
					case "Alignment":
						obj.Alignment = (IFullAlignable)XmlFormatter.Extract(yNode, typeof(IFullAlignable));
						break;
					case "Spacing":
						// Spacing and Padding are copied into the frame's own objects through Set,
						// not replaced.
						obj.Spacing.Set((Spacing)XmlFormatter.Extract(yNode, typeof(Spacing)));
						break;
					case "Padding":
						obj.Padding.Set((Padding)XmlFormatter.Extract(yNode, typeof(Padding)));
						break;
					case "Clip":
						obj.Clip = (bool)XmlFormatter.Extract(yNode, typeof(bool));
						break;
					case "BorderMode":
						obj.BorderMode = (BorderMode)XmlFormatter.Extract(yNode, typeof(BorderMode));
						break;
					// Frames is an older element name and is read exactly like Shapes.
					case "Frames":  // old format
					case "Shapes":
						// Each child of the Shapes element parses to a whole shape collection, and
						// its shapes are appended, so several children merge into one list.
						foreach (XmlElement zNode in yNode.ChildNodes)
						{
							FrameShapeCollection shapes = (FrameShapeCollection)XmlFormatter.Parse(zNode);
							foreach (DShape shape in shapes)
								obj.Shapes.Add(shape);
						}
						break;
				}
			}
			return obj;
		}
	}
}
