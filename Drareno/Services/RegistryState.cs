namespace Drareno.Services
{
	/// <summary>
	/// Life cycle of the ServiceRegistry: Created, Initializing, Started, Terminating, Stopped.
	/// </summary>
	public enum RegistryState
	{
		Created,
		Initializing,
		Started,
		Terminating,
		Stopped
	}
}
