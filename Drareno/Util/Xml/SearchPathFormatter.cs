/*
 * Sets the generic XML formatter base to the SearchPath type.
 */
using Drareno.Xml.Formatter;

namespace Drareno.Util.Xml {
    public class SearchPathFormatter : XmlGenericFormatterAbstr {

        public SearchPathFormatter() {
            SetType(typeof(SearchPath));
        }
    }
}
