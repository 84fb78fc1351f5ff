namespace Drareno.Applic
{
	/// <summary>
	/// Button style of the service bar: image left of the text, image above the text, or image
	/// only.
	/// </summary>
	public enum LayoutStyle
	{
		ImageLeft,
		ImageTop,
		ImageOnly
	}
}
