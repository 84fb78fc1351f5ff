namespace Drareno.Services
{
	/// <summary>
	/// Marker of every object kept in the ServiceRegistry; the other service interfaces extend it.
	/// </summary>
	public interface IService
	{
	}
}
