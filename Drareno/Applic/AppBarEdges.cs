namespace Drareno.Applic
{
	/// <summary>
	/// Screen edge a DesktopToolbar is docked to (the order of the shell's ABE_ values), or Float
	/// for a free window.
	/// </summary>
	public enum AppBarEdges
	{
		Left,
		Top,
		Right,
		Bottom,
		Float
	}
}
