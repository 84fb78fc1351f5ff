namespace Drareno.Controls
{
	/// <summary>
	/// Drawing style of a MagicTabControl.
	/// </summary>
	public enum VisualStyle
	{
		IDE,
		Plain
	}

	/// <summary>
	/// Look of the tabs of a MagicTabControl.
	/// </summary>
	public enum VisualAppearance
	{
		Flat,
		MagicOffice
	}
}
