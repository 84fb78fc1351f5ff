namespace Drareno.Applic
{
	/// <summary>
	/// Base of the settings a service stores as XML; the public fields of a subclass are its
	/// stored values (see Xml.ViewPropsFormatter).
	/// </summary>
	public class ServiceProperties
	{
		public ServiceProperties()
		{
		}
	}
}
