/*
 * Writes a container page to XML and reads it back, adding its page count, rotation flag and child
 * pages to what the page base formatter already handles. Format appends to the last child element
 * that the base call creates, so the base call must run first. Child pages are written either as
 * full embedded pages or as file names, chosen from the root options and from whether each child's
 * file exists. Parse accepts either form and checks for embedded pages first.
 */
using System;
using System.IO;
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class ContainerPageFormatter : PageBaseFormatter
	{
		public ContainerPageFormatter()
		{
			this.SetType(typeof(ContainerPage));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			ContainerPage page = (ContainerPage)obj;

			XmlFormatter.Append(doc, yNode, "PageCount", page.PageCount);
			XmlFormatter.Append(doc, yNode, "RotateLeft", page.RotateLeft);

			string options = XmlFormatterAbstr.GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
			bool saveAbsolute = XmlFormatUtil.Contains(options, XmlFormatOptions.SaveAbsolutePaths);

			// Even without the absolute-paths option, one non-null child whose File does not exist
			// switches every child to embedded form, so no page is saved only as a name with no
			// file behind it.
			if (!saveAbsolute)
			{
				foreach (IPage p in page.Pages)
					if (p != null)
						saveAbsolute |= (!File.Exists(p.File));
			}

			if (saveAbsolute)
				XmlFormatter.Append(doc, yNode, "Pages", page.Pages);
			else
				XmlFormatter.Append(doc, yNode, "PageNames", page.PageNames);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			ContainerPage obj = (ContainerPage)base.Parse(elt);

			XmlElement yNode = elt["Pages"]; 
			if (yNode != null)
			{
				IPage[] pages = (IPage[])XmlFormatter.Extract(yNode, typeof(IPage[]));
				// Stored pages past ContainerPage.MaxPageCount are ignored, and slots with no
				// stored page keep what the base parse left.
				for (int i = 0; i < System.Math.Min(ContainerPage.MaxPageCount, pages.Length); i++)
					obj[i] = pages[i];
			}
			else // try to load with relative paths
			{
				XmlElement zNode = elt["PageNames"];
				if (zNode != null)
				{
					string[] names = (string[])XmlFormatter.Extract(zNode, typeof(string[]));
					for (int i = 0; i < System.Math.Min(ContainerPage.MaxPageCount, names.Length); i++)
					{
						// A null or empty name leaves that slot untouched, so gaps keep their
						// index instead of shifting later pages forward.
						if (names[i] != null && names[i].Length > 0)
							obj[i] = PageUtil.Load(names[i]) as IPage;
					}
				}
			}

			yNode = elt["PageCount"];
			if (yNode != null)
				obj.PageCount = (int)XmlFormatter.Extract(yNode, typeof(int));

			yNode = elt["RotateLeft"];
			if (yNode != null)
				obj.RotateLeft = (bool)XmlFormatter.Extract(yNode, typeof(bool));

			// update page size according to pages
			obj.UpdateChildSize();

			return obj;
		}
	}
}
