/*
 * Provides XML formatters for drawing attributes. The static helpers in PenBrushFormatter write a
 * pen or brush as a reference to its registered name, unless the root options request full
 * definitions. The matching Extract methods resolve such names back through the containers.
 * FullAlignFormatter writes only the text and alignment fields that differ from their defaults and
 * reads back any it recognizes by element name. The concrete formatters register their type with
 * SetType and pair Format with Parse, and the alias variants add an AliasKey attribute when the
 * key is non-empty.
 */
using System;
using System.Xml;
using System.Drawing;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Alias;

namespace Drareno.Drawing.Xml {
    //
    // Mixin to format name instead of definition, unless opitons are set
    // 
    public abstract class PenBrushFormatter : XmlFormatterAbstr {
        /// <summary>
        /// A null pen writes nothing. For nodeName "Border", a named pen "Red" is written as
        /// element "BorderRef" holding "Red". An unnamed pen, or any pen when IncludePens is set,
        /// is written in full under "Border", so readers must accept both element names.
        /// </summary>
        public static void FormatPen(XmlDocument doc, XmlElement node, string nodeName, Pen pen) {
            if(pen == null) {
                return;
            }
            string opts = GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
            bool forceXml = XmlFormatUtil.Contains(opts, XmlFormatOptions.IncludePens);
            if(!forceXml) {
                string name = PenContainer.Instance.ToName(pen);
                if(name != null) {
                    XmlFormatter.Append(doc, node, nodeName + "Ref", name);
                    return;
                }
            }
            XmlFormatter.Append(doc, node, nodeName, pen);
        }
        public static Pen ExtractPenRef(XmlElement child) {
            // The element text is read as a string and looked up by name in the pen container.
            string name = (string)XmlFormatter.Extract(child, typeof(string));
            return PenContainer.Instance.Get(name);
        }

        public static void FormatBrush(XmlDocument doc, XmlElement node, string nodeName, Brush brush) {
            if(brush == null) {
                return;
            }
            string opts = GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
            bool forceXml = XmlFormatUtil.Contains(opts, XmlFormatOptions.IncludeBrushes);
            if(!forceXml) {
                string name = BrushContainer.Instance.ToName(brush);
                // Names that are empty or start with '&' are never written as references, so those
                // brushes are always written in full.
                if(name != null && name.Length > 0 && name[0] != '&') {
                    // different root node for Brushes, excludde XML defined here
                    XmlFormatter.Append(doc, node, nodeName + "Ref", name);
                    return;
                }
            }
            XmlFormatter.Append(doc, node, nodeName, brush);
        }
        public static Brush ExtractBrushRef(XmlElement child) {
            string name = (string)XmlFormatter.Extract(child, typeof(string));
            return BrushContainer.Instance.Get(name);
        }
    }

    //
    // Mixin
    //
    public abstract class FullAlignFormatter : PenBrushFormatter {
        /// <summary>
        /// Each field is written only when it differs from its default: empty color,
        /// TextStyle.None, Align.TopLeft, ImageAlign.ImageLeft, NaN scale, null font,
        /// NumberStyle.None and UnusedFractDigits.
        /// </summary>
        protected void FormatAlignable(XmlDocument doc, XmlElement node, IFullAlignable s) {
            // leave empty for default
            if(!ColorContainer.IsEmpty(s.TextColor)) {
                XmlFormatter.Append(doc, node, "TextColor", s.TextColor);
            }
            if(s.TextStyle != TextStyle.None) {
                XmlFormatter.Append(doc, node, "TextStyle", s.TextStyle);
            }
            if(s.Align != Align.TopLeft) {
                XmlFormatter.Append(doc, node, "Align", s.Align);
            }
            if(s.ImageAlign != ImageAlign.ImageLeft) {
                XmlFormatter.Append(doc, node, "ImageAlign", s.ImageAlign);
            }
            if(!Single.IsNaN(s.ImageScale)) {
                XmlFormatter.Append(doc, node, "ImageScale", s.ImageScale);
            }
            if(s.Font != null) {
                XmlFormatter.Append(doc, node, "Font", s.Font);
            }
            if(s.NumberStyle != NumberStyle.None) {
                XmlFormatter.Append(doc, node, "NumberStyle", s.NumberStyle);
            }
            if(s.FractDigits != NumberFormat.UnusedFractDigits) {
                XmlFormatter.Append(doc, node, "FractDigits", s.FractDigits);
            }
        }
        protected void ParseAlignable(XmlElement elt, IFullAlignable result) {
            // The foreach casts every child node to XmlElement, so elt must contain only element
            // children.
            foreach(XmlElement child in elt.ChildNodes) {
                // Every case label is a literal and therefore interned, so a matching name is
                // always found. Any other name yields null or a non-matching string, and that
                // child is skipped.
                switch(String.IsInterned(child.Name)) {
                    case "Font":
                        result.Font = (Font)XmlFormatter.Extract(child, typeof(Font));
                        break;
                    case "TextColor":
                        result.TextColor = (Color)XmlFormatter.Extract(child, typeof(Color));
                        break;
                    case "TextStyle":
                        result.TextStyle = (TextStyle)XmlFormatter.Extract(child, typeof(TextStyle));
                        break;
                    case "Align":
                        result.Align = (Align)XmlFormatter.Extract(child, typeof(Align));
                        break;
                    case "ImageAlign":
                        result.ImageAlign = (ImageAlign)XmlFormatter.Extract(child, typeof(ImageAlign));
                        break;
                    case "ImageScale":
                        result.ImageScale = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "NumberStyle":
                        result.NumberStyle = (NumberStyle)XmlFormatter.Extract(child, typeof(NumberStyle));
                        break;
                    case "FractDigits":
                        result.FractDigits = (int)XmlFormatter.Extract(child, typeof(int));
                        break;
                }
            }
        }
    }

