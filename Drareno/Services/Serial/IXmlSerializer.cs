/*
 * Contract for a serializer that writes any object to XML as a document, file or stream. It can
 * also fill an existing object back from any of those three sources.
 */
using System.Xml;
using System.IO;

namespace Drareno.Services.Serial
{
    /// <summary>
    /// Summary description for IXmlSerializer.
    /// </summary>
    public interface IXmlSerializer
    {
        int Indent { get; set; }

        int MaxStringWidth { get; set; }

        XmlDocument ExportToXml(object obj);
        void ExportToXml(object obj, string file);
        void ExportToXml(object obj, Stream stream);

        void ImportFromXml(object obj, XmlDocument doc);
        void ImportFromXml(object obj, string file);
        void ImportFromXml(object obj, Stream stream);

    }
}
