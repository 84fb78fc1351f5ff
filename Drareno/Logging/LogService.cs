/*
 * Keeps a single log service in a static field that the static Log methods forward to. If no
 * instance exists, those methods fall back to the console only when LOG_CONSOLE is set. The
 * instance is created lazily through ApplicationStarter and StartApp, and it registers itself in
 * its constructor. Its ILogService methods hand each entry to the LogView created in CreateView.
 * Destroy stops the view's logging and clears the instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Services;
using Drareno.Services.Log;

namespace Drareno.Logging
{
	internal class LogService : ApplicationBase, ILogService
	{

		internal static ILogService Instance
		{
			get 
			{
				// Locking on the type keeps concurrent first calls from starting the service
				// twice. The result is whatever _instance holds once the starter returns.
				lock(typeof(LogService)) 
				{
					if(_instance == null)
						new ApplicationStarter("LogService", new ApplicationInit(StartApp));
					return _instance;
				}	
			}
		}
		
		private static void StartApp() 
		{
			// The result is not stored here because the constructor itself assigns _instance.
			new LogService();
		}

		/// <summary>
		/// XmlFacade.RegisterLogger hands the logger of the XML classes in here. They log through
		/// the static methods of this class, so only a LogService is taken as the instance.
		/// </summary>
		internal static void Init(object logger)
		{
			LogService service = logger as LogService;
			if(service != null)
				_instance = service;
		}

		internal static void Destroy()
		{
			// The instance is cleared only when a view exists; without a view, _instance stays
			// set.
			if(_instance != null && _instance._view != null)
			{
				_instance._view.StopLogging();
				_instance = null;
			}
		}

		public static void Log(LogLevel level, object sender, string method, string message, Exception exception)
		{
			// The field is read once into a local, so the null check and the call use the same
			// reference even if Destroy clears the field in between.
			ILogService i = _instance;
			if(i!=null)
				i.Log(level, sender, method, message, exception);
		}

		public static void LogError(object sender, string method, string message, Exception exception)
		{
			ILogService i = _instance;
			if(i!=null)
				i.Log(LogLevel.Error, sender, method, message, exception);
			else if(LOG_CONSOLE)
			{
				// For a sender of type Foo, method "Bar" and message "x", this prints "[Foo.Bar]
				// Error: x".
				Console.WriteLine("[" + ((sender!=null) ? sender.GetType().Name + "." : "") +
					method + "] Error: " + message +
					((exception != null) ? " - caught: " + exception.Message : ""));
				if(exception != null)
					Console.WriteLine(exception.StackTrace.ToString());
			}
		}

		public static void LogWarning(object sender, string method, string message)
		{
			ILogService i = _instance;
			if(i!=null)
				i.Log(LogLevel.Warning, sender, method, message, null);
			else if(LOG_CONSOLE)
				Console.WriteLine("[" + ((sender!=null) ? sender.GetType().Name + "." : "") +
					method + "] Warning: " + message);
		}

		public static void LogInfo(object sender, string method, string message)
		{
			ILogService i = _instance;
			if(i!=null)
				i.Log(LogLevel.Info, sender, method, message, null);
			else if(LOG_CONSOLE)
				Console.WriteLine("[" + ((sender!=null) ? sender.GetType().Name + "." : "") +
					method + "] Info: " + message);
		}

		public static void LogDebug(object sender, string method, string message)
		{
			ILogService i = _instance;
			if(i!=null)
				i.Log(LogLevel.Debug, sender, method, message, null);
			else if(LOG_CONSOLE)
				Console.WriteLine("[" + ((sender!=null) ? sender.GetType().Name + "." : "") +
					method + "] Debug: " + message);
		}

		/// <summary>
		/// With this false, every console fallback branch is off, and messages logged before an
		/// instance exists are dropped.
		/// </summary>
		private static readonly bool LOG_CONSOLE = false;
		private static LogService _instance = null;

		private LogService(): base()
		{
			_instance = this;
		}

		protected override ServiceView	CreateView()
		{
			_view = new LogView();	
			return _view;
		}
	
		protected override void Stop()
		{	
		}

		#region ILogService Members
	
		void ILogService.Log(LogLevel level, object sender, string method, string message, Exception exception) 
		{
			// Relies on CreateView having set _view before any entry arrives.
			_view.Log(level, sender, method, message, exception);
		}

		void ILogService.LogError(object sender, string method, string message, Exception exception)
		{
			// This calls the static Log, which dispatches through _instance rather than through
			// this object directly.
			Log(LogLevel.Error, sender, method, message, exception);
		}

		void ILogService.LogWarning(object sender, string method, string message)
		{
			Log(LogLevel.Warning, sender, method, message, null);
		}

		void ILogService.LogInfo(object sender, string method, string message)
		{
			Log(LogLevel.Info, sender, method, message, null);
		}

		void ILogService.LogDebug(object sender, string method, string message)
		{
			Log(LogLevel.Debug, sender, method, message, null);
		}

		IList ILogService.FilterMessages(ILogFilter filter)
		{
			return _view.FilterMessages(filter);
		}

		#endregion


		private LogView _view;
	}
}
