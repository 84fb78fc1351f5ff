using System;
using System.Xml;
using System.IO;
using System.Text;

namespace Drareno.Xml
{
	public class XmlBinaryFormatter
	{
		internal static readonly int BUFFER_SIZE = 512;

		private static XmlBinaryFormatter inst = new XmlBinaryFormatter();

		private XmlBinaryFormatter()
		{
		}

		/// <summary>
		/// Outputs a stream as formated binary data using Base64 encoding
		/// </summary>
		public static void FormatToStream(XmlElement elt, Stream stream)
		{
			// Ensure that this stream is at the beginning!
			stream.Position = 0;

			// Create buffers and Reader
			BinaryReader reader = new BinaryReader(stream);
			byte[] buffer = new byte[BUFFER_SIZE];
			StringBuilder builder = new StringBuilder(BUFFER_SIZE);

			// Retrieve level of this Tag
			XmlNode node = elt.ParentNode;
			string indent = "";
			while (node.ParentNode != null)
			{
				indent += "  ";
				node = node.ParentNode;
			}

			// Prepare format
			string prefix	= "\n  " + indent + "\"";
			string postfix	= "\"";

			// Read chunks from stream and append them as formated strings to builder
			try
			{
				int readBytes = 0;
				do
				{
					readBytes = reader.Read( buffer, 0, BUFFER_SIZE);
					builder.Append( prefix);
					builder.Append( 
						Convert.ToBase64String(buffer, 0, readBytes));
					builder.Append( postfix);
				} 
				while( BUFFER_SIZE <= readBytes);
			}
			catch( EndOfStreamException)
			{ }
			reader.Close();

			// Close formating
			builder.Append("\n");
			builder.Append( indent);

			// Store formated string to xml 
			elt.InnerText = builder.ToString();
		}

		public static Stream ParseToStream(XmlElement elt)
		{
			string data = elt.InnerText;
			if (data != null && data.Length > 0)
			{
				MemoryStream memStream = new MemoryStream();

				int startIndex = 0;
				int	endIndex = 0;
				while ( startIndex >= 0)
				{
					startIndex = data.IndexOf( '"', startIndex);
					endIndex = data.IndexOf( '"', startIndex + 1);
					if (endIndex < 0)
						break;

					if (startIndex >= 0 && endIndex >= 0)
					{
						string formated = data.Substring( startIndex + 1, endIndex - startIndex - 1);
						byte[] buffer = Convert.FromBase64String(formated);
						memStream.Write( buffer, 0, buffer.Length);
						startIndex = endIndex + 1;
					}				
				}

				memStream.Position = 0;
				return memStream;
			}

			return null;
		}
	}
}