    public class FullAlignedAttribFormatter : FullAlignFormatter {
        public FullAlignedAttribFormatter() {
            SetType(typeof(FullAlignedAttrib));
        }
        public override void Format(XmlDocument doc, XmlElement node, object obj) {
            // Writes one element named FormatName, with the fields as nested elements and the
            // alias key as an attribute.
            XmlElement child = doc.CreateElement(FormatName);
            node.AppendChild(child);
            FullAlignedAttrib alignable = (FullAlignedAttrib)obj;
            FormatAlignable(doc, child, alignable);
            IAliasLeaf aliasSettable = (IAliasLeaf)obj;
            if(aliasSettable != null && aliasSettable.AliasKey != null && aliasSettable.AliasKey.Length > 0) {
                child.SetAttribute("AliasKey", aliasSettable.AliasKey);
            }
        }
        public override object Parse(XmlElement elt) {
            FullAlignedAttrib result = new FullAlignedAttrib();
            ParseAlignable(elt, result);
            // GetAttribute returns an empty string when the attribute is missing, so only a
            // non-empty key is applied.
            string aliasKey = elt.GetAttribute("AliasKey");
            if(aliasKey != null && aliasKey.Length > 0) {
                IAliasLeaf asl = result;
                asl.AliasKey = aliasKey;
            }
            return result;
        }
    }

    public class AlignedAttribFormatter : XmlFormatterAbstr {
        public AlignedAttribFormatter() {
            SetType(typeof(AlignedAttrib));
        }
        public override void Format(XmlDocument doc, XmlElement node, object obj) {
            AlignedAttrib alignible = (AlignedAttrib)obj;
            XmlElement child = doc.CreateElement(FormatName);
            node.AppendChild(child);
            // Align is written as its enum name. Parse reads it back with Enum.Parse, which is
            // case-sensitive and throws on unknown names. A missing attribute keeps the default.
            child.SetAttribute("Align", alignible.Align.ToString());
        }
        public override object Parse(XmlElement elt) {
            AlignedAttrib result = new AlignedAttrib();
            string a = elt.GetAttribute("Align");
            if(a != null && a.Length > 0) {
                result.Align = (Align)Enum.Parse(typeof(Align), a);
            }
            return result;
        }
    }

    public class AlignedAliasFormatter : AlignedAttribFormatter {
        public AlignedAliasFormatter() {
            SetType(typeof(AlignedAlias));
        }
        public override void Format(XmlDocument doc, XmlElement node, object obj) {
            base.Format(doc, node, obj);
            // base.Format appended its element last, so LastChild is that element.
            XmlElement child = (XmlElement)node.LastChild;
            IAliasLeaf asl = (IAliasLeaf)obj;
            if(asl.AliasKey != null && asl.AliasKey.Length > 0) {
                child.SetAttribute("AliasKey", asl.AliasKey);
            }
        }
        public override object Parse(XmlElement elt) {
            AlignedAlias result = new AlignedAlias();
            // base.Parse reads Align into a plain AlignedAttrib, which is handed to Set on the
            // alias before the key is applied.
            result.Set((AlignedAttrib)base.Parse(elt));
            string aliasKey = elt.GetAttribute("AliasKey");
            if(aliasKey != null && aliasKey.Length > 0) {
                IAliasLeaf asl = result;
                asl.AliasKey = aliasKey;
            }
            return result;
        }
    }
}
