/*
 * Contract for an object that writes itself to XML and reads itself back, from a file or a stream.
 */
using System.IO;

namespace Drareno.Services.Serial
{
    /// <summary>
    /// Summary description for IXmlSerializable.
    /// </summary>
    public interface IXmlSerializable
    {
        void ExportToXml(string file);
        void ExportToXml(Stream stream);

        void ImportFromXml(string file);
        void ImportFromXml(Stream stream);
    }
}
