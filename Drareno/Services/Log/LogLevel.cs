namespace Drareno.Services.Log
{
	/// <summary>
	/// Level of a log message. Error to Debug are the indices of the log images (0-3); Empty and
	/// Undefined are written without level framing.
	/// </summary>
	public enum LogLevel
	{
		Error = 0,
		Warning = 1,
		Info = 2,
		Debug = 3,
		Empty,
		Undefined
	}
}
