namespace Drareno.Services
{
	/// <summary>
	/// Registers the services of one module at the registry, and takes them out again.
	/// </summary>
	public interface IServiceRegistrator : IService
	{
		bool Registered { get; }

		void RegisterServices(IServiceRegistry registry);
		void UnregisterServices(IServiceRegistry registry);
	}
}
