using Drareno.Serialization;
using Drareno.Xml.Util;
using Drareno.Xml.Formatter;
using Drareno.Xml.IO;

namespace Drareno.Util.Xml {
    /// <summary>
    /// Generic XML formatter bound to the SearchPath type.
    /// </summary>
    public class SearchPathFormatter : XmlGenericFormatterAbstr {

        public SearchPathFormatter() {
            SetType(typeof(SearchPath));
        }
    }
}
