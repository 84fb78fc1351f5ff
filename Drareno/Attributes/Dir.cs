namespace Drareno.Attributes
{
	/// <summary>
	/// A direction: the compass sides a control may be moved or docked to, Undock for leaving
	/// its place, None for no direction.
	/// </summary>
	public enum Dir
	{
		None,
		N,
		E,
		S,
		W,
		Undock,

		NONE = None
	}
}
