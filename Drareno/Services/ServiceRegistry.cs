/*
 * Keeps one process-wide registry of services, each stored under an integer id in a sorted list
 * and, for ordinary services, in per-type lists keyed by the registration type. The static
 * constructor prepares XML formatting and logging, then creates the instance, whose constructor
 * registers a ServiceRegRegistrator that in turn registers the log and file services. Registrators
 * take a separate path: registering one stores it, gives it an id and lets it register its own
 * services, and unregistering reverses that. The state moves from Created through Initializing and
 * Started to Terminating and Stopped, with events raised through RegistryEvents.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Windows.Forms;

using Drareno.Services.Persistence;
using Drareno.Services.Log;
using Drareno.Xml;
using Drareno.Persistence;
using Drareno.Resources;
using Drareno.RegEditor;
using Drareno.Logging;

namespace Drareno.Services
{
	/// <summary>
	///		ServiceRegistry для среднего тира.
	/// </summary>
	public class ServiceRegistry : IServiceRegistry, System.IServiceProvider
	{
		#region - Статический код -
		/// <summary>
		/// Because this is false, RestoreRegistrators never opens the file; it logs that the file
		/// is ignored and reports that defaults apply.
		/// </summary>
		private static readonly bool RESTORE_FROM_FILE = false;
		private static readonly String REG_FILE  = "ServiceRegistry.reg";
		/// <summary>
		/// Assigned at the start of the private constructor, before any registration runs, not
		/// after construction returns.
		/// </summary>
		private static ServiceRegistry _instance = null;
		
		#region Код начальной инициализации
		/// <summary>
		/// Runs before the type is first used; it sets up the XML formatters with the common
		/// directory and hooks the log service into XmlFacade before the instance is built.
		/// </summary>
		static ServiceRegistry()
		{
			Drareno.Xml.XmlFormatterRegistry.Init(FileServiceFactory.Instance.CommonDirectory);
			XmlFacade.RegisterLogger(LogService.Instance);
			
			GetInstance();
		}
		#endregion

		/// <summary>
		/// 	Запустить/повторно получить ServiceRegistry.
		/// </summary>
		/// <returns>
		/// 	<c>ServiceRegistry</c>, проинциализированный на <c> RESTORE_FROM_FILE</c>
		/// </returns>
		public static IServiceRegistry GetInstance()
		{
			// When no instance exists yet, Run builds one under the type lock; the constructor
			// stores itself in _instance, so the returned value comes from there.
			if (_instance == null)
			{
				lock(typeof(ServiceRegistry))
				{
					Run();
				}
			}
			
			return _instance;
		}
		
		
		/// <summary>
		/// 	Запустить ServiceRegistry.
		/// </summary>
		/// <remarks>
		/// 	Бессмысленно вызывать после вызова <c>GetInstance</c>.
		/// </remarks>
		private static void Run()
		{
			// The result is not kept here because the constructor assigns _instance itself.
			new ServiceRegistry();
		}
		
		/// <summary>
		/// 	Завершить работу ServiceRegistry.
		/// </summary>
		/// <remarks>
		/// 	Завершение будет посылаться ВСЕМ.
		/// </remarks>
		public static void Exit()
		{
			// Shutdown is queued to the service windows' shared UI thread, so their Stop and
			// Application.Exit act on the thread that runs them; the caller blocks here for at most
			// 10000 ms and returns early when InvokeExit pulses.
			new Drareno.Applic.ApplicationStarter("Exit", delegate { InvokeExit(null); }, false);
			// Monitor.Wait releases the type lock while waiting, which lets InvokeExit take the
			// lock in order to pulse.
			lock(typeof(ServiceRegistry))
			{
				Monitor.Wait(typeof(ServiceRegistry), 10000);
			}
		}
		
		/// <summary>
		/// 	Завершить работу системы.
		/// </summary>
		private static void InvokeExit(object state)
		{
			// Terminate does nothing unless the registry is Started, so a second exit skips the
			// unregistering but still raises Shutdown and exits the application.
			_instance.Terminate();
			
			try
			{
				RegistryEvents.TriggerShutdown(_instance);
				System.Windows.Forms.Application.Exit();
			}
			catch(Exception)
			{
				// Ignore anything
			}
			
			lock(typeof(ServiceRegistry))
			{
				Monitor.PulseAll(typeof(ServiceRegistry));
			}
		}
		#endregion
		
		/// <summary>
		/// Keyed by service id in ascending order; holds the entries of both ordinary services and
		/// registrators.
		/// </summary>
		private SortedList _servicesById;
		/// <summary>
		/// Maps a registration type to an ArrayList of entries in registration order; registrators
		/// are never added here, so GetServices(typeof(IServiceRegistrator)) yields none of them.
		/// </summary>
		private Hashtable _servicesByType;
		private ArrayList _registrators;
		/// <summary>
		/// Ids come from this counter and are never reused, even after a service is unregistered.
		/// </summary>
		private int _nextServiceId;
		private IFileService _fileService;
		
		private RegistryState _state = RegistryState.Created;
		
		private ServiceRegistry()
		{
			_instance = this;
			
			// Routes unhandled Windows Forms thread exceptions to the log.
			System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(OnThreadException);
			
			_servicesByType = new Hashtable();
			_servicesById   = new SortedList();
			_registrators   = new ArrayList();
			_nextServiceId  = 0;
			
			// Used by SaveRegistrators and RestoreRegistrators to reach REG_FILE.
			_fileService = FileServiceFactory.Instance.CreateCommonFileService(this);
			
			InitRegistry();
		}
		
		#region IServiceRegustry members
		public RegistryState RegistryState { get { return _state; } }
		#endregion
		
		/// <summary>
		/// One registration: the type it was registered under, the service object and its id; the
		/// same entry object is shared by both lookup collections.
		/// </summary>
		internal class ServiceEntry
		{
			public Type Type;
			public Object Service;
			public int Id;
			
			public ServiceEntry(Type type, Object service, int id)
			{
				this.Type    = type;
				this.Service = service;
				this.Id      = id;
			}
		}
	
		/// <summary>
		/// Exposes the raw sorted list, so enumerating it yields DictionaryEntry pairs of id and
		/// ServiceEntry rather than services.
		/// </summary>
		internal IEnumerable ServiceEntries { get { return _servicesById; } }
		
		internal IEnumerable ServiceRegistrators { get { return _registrators; } }
		
		internal int NextServiceId { get{ return _nextServiceId; } }
		
		private void InitRegistry()
		{
			// Registered while the state is still Created, so SaveRegistrators writes nothing; on
			// a first run this registrator then registers the log service and the two factories.
			RegisterService(typeof(IServiceRegistrator), new ServiceRegRegistrator());
			
			// Moves the state to Initializing and then Started; the returned flag tells
			// RegEditor.Init whether defaults apply, and with the file restore switched off it is
			// true.
			bool defaults = RestoreRegistrators();
			
			RegEditor.RegEditor.Init(this, defaults);
		}
		
		private void Terminate()
		{
			// Only a Started registry is torn down; in any other state the call does nothing.
			if (_state == RegistryState.Started)
			{
				lock (this)
				{
					SetState(RegistryState.Terminating);
					
					// Runs while the state is Terminating, which RegisterService rejects but
					// UnregisterService still accepts, so registrators can remove their services
					// here.
					foreach (IServiceRegistrator reg in _registrators)
						reg.UnregisterServices(this);
					
					SetState(RegistryState.Stopped);
					
					// Cleared after the state becomes Stopped; from then on every register or
					// unregister call throws InvalidOperationException.
					_registrators.Clear();
					_servicesById.Clear();
					_servicesByType.Clear();
					
					LogService.Destroy();
				}
			}
		}
		
		
		private void OnThreadException(Object source, ThreadExceptionEventArgs args)
		{
			LogService.LogError(this, "OnThreadException", "Source: " + (source == null ? "null" : source.GetType().ToString()), args.Exception);
		}
		private void SetState(RegistryState state)
		{
			RegistryState prevState = _state;
			_state = state;
			
			// Only two transitions raise RegistryStateChanged, Initializing to Started and Started
			// to Terminating; every change, including to Stopped, is still logged.
			if (prevState == RegistryState.Initializing && _state == RegistryState.Started)
			{
				RegistryEvents.TriggerRegistryStateChanged(this, ServiceEventArgs.OpCode.RegistryInitialized);
			}
			else if (prevState == RegistryState.Started && _state == RegistryState.Terminating)
			{
				RegistryEvents.TriggerRegistryStateChanged(this, ServiceEventArgs.OpCode.RegistryTerminating);
			}
			
			LogService.LogInfo(this, "SetState", "RegistryState changed: from '" + prevState + "' to '" + _state + "'");
		}
		
		
		private void SaveRegistrators()
		{
			// Достаточно только thread-safety
			lock (this)
			{
				// Nothing is written while the registry is still being constructed, so registering
				// the built-in registrator never triggers a save.
				if (_state != RegistryState.Created)
				{
					Stream s = null;
					try
					{
						s = _fileService.GetOutputStream(REG_FILE);
						
						// The whole registrator list is serialized on each call.
						if (s != null)
							XmlFacade.Format(_registrators, s);
						else
							LogService.LogError(this, "SaveRegistrators", "Unable to store the Registry: creation of output stream failed!", null);
					}
					catch (Exception e)
					{
						// Failures are logged and swallowed so that a failed write does not abort
						// the registration that triggered it.
						LogService.LogError(this, "SaveRegistrators", "Unable to store the Registry", e);
					}
					finally
					{
						if (s != null)
						{
							s.Flush();
							s.Close();
							s = null;
						}
					}
				}
			}
		}
		
		private bool RestoreRegistrators()
		{
			bool userDefaults = false;
			Stream s;
			ArrayList list;
			
			lock (this)
			{
				SetState(RegistryState.Initializing);
				
				if (RESTORE_FROM_FILE)
				{
					s = _fileService.GetInputStream(REG_FILE);
					
					if (s != null)
					{
						LogService.LogInfo(this, "RestoreRegistrators", "Restoring the RegistryFile...");
						
						list = null;
						try
						{
							list = (ArrayList)XmlFacade.Parse(s);
						}
						catch (Exception e)
						{
							userDefaults = true;
							LogService.LogError(this, "RestoreRegistrators", "Unable to restore the Registry", e);
						}
						finally
						{
							if (s != null)
							{
								s.Flush();
								s.Close();
								s = null;
							}
						}
						
						if (list != null)
						{
							foreach (IServiceRegistrator reg in list)
							{
								// Registrators are matched by runtime type, so a restored one
								// whose class is already present, such as the built-in one, is
								// skipped.
								if (LookupRegistrator(reg) == null)
									RegisterRegistrator(reg);
							}
						}
					}
					else
					{
						userDefaults = true;
						LogService.LogWarning(this, "RestoreRegistrators",
							"RegistryFile '" + REG_FILE + "' not found");
					}
				}
				else
				{
					LogService.LogInfo(this, "RestoreRegistrators",
						"Ignoring the RegistryFile '" + REG_FILE + "'");
					userDefaults = true;
				}
				
				SetState(RegistryState.Started);
			}
			
			return userDefaults;
		}
		
		private void RegisterRegistrator(IServiceRegistrator reg)
		{
			if (reg != null)
			{
				try
				{
					RegisterService(typeof(IServiceRegistrator), reg);
				}
				catch(Exception e)
				{
					LogService.LogError(this,
						"RegisterRegistrators", "Unable to register the ServiceRegistrator '" + reg.GetType().Name + "'!", e);
				}
			}
		}
		/// <summary>
		/// Compares exact runtime types, not references, and returns the stored instance, which may
		/// be a different object from the argument.
		/// </summary>
		private IServiceRegistrator LookupRegistrator(IServiceRegistrator reg)
		{
			foreach (IServiceRegistrator reg2 in _registrators)
			{
				if (reg2.GetType() == reg.GetType())
					return reg2;
			}
			
			return null;
		}
		
		
		public int RegisterService(Type type, Object service)
		{
			lock (this)
			{
				 // Registration is refused while Terminating or Stopped, but allowed in Created
				 // and Initializing so that construction can register the built-in services.
				 if (_state == RegistryState.Terminating || _state == RegistryState.Stopped)
				 {
				 	LogService.LogError(this, "RegisterService", "Attempt to access the ServiceRegistry in state '" + _state + "'", null);
				 	throw new InvalidOperationException("ServiceRegistry is not available!");
				 }
				
				if (service == null)
					throw new ArgumentException("Registered service not instantiated");
				
				// Checks the service's runtime type against the registration type; an unrelated
				// pair is logged and rejected with InvalidCastException.
				if (!type.IsAssignableFrom(service.GetType()))
				{
					LogService.LogError(this,
						"RegisterService", "Registered service '" + service.GetType().Name + "' does not "
						+ "implement the type '" + type.Name + "'!", null);
					throw new InvalidCastException("Registered service does not implement the given type");
				}
				
				// hack
				IServiceRegistrator reg = service as IServiceRegistrator;
				
				// Any service that implements IServiceRegistrator, whatever type it is registered
				// under, takes this path: it goes into _registrators and _servicesById only, and
				// no ServiceAdded event is raised for it.
				if (reg != null)
				{
					if (LookupRegistrator(reg) == null)
					{
						// может быть кривоват, т.к. если словим exception - не отрегистрируем
						
						_registrators.Add(reg);
						SaveRegistrators();
						
						// The id is taken before the registrator's RegisterServices runs, so it is
						// lower than the ids of the services it registers; on a first run the
						// built-in registrator gets 0 and its three services get 1, 2 and 3.
						int id = _nextServiceId;
						_nextServiceId++;
						
						ServiceEntry entry = new ServiceEntry(type, service, id);
						_servicesById.Add(id, entry);
						
						// Calls back into RegisterService on the same thread; Monitor locks are
						// reentrant, so holding the lock here does not deadlock.
						reg.RegisterServices(this);
						
						LogService.LogInfo(this,
							"RegisterService", "Registered ServiceRegistrator '" + service.GetType().Name + "'");
						
						return id;
					}
					else
					{
						LogService.LogWarning(this,
						"RegisterService", "ServiceRegistrator '" + service.GetType().Name + "' already registered!");
						// A second registrator of an already registered class returns -1 and adds
						// nothing.
						return -1;
					}
				}
				
				
				int newid = _nextServiceId;
				_nextServiceId++;
				
				ServiceEntry e = new ServiceEntry(type, service, newid);
				_servicesById.Add(newid, e);
				
				// Several services may share one type; GetService(Type) later returns the last one
				// added to this list.
				ArrayList regslist = (ArrayList)_servicesByType[type];
				if (regslist == null)
				{
					regslist = new ArrayList();
					regslist.Add(e);
					_servicesByType.Add(type, regslist);
				}
				else
				{
					regslist.Add(e);
				}
				
				LogService.LogInfo(this,
					"RegisterService", "Registered Service of type '" + type.Name + "'");
				
				RegistryEvents.TiggerServiceAdded(this, type, newid);
				
				return newid;
			}
		}
		/// <summary>
		/// Only a Stopped registry rejects unregistering.
		/// </summary>
		public int UnregisterService(Type type, Object service)
		{
			lock (this)
			{
				if (_state == RegistryState.Stopped)
				{
				 	LogService.LogError(this, "UnregisterService", "Attempt to access the ServiceRegistry in state '" + _state + "'", null);
				 	throw new InvalidOperationException("ServiceRegistry is not available!");
				}
				
				
				// hack
				IServiceRegistrator reg = service as IServiceRegistrator;
				
				if (reg != null)
				{
					// Replaced by the stored instance of the same class, so the argument only
					// selects which registrator to remove.
					reg = LookupRegistrator(reg);
					
					if (reg != null)
					{
						_registrators.Remove(reg);
						SaveRegistrators();
						
						// Removed from the list and saved first, so the nested UnregisterService
						// calls made by its UnregisterServices no longer see it listed.
						reg.UnregisterServices(this);
						
						int id2 = -1;
						// Matches the entry by reference to the passed object, not to the stored
						// registrator; if they differ, no entry is removed and id2 stays -1.
						for (int c = 0;c < _servicesById.Count;c++)
						{
							ServiceEntry e2 = (ServiceEntry)_servicesById.GetByIndex(c);
							if (e2.Service == service)
							{
								id2 = (int)_servicesById.GetKey(c);
								_servicesById.RemoveAt(c);
							break;
							}
						}
						
						LogService.LogInfo(this,
							"UnregisterService", "Unregistered ServiceRegistrator '" + service.GetType().Name + "'");
						RegistryEvents.TiggerServiceRemoved(this, type, id2);
						
						return id2;
					}
					else
					{
						LogService.LogWarning(this,
							"RegisterService", "ServiceRegistrator '" + service.GetType().Name + "' not found!");
						return -1;
					}
				}
				
				ArrayList arr = (ArrayList)_servicesByType[type];
				
				if (arr != null)
				{
					// Scans from the end, so the most recent matching registration is removed
					// first; each call removes only one entry, even if the same object was
					// registered several times.
					for(int c = arr.Count - 1;c >= 0;c--)
					{
						ServiceEntry e = (ServiceEntry)arr[c];
						
						if (e.Type == type && e.Service == service)
						{
							arr.Remove(e);
							
							// Drops the type key once its list is empty, so GetServices(type) then
							// enumerates nothing.
							if (arr.Count < 1)
								_servicesByType.Remove(type);
							
							_servicesById.Remove(e.Id);
							
							LogService.LogInfo(this,
								"UnregisterService", "Unregistered Service of type '" + type.Name + "'");
							RegistryEvents.TiggerServiceRemoved(this, type, e.Id);
							
							return e.Id;
						}
					}
				}
				
				return -1;
			}
		}
		
		/// <summary>
		/// Wraps a collection of ServiceEntry values so that enumeration yields the service
		/// objects; a null collection enumerates as empty.
		/// </summary>
		private class ServiceEnumerable : IEnumerable
		{
			private IEnumerable _en;
			
			internal ServiceEnumerable(IEnumerable en)
			{
				_en = en;
			}
			
			public System.Collections.IEnumerator GetEnumerator()
			{
				return new ServiceEnumerator(_en != null ? _en.GetEnumerator() : null);
			}
		}
	
		private class ServiceEnumerator : IEnumerator
		{
			private IEnumerator _en;
			
			internal ServiceEnumerator(IEnumerator en)
			{
				_en = en;
			}
			
			public object Current
			{
				get
				{
					if (_en == null)
						return null;
					return ((ServiceEntry)_en.Current).Service;
				}
			}
			public bool MoveNext()
			{
				if (_en == null)
					return false;
				return _en.MoveNext();
			}
			
			public void Reset()
			{
				if (_en != null)
					_en.Reset();
			}
		}
		
		public IEnumerable GetServices()
		{
			lock (this)
			{
				// Returns a live view of the sorted list's values in id order, not a copy; the
				// lock covers only creating the wrapper, not the later enumeration.
				return new ServiceEnumerable(_servicesById.Values);
			}
		}
		
		public IEnumerable GetServices(Type type)
		{
			lock (this)
			{
				// An unknown type gives a null list, which the wrapper enumerates as empty.
				ArrayList arr = (ArrayList)_servicesByType[type];
				return new ServiceEnumerable(arr);
			}
		}
		
		public IEnumerable GetImplementingServices(Type type)
		{
			lock(this)
			{
				// Unlike GetServices(Type), this builds a copy and matches on the runtime type of
				// each service object, so services registered under other types, registrators
				// included, appear whenever they implement the given type.
				ArrayList arr = new ArrayList();
				foreach (ServiceEntry entry in _servicesById.Values)
				{
					if (type.IsAssignableFrom(entry.Service.GetType()))
						arr.Add(entry);
				}
				return new ServiceEnumerable(arr);
			}
		}
		
		public Object GetService(int id)
		{
			lock(this)
			{
				// The SortedList indexer returns null for a missing key, so an unknown id yields
				// null.
				ServiceEntry entry = (ServiceEntry)_servicesById[id];
					
				return entry == null ? null : entry.Service;
			}
		}
		
		public Object GetService(Type type)
		{
			// When several services share one type, the most recently registered one still present
			// wins; if there is none, the result is null.
			ArrayList arr = (ArrayList)_servicesByType[type];
			
			if (arr != null && arr.Count > 0)
				return ((ServiceEntry)arr[arr.Count - 1]).Service;
			else
				return null;
		}
			
	}
}
