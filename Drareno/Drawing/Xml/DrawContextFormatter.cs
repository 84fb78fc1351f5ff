/*
 * XML formatters for DrawContext and its Evaluator delegate. DrawContextFormatter lets the base
 * formatter write the context and then adds the Elements dictionary to that element.
 */
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using System.Collections;

namespace Drareno.Drawing.Xml
{
public class DrawContextFormatter : XmlFormatterAbstr
{
	public DrawContextFormatter()
	{
		SetType(typeof(DrawContext));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		base.Format(doc, node, obj);
		
		// Takes the element the base Format call just appended, so nothing may be added to node
		// between these two steps.
		XmlElement elt = (XmlElement) node.LastChild;
		DrawContext dc = (DrawContext)obj;
		// An empty dictionary is not written; on reading, Elements then keeps whatever base.Parse
		// produced.
		if (dc.Elements.Count > 0)
			XmlFormatter.Append(doc, elt, "Elements", dc.Elements);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		DrawContext dc = (DrawContext) base.Parse(elt);

		XmlElement elms = elt["Elements"];
		if (elms != null)
			dc.Elements = (IDictionary) XmlFormatter.Extract(elms, typeof(IDictionary));
		
		return dc;
	}
}

public class EvaluatorFormatter : XmlFormatterAbstr
{
	public EvaluatorFormatter()
	{
		SetType(typeof(DrawContext.Evaluator));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		XmlElement elt = doc.CreateElement(FormatName);
		node.AppendChild(elt);
		
		DrawContext.Evaluator method = (DrawContext.Evaluator) obj;
		// Only the method name and the full type name of the target are recorded, not the target
		// object itself.
		elt.SetAttribute("Method", method.Method.Name);
		elt.SetAttribute("Target", method.Target.GetType().FullName);
	} 

	public override object Parse(System.Xml.XmlElement elt)
	{
		return null;
	}
}
}
