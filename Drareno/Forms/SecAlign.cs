namespace Drareno.Forms
{
	/// <summary>
	/// Side of the secondary section in a SplitSection: Near puts it first (left or top), Far
	/// puts it second.
	/// </summary>
	public enum SecAlign
	{
		Near,
		Far
	}
}
