/*
 * Adds a current language and language-specific import overloads to an object that serializes
 * itself as XML.
 */
using System.IO;

namespace Drareno.Services.Serial
{
    /// <summary>
    /// Summary description for ILocalizedXmlSerializable.
    /// </summary>
    public interface ILocalizedXmlSerializable : IXmlSerializable
    {
        string Language { get; set; }
        void ImportFromXml(string file, string lang);
        void ImportFromXml(Stream stream, string lang);
    }
}
