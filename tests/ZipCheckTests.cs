using System;
using System.IO;
using DrareNo.Zip;
using Xunit;

namespace Gear.Tests
{
	public class ZipCheckTests
	{
		[Fact]
		public void MainClassReportsEachFileAndGoesOnPastOneItCannotRead()
		{
			string dir = Path.Combine(Path.GetTempPath(), "zipcheck-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string old = Environment.CurrentDirectory;
			try
			{
				// The program's own paths (d:\t1 ... d:\t5, d:\zipout.txt) are relative names here: plain
				// file names, or files in a folder "d:" where MONO_IOMAP turns the backslash into a slash.
				Environment.CurrentDirectory = dir;
				Directory.CreateDirectory("d:");
				File.WriteAllText(@"d:\t1", "Gear report text\r\nline two\r\n");
				File.WriteAllBytes(@"d:\t2", new byte[] { 1, 2, 3, 0, 200, 77 });
				File.WriteAllText(@"d:\t4", "");
				File.WriteAllText(@"d:\t5", new string('a', 2000));
				MainClass.Main();
				string report = File.ReadAllText(@"d:\zipout.txt");

				Assert.Contains(@"Xml Document: d:\t1 (28 Bytes)", report);
				Assert.Contains("Compare 'UnzipToBytes' with original byte array.: True", report);
				Assert.Contains("Compare 'CompressZip' with 'Zip' methods........: True", report);
				// the binary file's bytes above 0x7F come back through ASCII as '?', so only that check fails
				Assert.Contains("Compare 'UnzipToString' with original byte array: False", report);
				Assert.Contains("(5) Chars:", report);
				// d:\t3 is missing: its error is reported and the loop goes on to t4 and t5
				Assert.Matches(@"---> Could not find file .*d:.t3", report);
				Assert.Contains(@"Xml Document: d:\t5 (2000 Bytes)", report);
			}
			finally
			{
				Environment.CurrentDirectory = old;
				Directory.Delete(dir, true);
			}
		}
	}
}
