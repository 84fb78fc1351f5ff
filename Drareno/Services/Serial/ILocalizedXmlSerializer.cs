/*
 * Extends the XML serializer contract with a current language. It adds queries for which languages
 * a file, stream or parsed document offers, and imports into an existing object for one chosen
 * language.
 */
using System.Xml;
using System.IO;

namespace Drareno.Services.Serial
{
    /// <summary>
    /// Summary description for ILocalizedXmlSerializer.
    /// </summary>
    public interface ILocalizedXmlSerializer : IXmlSerializer
    {
        string Language { get; set; }

		string[] GetSupportedLanguages(string file);
		string[] GetSupportedLanguages(Stream stream);
		string[] GetSupportedLanguages(XmlDocument doc);

        void ImportFromXml(object obj, XmlDocument doc, string lang);
        void ImportFromXml(object obj, string file, string lang);
        void ImportFromXml(object obj, Stream stream, string lang);

    }
}
