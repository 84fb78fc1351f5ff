/*
 * Alias entries per page number: export to or import from a file, insert from a byte buffer
 * flagged as zipped or not, and set text, number, image or marker entries by key.
 */
namespace Drareno.Services.Plotting
{
	public interface IAliasHandler
	{
		bool ExportAliasEntries(int pageNr, string fileName);
		bool ImportAliasEntries(int pageNr, string fileName);
		bool InsertAliasEntries(int pageNr, byte[] buffer, bool zipped);
		bool SetAliasTextEntry(int pageNr, string key, string text);
		bool SetAliasNumberEntry(int pageNr, string key, string text, float number);
		bool SetAliasImageEntry(int pageNr, string key, string image);
		bool SetAliasMarkerEntry(int pageNr, string key, string marker);
	}
}
