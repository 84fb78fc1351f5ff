namespace Drareno.Controls
{
	/// <summary>
	/// The dialog that holds settings tabs; a tab disables OK while its input is invalid.
	/// </summary>
	public interface ISettingsDialog
	{
		bool EnableOk { get; set; }
	}
}
