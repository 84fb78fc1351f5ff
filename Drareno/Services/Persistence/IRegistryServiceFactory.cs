namespace Drareno.Services.Persistence
{
	/// <summary>
	/// Hands out the IRegistryService of a hive.
	/// </summary>
	public interface IRegistryServiceFactory : IService
	{
		IRegistryService CreateRegistryService(BaseKey key);
	}
}
