namespace Drareno.Drawing
{
	/// <summary>
	/// Marks the classes that hold a reference to a data value (string, number, image, point list);
	/// RefFormatter writes all of them.
	/// </summary>
	public interface IDataRef
	{
	}
}
