/*
 * Stores a page's paper settings, its page information and, when requested, its draw context in
 * XML, on top of the frame formatter. Page information goes into short attributes (User, Mach,
 * Date, Ver, Desc) on the data element, not into child elements. Parse rebuilds PageInfo from
 * those attributes and copies PaperInfo and DrawContext into the objects the page already owns.
 */
using System;
using System.Xml;

using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class PageBaseFormatter : FrameFormatter
	{
		public PageBaseFormatter()
		{
			this.SetType(typeof(PageBase));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			PageBase page = (PageBase)obj;

			XmlFormatter.Append(doc, yNode, "PaperInfo", page.PaperInfo);

			PageInfo pageInfo = page.PageInfo;
			// Null or empty fields write no attribute. GetAttribute returns an empty string for a
			// missing attribute, so such fields come back empty rather than null.
			if (pageInfo.UserName != null && pageInfo.UserName.Length > 0)
				yNode.SetAttribute("User", pageInfo.UserName);
			if (pageInfo.MachineName != null && pageInfo.MachineName.Length > 0)
				yNode.SetAttribute("Mach", pageInfo.MachineName);
			if (pageInfo.CreationTime != null && pageInfo.CreationTime.Length > 0)
				yNode.SetAttribute("Date", pageInfo.CreationTime);
			if (pageInfo.Version != null && pageInfo.Version.Length > 0)
				yNode.SetAttribute("Ver", pageInfo.Version);
			if (pageInfo.Description != null && pageInfo.Description.Length > 0)
				yNode.SetAttribute("Desc", pageInfo.Description);

			// Write DrawContext
			if (page.DrawContext != null)
			{
				// The draw context is written only when the document root's options include
				// ForcePaperDrawContext.
				string options = XmlFormatterAbstr.GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
				bool writeDrawContext = XmlFormatUtil.Contains(options, XmlFormatOptions.ForcePaperDrawContext);
				if (writeDrawContext)
					XmlFormatter.Append(doc, yNode, "DrawContext", page.DrawContext);
			}
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			PageBase obj = (PageBase)base.Parse(elt);

			// PageInfo
			string user = elt.GetAttribute("User");
			string mach = elt.GetAttribute("Mach");
			string date = elt.GetAttribute("Date");
			string ver = elt.GetAttribute("Ver");
			string desc = elt.GetAttribute("Desc");
			obj.SetPageInfo(new PageInfo(user, mach, date, ver, desc));

			foreach (XmlElement yNode in elt.ChildNodes)
			{
				switch (string.IsInterned(yNode.Name))
				{
					case "PaperInfo":
						// PaperInfo and DrawContext are merged through Set into the page's
						// existing objects instead of being replaced.
						PaperInfo paperInfo = (PaperInfo)XmlFormatter.Extract(yNode, typeof(PaperInfo));
						obj.PaperInfo.Set(paperInfo);
						break;

					case "DrawContext":
						DrawContext dc = (DrawContext)XmlFormatter.Extract(yNode, typeof(DrawContext));
						obj.DrawContext.Set(dc);
						break;
				}
			}
			return obj;
		}
	}
}
