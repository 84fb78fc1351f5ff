using System;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;

using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Xml.Formatter.Controls
{
    /// <summary>
    /// Writes and restores what every Menu has: its name, its tag and its items. Base of
    /// MenuItemFormatter, which adds the settings of a single item.
    /// </summary>
    public class MenuFormatter : XmlFormatterAbstr
    {
        public MenuFormatter()
        {
            this.SetType(typeof(Menu));
        }

        public override Assembly DefaultAssembly
        {
            get { return typeof(Menu).Assembly; }
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            XmlElement elt = (XmlElement)node.LastChild;
            Menu menu = (Menu)obj;

            XmlFormatter.Append(doc, elt, "Name", menu.Name);
            XmlFormatter.Append(doc, elt, "Tag", menu.Tag);
            // A menu without items writes no "MenuItems" element.
            if (menu.MenuItems.Count > 0)
            {
                XmlElement items = doc.CreateElement("MenuItems");
                elt.AppendChild(items);
                foreach (MenuItem item in menu.MenuItems)
                {
                    XmlFormatter.Format(doc, items, item);
                }
            }
        }

        public override object Parse(XmlElement elt)
        {
            Menu menu = (Menu)base.Parse(elt);

            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "Name":
                        menu.Name = (string)XmlFormatter.Extract(clt, typeof(string));
                        break;
                    case "Tag":
                        menu.Tag = XmlFormatter.Extract(clt, typeof(object));
                        break;
                    case "MenuItems":
                        // Items are added in the order they were written.
                        foreach (XmlElement itemElt in clt.ChildNodes)
                        {
                            MenuItem item = (MenuItem)XmlFormatter.Parse(itemElt);
                            menu.MenuItems.Add(item);
                        }
                        break;
                }
            }

            return menu;
        }
    }
}
