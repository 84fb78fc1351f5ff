/*
 * Gives the printing and drawing code a static logger and registers the plotting services. Logger
 * looks up the ILogService from the ServiceRegistry on first use. While no service is found, log
 * calls do nothing, and the lookup is tried again on the next call. PlottingRegistrator registers
 * the plot, marker and plot attribute services with a given registry. It does so only while its
 * static _plotService is null, so registration happens once across all instances.
 * UnregisterServices removes the three services in reverse order, clears the reference and
 * terminates the PrintDocObserver.
 */
using System;

using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Drawing;
using Drareno.Services.Plotting;
using Drareno.Plotting.Model;
using Drareno.Printing;

namespace Drareno.Services
{
  internal class Logger
  {
    internal static void InitLogService()
    {
      // If no ILogService is registered, or the registered object does not implement it,
      // _logService stays null.
      if (_logService == null)
      {
        // get an registry interface
        IServiceRegistry registry = ServiceRegistry.GetInstance();
        // look up the log service
        _logService = registry.GetService(typeof(Drareno.Services.Log.ILogService)) as Drareno.Services.Log.ILogService;
      }
    }

    public static void LogError(object sender, string method, string message, Exception exc)
    {
      if (null == _logService)
      {
        InitLogService();
      }
      if (null != _logService)
      {
        _logService.LogError(sender, method, message, exc);
      }
    }
    public static void LogWarning(object sender, string method, string message)
    {
      if (null == _logService)
      {
        InitLogService();
      }
      if (null != _logService)
      {
        _logService.LogWarning(sender, method, message);
      }
    }
    public static void LogDebug(object sender, string method, string message)
    {
      if (null == _logService)
      {
        InitLogService();
      }
      if (null != _logService)
      {
        _logService.LogDebug(sender, method, message);
      }
    }
    public static void LogInfo(object sender, string method, string message)
    {
      if (null == _logService)
      {
        InitLogService();
      }
      if (null != _logService)
      {
        _logService.LogInfo(sender, method, message);
      }
    }

    // prevent from creating an instance
    private Logger() { }

    private static Drareno.Services.Log.ILogService _logService = null;
  }

  public class PlottingRegistrator : IServiceRegistrator, IService
  {
    #region IServiceRegistrator implementation

    /// <summary>
    /// Because this field is static, Registered and both guards reflect the state shared by every
    /// PlottingRegistrator instance.
    /// </summary>
    static PlotService _plotService = null;

    public PlottingRegistrator() {}

    public bool Registered
    {
      get { return !(_plotService == null); }
    }

    public void RegisterServices(IServiceRegistry registry)
    {
      lock (this)
      {
        if (_plotService == null)
        {
          Logger.LogInfo(this, "RegisterServices", "Register Plotting Services");

          // register 'PlotService'
          _plotService = (PlotService.Instance as PlotService);
          // The plot service gets its registry before it is registered.
          _plotService.ServiceRegistry = registry;
          registry.RegisterService(typeof(Drareno.Services.Plotting.IPlotService), _plotService);
          // register 'MarkerService'
          registry.RegisterService(typeof(IMarkerService), MarkerContainer.Instance);
          // register 'PlotAttribService'
          registry.RegisterService(typeof(IPlotAttribService), PlotAttribContainer.Instance);
        }
      }
    }

    public void UnregisterServices(IServiceRegistry registry)
    {
      lock (this)
      {
        if (_plotService != null)
        {
          Logger.LogInfo(this, "UnregisterServices", "Unregister Plotting Services");

          // unregister 'PlotAttribContainer'
          registry.UnregisterService(typeof(IPlotAttribService), PlotAttribContainer.Instance);
          // unregister 'MarkerService'
          registry.UnregisterService(typeof(IMarkerService), MarkerContainer.Instance);
          // unregister 'PlotService'
          registry.UnregisterService(typeof(Drareno.Services.Plotting.IPlotService), _plotService);
          // remove reference
          _plotService.ServiceRegistry = null;
          // Clearing the field makes Registered false and allows a later RegisterServices call to
          // run again.
          _plotService = null;
          // cleanup and uninitialise
          PrintDocObserver.Terminate();
        }
      }
    }

    #endregion IServiceRegistrator implementation

  }
}
