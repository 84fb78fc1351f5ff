/*
 * Each call builds its own streams, so calls share no state. Compressing writes through a
 * DeflaterOutputStream into a MemoryStream, and unzipping copies an InflaterInputStream into a
 * fresh MemoryStream. CompressZip and UncompressZip only forward to Zip and UnzipToString.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace DrareNo.Zip
{
    /// <summary>
    /// Compresses strings and byte arrays into deflate (zlib) streams and back; the plot service
    /// unzips HPGL and alias buffers with it. Strings travel as UTF-8.
    /// </summary>
    public class ZipUtil
    {
        /// <summary>
        /// level goes to the Deflater: 0 (stored) up to 9 (smallest), or -1 for its default.
        /// </summary>
        public static byte[] Zip(byte[] data, int level)
        {
            MemoryStream ms = new MemoryStream();
            DeflaterOutputStream zip = new DeflaterOutputStream(ms, new Deflater(level));
            zip.Write(data, 0, data.Length);
            // Close writes the last deflate block and also closes ms; ToArray is read afterwards
            // because a closed MemoryStream still returns its bytes.
            zip.Close();
            return ms.ToArray();
        }

        public static byte[] Zip(string text, int level)
        {
            return Zip(Encoding.UTF8.GetBytes(text), level);
        }

        public static byte[] CompressZip(string text, int level)
        {
            return Zip(text, level);
        }

        public static byte[] UnzipToBytes(byte[] data)
        {
            // The input must carry a zlib header, as Zip's output does; raw deflate or gzip data
            // is not accepted.
            InflaterInputStream unzip = new InflaterInputStream(new MemoryStream(data));
            MemoryStream ms = new MemoryStream();
            unzip.CopyTo(ms);
            unzip.Close();
            return ms.ToArray();
        }

        public static string UnzipToString(byte[] data)
        {
            return Encoding.UTF8.GetString(UnzipToBytes(data));
        }

        public static string UncompressZip(byte[] data)
        {
            return UnzipToString(data);
        }
    }
}
