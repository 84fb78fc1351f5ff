using System;
using System.Collections;

namespace Drareno.Services.Log
{
	/// <summary>
	/// The log service of the ServiceRegistry.
	/// </summary>
	public interface ILogService : IService
	{
		void Log(LogLevel level, object sender, string method, string message, Exception exception);

		void LogError(object sender, string method, string message, Exception exception);
		void LogWarning(object sender, string method, string message);
		void LogInfo(object sender, string method, string message);
		void LogDebug(object sender, string method, string message);

		/// <summary>
		/// The logged messages that match the filter.
		/// </summary>
		IList FilterMessages(ILogFilter filter);
	}
}
