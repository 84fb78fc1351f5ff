using System.Drawing;

namespace Drareno.Services
{
	/// <summary>
	/// A service shown by name and image in a service browser.
	/// </summary>
	public interface IBrowsableService : IService
	{
		string Name { get; }
		Image Image { get; }
	}
}
