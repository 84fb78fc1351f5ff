using System;
using System.Threading;
using System.Windows.Forms;

namespace Drareno.Applic {
	/// <summary>
	/// Run a Windows Forms UI in another thread, avoiding lockups of the main thread & application.
	/// </summary>
	/// <remarks>
	/// All starters share one UI thread, started with the first starter; the given
	/// ApplicationInit delegate is invoked on that thread, whose message loop runs every view.
	/// </remarks>
	public class ApplicationStarter {
		#region Constructor

		/// <summary>
		/// Defaults to blocking, so the caller returns only after init has run on the UI thread.
		/// </summary>
		public ApplicationStarter(string name, ApplicationInit init)
			: this(name, init, true)
		{
		}

		/// <summary>
		/// Instantiate one starter object: runs init on the shared UI thread, starting that
		/// thread and its message loop first if no starter has yet.
		/// </summary>
		/// <param name="blocking">
		/// <c>true</c>: (default!) the constructor blocks until the
		/// 	ApplicationInit delegate has run on the UI thread.
		///	<c>false</c>:
		///		the constructor returns right after init has been queued to the UI thread.
		/// </param>
		public ApplicationStarter(string name, ApplicationInit init, bool blocking)
		{
			// Mono's X11 driver loses events when several threads pump messages, so every
			// service view runs on one shared STA UI thread.
			lock (typeof(ApplicationStarter)) {
				if (_ui == null) {
					ManualResetEvent ready = new ManualResetEvent(false);
					_ui = new Thread(delegate() { _host = new Control(); IntPtr h = _host.Handle; ready.Set(); Application.Run(); });
					_ui.Name = "Drareno UI";
					_ui.IsBackground = true;
					_ui.SetApartmentState(ApartmentState.STA);
					_ui.Start();
					ready.WaitOne();
				}
			}
			if (Thread.CurrentThread == _ui) init();
			else if (blocking) _host.Invoke(init);
			else _host.BeginInvoke(init);
		}
		static Thread _ui;
		static Control _host;
		private void Run()
		{
			//
			//	Init App:
			//
			ApplicationInit init = _init;
			Debug("Run", init, "init Application");
			// Init runs on the new thread before the event is set, so any window created there
			// belongs to this thread's message loop.
			_init();
			_init = null;	
			// The event only exists in blocking mode; in non-blocking mode nothing waits.
			if (_event != null) {
				Debug("Run", init, "set Event");
				_event.Set();
			}
			
			//
			//	Message Loop
			//
			Debug("Run", init, "start Message Loop");	
			// Exceptions from the message loop are swallowed so the thread ends quietly instead of
			// taking the process down.
			try {
				// Runs without a main form, so the loop continues until Application.ExitThread or
				// Exit is called on this thread.
				Application.Run();
			}
			catch (System.Exception) {
				// do nothing !!
			}
			Debug("Run", init, "Thread terminating.");	
		}
		#endregion Constructor

		#region private/internal

		private void Debug(string m, ApplicationInit i, string s)
		{
		}
		private ManualResetEvent _event;
		private ApplicationInit _init;

#endregion
	}
}
