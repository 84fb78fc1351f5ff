/*
 * Registers the page viewer singleton with a service registry under IPageHandler, and unregisters
 * it again. A static field remembers the registered handler, so repeated registration is skipped
 * and Registered can report the state. The static helpers show message boxes for functions that
 * are not implemented or not available.
 */
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Services.Pages;

using Drareno.PageViewer;

namespace Drareno.Services
{
  public class ViewerRegistrator : IServiceRegistrator
  {
    static IPageHandler _pageViewer = null;


    internal static void NotImplemented(string name)
    {
      MessageBox.Show("Function: \"" + name + "\"", "Function not implemented",
        MessageBoxButtons.OK);
    }

    internal static void NotAvailable(string name)
    {
      MessageBox.Show("Function not available", name,
        MessageBoxButtons.OK);
    }

    internal static void NotAvailable(string name, string note)
    {
      MessageBox.Show("Function not available: " + note, name,
        MessageBoxButtons.OK);
    }


    public ViewerRegistrator()
    {
    }

    public bool Registered
    {
      get
      {
        return (_pageViewer != null);
      }
    }

    public void RegisterServices(IServiceRegistry registry)
    {
      lock (this)
      {
        // Only the first call registers; later calls do nothing until UnregisterServices clears
        // the field.
        if (_pageViewer == null)
        {
          Logger.LogInfo(this, "RegisterServices", 
            "Register PageViewer at ServiceRegistry");
          
          // Create instance of all services provided by this module 
          _pageViewer = Drareno.PageViewer.PageViewer.Instance;

          // Register these services so that the application can get a reference to them
          registry.RegisterService(typeof(IPageHandler), _pageViewer);
        }
      }
    }

    public void UnregisterServices(IServiceRegistry registry)
    {
      lock (this)
      {
        if (_pageViewer != null)
        {
          Logger.LogInfo(this, "UnregisterServices", 
            "Unregister PageViewer at ServiceRegistry");
          
          // The same handler object that was registered is passed back for removal.
          registry.UnregisterService(typeof(IPageHandler), _pageViewer);
          // Clearing the field makes Registered false and lets a later RegisterServices register
          // the handler again.
          _pageViewer = null;
        }
      }
    }
  }
}
