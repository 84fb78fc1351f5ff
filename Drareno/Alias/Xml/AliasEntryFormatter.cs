using Drareno.Alias;
using Drareno.Xml.Formatter;

namespace Drareno.Alias.Xml
{
	/// <summary>
	/// Summary description for AliasEntryFormatter.
	/// </summary>
	public class AliasEntryFormatter : XmlGenericFormatterAbstr
	{
		/// <summary>
		/// Registers AliasEntry with the generic formatter, which handles its properties with no
		/// custom code here.
		/// </summary>
		public AliasEntryFormatter() : base()
		{
			SetType(typeof(AliasEntry));
		}
	}
}
