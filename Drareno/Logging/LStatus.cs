namespace Drareno.Logging
{
	/// <summary>
	/// Status of a log view page: Online (also called Running and Active) shows new messages as
	/// they come, Paused holds them back, Offline pages show a fixed list.
	/// </summary>
	internal enum LStatus
	{
		Online,
		Paused,
		Offline,

		Running = Online,
		Active = Online
	}
}
