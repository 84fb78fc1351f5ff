namespace Drareno.Controls
{
	/// <summary>
	/// How a control's frame is drawn: normal, hot (mouse over or focused) or disabled.
	/// </summary>
	public enum DrawState
	{
		Normal,
		Hot,
		Disable
	}
}
