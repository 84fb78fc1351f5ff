/*
 * A static facade over the log service found in the ServiceRegistry. The first call that finds the
 * service caches it. While it is missing, every log call retries the lookup and drops its message
 * if the lookup still fails.
 */
using System;
using Drareno.Services;
using Drareno.Services.Log;

namespace Drareno.Services
{
	internal class Logger
	{
		private static ILogService _logService = null;

		internal static void InitLogService()
		{
			// Once a service is cached, the registry is not consulted again.
			if (_logService == null)
			{
				IServiceRegistry registry		= ServiceRegistry.GetInstance();
				_logService = (ILogService)registry.GetService(typeof(ILogService));
			}
		}

    public static void LogError(object sender, string method, 
      string message, Exception exc)
		{
			if (_logService == null)
				InitLogService();

			if (_logService != null)
				_logService.LogError(sender, method, message, exc);
		}

    public static void LogWarning(object sender, string method, 
      string message)
		{
			if (_logService == null)
				InitLogService();

			if (_logService != null)
        _logService.LogWarning(sender, method, message);
		}
		
    public static void LogDebug(object sender, string method, 
      string message)
		{
			if (_logService == null)
				InitLogService();
			
			if (_logService != null)
        _logService.LogDebug(sender, method, message);
		}

    public static void LogInfo(object sender, string method, 
      string message)
		{
			if (_logService == null)
				InitLogService();

      if (_logService != null)
        _logService.LogInfo(sender, method, message);
		}

		/// <summary>
		/// Private so the class is used only through its static members.
		/// </summary>
		private Logger()
		{
		}
	}
}
