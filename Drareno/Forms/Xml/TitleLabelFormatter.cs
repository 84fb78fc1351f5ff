/*
 * Extends the label formatter for TitleLabel with five extra child elements: the height offset,
 * the active and inactive title colors, and the Dockable and Hideable flags. Format nests them in
 * the element that base.Format appends, and Parse reads them back by name.
 */
using System.Drawing;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;

namespace Drareno.Forms.Xml
{
	/// <summary>Canonical stuff.</summary>
	public class TitleLabelFormatter : LabelFormatter
	{
		/// <summary>Constructor.</summary>
		public TitleLabelFormatter ()
		{
			SetType (typeof (TitleLabel));
		}


		/// <summary>Overriden function to support 'IXmlObjectFormatter' interface.</summary>
		public override void Format (XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);
			// The label's element is the last child that base.Format appended to node.
			XmlElement		elt = (XmlElement) node.LastChild;
			TitleLabel		lbl = (TitleLabel) obj;
			XmlFormatter.Append (doc, elt, "HeightOffset", lbl.HeightOffset);
			XmlFormatter.Append (doc, elt, "ActiveTitleColor", lbl.ActiveTitleColor);
			XmlFormatter.Append (doc, elt, "InactiveTitleColor", lbl.InactiveTitleColor);
			XmlFormatter.Append (doc, elt, "Dockable", lbl.Dockable);
			XmlFormatter.Append (doc, elt, "Hideable", lbl.Hideable);
		}

		/// <summary>Overriden function to support 'IXmlObjectFormatter' interface.</summary>
		public override object Parse (XmlElement elt)
		{
			TitleLabel		lbl = (TitleLabel) base.Parse (elt);
			// Children are matched by name, so their order does not matter. Missing ones leave the
			// values base.Parse set, and unknown names fall to the default branch.
			foreach (XmlElement subElt in elt.ChildNodes)
			{
				switch (subElt.Name)
				{
					case "ActiveTitleColor":
						lbl.ActiveTitleColor = (Color) XmlFormatter.Extract (
								subElt, typeof (Color));
						break;
					case "InactiveTitleColor":
						lbl.InactiveTitleColor = (Color) XmlFormatter.Extract (
								subElt, typeof (Color));
						break;
					case "HeightOffset":
						lbl.HeightOffset = (int) XmlFormatter.Extract (subElt, typeof (int));
						break;
					case "Dockable":
						lbl.Dockable = (bool) XmlFormatter.Extract (subElt, typeof (bool));
						break;
					case "Hideable":
						lbl.Hideable = (bool) XmlFormatter.Extract (subElt, typeof (bool));
						break;
					default:
						break;
				}
			}
			return lbl;
		}
	}
}
