/*
 * Forwards error, warning, debug and info messages to the ILogService held by the ServiceRegistry
 * singleton. The service is looked up on each call until one is found and is then kept. Messages
 * sent while no log service is registered are dropped silently.
 */
using System;

using Drareno.Services;
using Log = Drareno.Services.Log;

namespace Drareno.Services {

  internal class Logger {
  
    /// <summary>
    /// Stays null, and every log call repeats the lookup, until the registry returns a service.
    /// </summary>
    private static Drareno.Services.Log.ILogService _logService = null;
  
    internal static void InitLogService() {
      if (_logService == null) {
        IServiceRegistry registry = ServiceRegistry.GetInstance();
        _logService = (Log.ILogService) registry.GetService(typeof(Log.ILogService));
      }
    }
    
    public static void LogError(Object sender, String method, String message, Exception exc) {
      if (_logService == null) {
        InitLogService();
      }
      if (_logService != null) {
        _logService.LogError(sender, method, message, exc);
      }
    }
    public static void LogWarning(Object sender, String method, String message) {
      if (_logService == null) {
        InitLogService();
      }
      if (_logService != null) {
        _logService.LogWarning(sender, method, message);
      }
    }
    public static void LogDebug(Object sender, String method, String message) {
      if (_logService == null) {
        InitLogService();
      }
      if (_logService != null) {
        _logService.LogDebug(sender, method, message);
      }
    }
    public static void LogInfo(Object sender, String method, String message) {
      if (_logService == null) {
        InitLogService();
      }
      if (_logService != null) {
        _logService.LogInfo(sender, method, message);
      }
    }
    
    private Logger() {
    }
  }
}
