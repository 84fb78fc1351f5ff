/*
 * Page service contract: Add and Remove pages, read SelectedPage.
 */
using Drareno.Drawing;

namespace Drareno.Services.Pages 
{
	public interface IPageService : IApplication, IBrowsableService, IService
	{
		IPage SelectedPage {get; }

		void Add(IPage p);
		void Remove(IPage p);
	}
}
