using System;
using System.Collections;

namespace Drareno.Services
{
	/// <summary>
	/// The registry of services as the services and their registrators see it.
	/// </summary>
	public interface IServiceRegistry
	{
		RegistryState RegistryState { get; }

		int RegisterService(Type type, Object service);
		int UnregisterService(Type type, Object service);

		IEnumerable GetServices();
		IEnumerable GetServices(Type type);
		IEnumerable GetImplementingServices(Type type);

		Object GetService(int id);
		Object GetService(Type type);
	}
}
