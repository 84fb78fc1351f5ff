using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Services
{
	/// <summary>
	/// A service that has a window (view) of its own.
	/// </summary>
	public interface IApplication : IService
	{
		string Name { get; }
		Image Image { get; }
		string TextResourceFileName { get; }
		Form View { get; }
		ViewState ViewState { get; set; }
		string[] SupportedLanguages { get; }
	}
}
