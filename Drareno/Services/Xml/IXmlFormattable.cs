namespace Drareno.Services.Xml
{
	/// <summary>
	/// Description of IXmlFormattable.
	/// </summary>
	public interface IXmlFormattable
	{
		/// <summary>
		/// Implementers report their attribute names as a string array.
		/// </summary>
		string[] GetAttributeNames();
		void Init();
	}
}
