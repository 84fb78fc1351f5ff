/*
 * XML formatter for GridInfo that only registers the type through SetType and inherits Format and
 * Parse from XmlGenericFormatterAbstr.
 */
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml 
{
    //---------------------------------------------------------------------
    public class GridInfoFormatter : XmlGenericFormatterAbstr 
    {
        public GridInfoFormatter() 
        {
            SetType(typeof(GridInfo));
        }
    }
}
