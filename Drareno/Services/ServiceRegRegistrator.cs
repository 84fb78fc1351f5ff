/*
 * Registers the log service and the file and registry-key service factories with a registry, and
 * unregisters them in the reverse order. A static flag shared by all instances, guarded by a lock
 * on the type, turns repeated calls into no-ops.
 */
using System.Windows.Forms;

using Drareno.Resources;
using Drareno.Services.Log;
using Drareno.Services.Persistence;
using Drareno.Logging;
using Drareno.Persistence;

namespace Drareno.Services
{
	/// <summary>
	/// 	<c>IServiceRegistrator</c> для <c>ServiceRegistry</c>
	/// </summary>
	public class ServiceRegRegistrator : IServiceRegistrator, IService
	{
		public ServiceRegRegistrator()
		{}
		
		/// <summary>
		/// Static, so every instance shares it: after one instance has registered, RegisterServices
		/// on any instance does nothing until UnregisterServices clears the flag.
		/// </summary>
		private static bool _registered = false;
		public bool Registered { get { return _registered; } }
		
		public void RegisterServices(IServiceRegistry registry)
		{
			lock (typeof(ServiceRegRegistrator))
			{
				if (!_registered)
				{
					// The flag is set before the calls below, so if resource installation or a
					// registration throws, later calls still treat the services as registered.
					_registered = true;
					
					RscUtil.AutoInstall();
						
					registry.RegisterService(typeof(ILogService), LogService.Instance);
					registry.RegisterService(typeof(IFileServiceFactory), FileServiceFactory.Instance);
					registry.RegisterService(typeof(IRegistryServiceFactory), RegKeyServiceFactory.Instance);
				}
			}
		}
		
		public void UnregisterServices(IServiceRegistry registry)
		{
			lock (typeof(ServiceRegRegistrator))
			{
				if (_registered)
				{
					_registered = false;
						
					registry.UnregisterService(typeof(IRegistryServiceFactory), RegKeyServiceFactory.Instance);
					registry.UnregisterService(typeof(IFileServiceFactory), FileServiceFactory.Instance);
					registry.UnregisterService(typeof(ILogService), LogService.Instance);
				}
			}
		}
	}
}
