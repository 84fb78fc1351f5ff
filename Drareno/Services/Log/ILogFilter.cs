namespace Drareno.Services.Log
{
	/// <summary>
	/// Selects log messages, see ILogService.FilterMessages.
	/// </summary>
	public interface ILogFilter
	{
		bool Match(ILogMessage message);
	}
}
