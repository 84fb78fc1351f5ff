/*
 * Runs five fixed files through ZipUtil's compression methods and writes a comparison report to a
 * text file. Each file is read as text, compressed with both CompressZip and Zip using the
 * argument 5, and decompressed again. The two compressed arrays are compared with each other, and
 * both decoded strings are compared with the original. The file is then reread as raw bytes,
 * zipped and unzipped as bytes, and decoded as ASCII for two more checks. Each check prints True
 * or False, and failed checks add hex dumps or a character diff. An exception in one file is
 * logged, and the loop goes on to the next file.
 */
using System;
using System.IO;

namespace DrareNo.Zip
{
	public class MainClass
	{
		public static void Main() 
		{
			string[] file = {
				@"d:\t1",
				@"d:\t2",
				@"d:\t3",
				@"d:\t4",
				@"d:\t5",
			};

			// One writer collects the report for every file in the loop and is flushed and closed
			// only after the loop ends.
			StreamWriter sw = new StreamWriter(@"d:\zipout.txt");

			foreach(string filename in file)
			{
				try
				{
					StreamReader sr = new StreamReader(filename);

					string str = sr.ReadToEnd();

					sr.Close();

					sw.WriteLine();
					// str.Length counts the characters StreamReader decoded, which is not
					// necessarily the file's size in bytes.
					sw.WriteLine("Xml Document: " + filename + " (" + str.Length + " Bytes)");
					sw.WriteLine("------------------------------------------------------------");

					byte[] buffer = ZipUtil.CompressZip(str, 5);
					string dec    = ZipUtil.UncompressZip(buffer);

					byte[] z = ZipUtil.Zip(str, 5);
					string x = ZipUtil.UnzipToString(z);

					bool eq0 = buffer.Length == z.Length;

					// Each comparison loop stops at the first mismatch because its flag becomes
					// false and ends the loop condition. A length mismatch skips the loop
					// entirely.
					for (int i = 0; eq0 && i < buffer.Length; i++)
					{
						eq0 = buffer[i] == z[i];
					}

					bool eq1 = str.Length == x.Length;

					for (int i = 0; eq1 && i < str.Length; i++)
					{
						eq1 = str[i] == x[i];
					}

					bool eq2 = str.Length == dec.Length;

					for (int i = 0; eq2 && i < str.Length; i++)
					{
						eq2 = str[i] == dec[i];
					}

					/*
					 * byte[], string, ...
					 */

					FileStream f1 = new FileStream(filename, FileMode.Open);

					// Reading raw bytes lets eq3 test the byte round trip independently of any
					// text decoding.
					byte[] tmp = new byte[f1.Length];

					 f1.Read(tmp, 0, (int) f1.Length);

					 f1.Close();

					byte[] enc = ZipUtil.Zip(tmp, 5);
					// dc0 starts empty so the checks below still run if UnzipToBytes throws. For a
					// non-empty file, eq3 is then false because the lengths differ.
					byte[] dc0 = new byte[0];
					
					try
					{ 
						dc0 = ZipUtil.UnzipToBytes(enc);
					}
					catch(Exception e)
					{
						sw.WriteLine();
						sw.WriteLine("(1) ---> " + e.Message + "\n\n" + e.StackTrace);
					}

					bool eq3 = tmp.Length == dc0.Length;

					for (int i = 0; eq3 && i < tmp.Length; i++)
					{
						eq3 = tmp[i] == dc0[i];
					}

					string csv = "";

					try
					{
						// ASCII decoding turns each byte into one character and replaces bytes
						// above 0x7F with '?'. So eq4 holds only for pure ASCII content that
						// StreamReader decoded character for character.
						csv = System.Text.Encoding.ASCII.GetString(dc0);
					}
					catch(Exception e)
					{
						sw.WriteLine();
						sw.WriteLine("(2) ---> " + e.Message + "\n\n" + e.StackTrace);
					}

					bool eq4 = csv != null && csv.Length == str.Length;

					for (int i = 0; eq4 && i < str.Length; i++)
					{
						eq4 = csv[i] == str[i];
					}

					sw.WriteLine("Compare 'CompressZip' with 'Zip' methods........: " + eq0);
					sw.WriteLine("Compare 'Unzip' with original string............: " + eq1);
					sw.WriteLine("Compare 'UncompressZip' with original string....: " + eq2);
					sw.WriteLine("Compare 'UnzipToBytes' with original byte array.: " + eq3);
					sw.WriteLine("Compare 'UnzipToString' with original byte array: " + eq4);

					// Dumps for the string-based methods appear only when one of the first three
					// checks fails. Text is cut to its first 256 characters.
					if (!eq0 || !eq1 || !eq2)
					{
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine(str.Substring(0, Math.Min(256, str.Length)));
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("(1) Compressed: (" + buffer.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");
					
						int crlf = 0;

						foreach (byte b in buffer)
						{
							sw.Write("{0:x2} ",b);

							// crlf counts the bytes written and breaks the line after every 20th
							// byte. For example, 45 bytes give two full lines and a third line of
							// 5.
							if ((++crlf % 20) == 0)
							{
								sw.WriteLine();
							}
						}

						sw.WriteLine();
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("Zipped: (" + z.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");

						crlf = 0;

						foreach (byte b in z)
						{
							sw.Write("{0:x2} ",b);

							if ((++crlf % 20) == 0)
							{
								sw.WriteLine();
							}
						}

						sw.WriteLine();
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("Unzipped: (" + x.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine(x.Substring(0, Math.Min(256, x.Length)));
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("Uncompressed: (" + dec.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine(dec.Substring(0, Math.Min(256, dec.Length)));
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine();
					}

					if(!eq3)
					{
						sw.WriteLine("(4) Bytes: (" + tmp.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");
					
						int crlf = 0;

						foreach (byte b in tmp)
						{
							sw.Write("{0:x2} ",b);

							if ((++crlf % 20) == 0)
							{
								sw.WriteLine();
							}
						}

						sw.WriteLine();
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("EncBytes: (" + enc.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");

						crlf = 0;

						foreach (byte b in enc)
						{
							sw.Write("{0:x2} ",b);

							if ((++crlf % 20) == 0)
							{
								sw.WriteLine();
							}
						}

						sw.WriteLine();
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("DecBytes: (" + dc0.Length + " Bytes)");
						sw.WriteLine("------------------------------------------------------------");

						crlf = 0;

						foreach (byte b in dc0)
						{
							sw.Write("{0:x2} ",b);

							if ((++crlf % 20) == 0)
							{
								sw.WriteLine();
							}
						}

						sw.WriteLine();
						sw.WriteLine("------------------------------------------------------------");
					}

					if(!eq4)
					{
						sw.WriteLine("(5) Chars: (" + str.Length + " Char)");
						sw.WriteLine("------------------------------------------------------------");
						sw.WriteLine("Delta: str.Length=" + str.Length + ", dec.Length=" + csv.Length);
						
						// The loop runs to the longer length so that trailing extra characters on
						// either side are listed as well.
						for (int i = 0; i < Math.Max(str.Length, csv.Length); i++)
						{
							// The format "00000 " pads the index to five digits followed by a
							// space, so 42 prints as "00042 ".
							sw.Write(i.ToString("00000 "));

							if (i < Math.Min(str.Length, csv.Length))
							{
								if (str[i] != csv[i])
								{
									sw.WriteLine("{0:x2} --- {1:x2}", (int) str[i],  (int) csv[i]);
								}
							}
							else if (i < csv.Length)
							{
								// Here only csv still has characters left, so the missing original
								// is shown as "??".
								sw.WriteLine("?? --- {0:x2}", (int) csv[i]);
							}
							else
							{
								// Here only str still has characters left, so the missing decoded
								// character is shown as "??".
								sw.WriteLine("{0:x2} --- ??", (int) str[i]);
							}
						}

						sw.WriteLine("------------------------------------------------------------");
					}
				}
				catch(Exception e)
				{
					// Any failure not caught by the inner handlers abandons this file's report
					// after logging the message and stack trace.
					sw.WriteLine();
					sw.WriteLine("---> " + e.Message + "\n\n" + e.StackTrace);
				}
			}

			sw.Flush();
			sw.Close();
		}
	}
}
