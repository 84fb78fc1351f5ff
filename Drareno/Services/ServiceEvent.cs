namespace Drareno.Services
{
	/// <summary>
	/// Handler of the RegistryEvents.
	/// </summary>
	public delegate void ServiceEvent(object source, ServiceEventArgs args);
}
