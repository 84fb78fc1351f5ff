namespace Drareno.Controls
{
	/// <summary>
	/// The three states of a DockStatusMenuItem, in the order a click advances them.
	/// </summary>
	public enum DockStatus
	{
		Docked,
		Undocked,
		Hidden
	}
}
