namespace Drareno.Services.Persistence
{
	/// <summary>
	/// Base hive of an IRegistryService; the order is the one of RegKeyService's key arrays.
	/// </summary>
	public enum BaseKey
	{
		ClassesRoot,
		CurrentUser,
		LocalMachine,
		Users,
		CurrentConfig
	}
}
