using System;

namespace Drareno.Services
{
	/// <summary>
	/// 	Регистрация слушателей ServiceRegistry.
	/// </summary>
	public class RegistryEvents
	{
		#region Делегаты событий
		public static event EventHandler Shutdown;
		
		public static event ServiceEvent RegistryStateChanged;
		public static event ServiceEvent ServiceAdded;
		public static event ServiceEvent ServiceRemoved;
		#endregion
		
		internal static void TriggerShutdown(IServiceRegistry source)
		{
			// With no subscribers each trigger does nothing.
			if (Shutdown != null)
				Shutdown(source, EventArgs.Empty);
		}
		
		internal static void TriggerRegistryStateChanged(IServiceRegistry source, ServiceEventArgs.OpCode tag)
		{
			if (RegistryStateChanged != null)
				RegistryStateChanged(source, new ServiceEventArgs(source, tag, null, -1));
		}
		internal static void TiggerServiceAdded(IServiceRegistry source, Type type, int serviceId)
		{
			if (ServiceAdded != null)
				ServiceAdded(source, new ServiceEventArgs(source, ServiceEventArgs.OpCode.ServiceAdded, type, serviceId));
		}
		internal static void TiggerServiceRemoved(IServiceRegistry source, Type type, int serviceId)
		{
			if (ServiceRemoved != null)
				ServiceRemoved(source, new ServiceEventArgs(source, ServiceEventArgs.OpCode.ServiceRemoved, type, serviceId));
		}
	}
		
	/// <summary>
	///		Параметры для события ServiceRegistry.
	/// </summary>
	public class ServiceEventArgs : EventArgs
	{
		private Type _type;
		private OpCode _tag;
		private int _id;
		private IServiceRegistry _reg;
		
		/// <summary>
		///		Код типа событий <c>ServiceRegistry</c>.
		/// </summary>
		public enum OpCode
		{
			/// <summary>
			///		Был зарегистрирован сервис.
			/// </summary>
			ServiceAdded,
			
			/// <summary>
			///		Был перерегистрирован сервис.
			/// </summary>
			ServiceRemoved,
			
			/// <summary>
			///		Регистр был инициализирован.
			/// </summary>
			RegistryInitialized,
			
			/// <summary>
			///		Регистр завершает работу.
			/// </summary>
			RegistryTerminating
		}
		
		/// <summary>
		/// 	Конструктор для события.
		/// </summary>
		/// <param name="reg">
		/// 	Регистр, в котором случилось событие
		/// </param>
		/// <param name="tag">
		/// 	Код события
		/// </param>
		/// <param name="type">
		/// 	(Может быть <c>null</c>)
		/// 	Тип (класс сервиса (интерфейс), по которому производилась регистрация)
		/// </param>
		/// <param name="id">
		/// 	(Может быть <c>-1</c>)
		/// 	Идентификатор сервиса
		/// </param>
		public ServiceEventArgs(IServiceRegistry reg, OpCode tag, Type type, int id)
		{
			_reg = reg;
			_tag = tag;
			_type = type;
			_id = id;
		}
		
		public IServiceRegistry Registry { get { return _reg; } }
		
		public Type Type { get { return _type; } }
		public OpCode Tag { get { return _tag; } }
		public int Id { get { return _id; } }
		
		/// <summary>
		/// 	Преобразует в строку в виде "код_события: тип_класса сервиса, ServiceId".
		/// 	Используется в RegEditor для отображения информации о событиях регистра.
		/// </summary>
		public override string ToString()
		{
			// Only events with a type, such as service add and remove, include type and id in the
			// text.
			if (_type != null)
				return _tag.ToString() + ": Type '" + (_type != null ? _type.Name : "<null>") + "', ServiceId '"
					+ _id + "'";
			
			return _tag.ToString();
		}
	}
	}
