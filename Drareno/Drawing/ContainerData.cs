namespace Drareno.Drawing
{
	/// <summary>
	/// Marks the nested Data classes the containers use to write their lists to XML.
	/// </summary>
	public interface IContainerData
	{
	}

	/// <summary>
	/// Base of the containers' nested Data classes; ContainerDataFormatter writes them.
	/// </summary>
	public abstract class ContainerData : IContainerData
	{
	}
}
