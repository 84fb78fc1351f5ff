/*
 * Page service widened with Init, which receives the IPlotService, plus RemoveAll and
 * Select(IPage) next to Add, Remove and SelectedPage.
 */
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

using Microsoft.Win32;
using WinRegistry = Microsoft.Win32.Registry;

using Drareno.Serial;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Services.Plotting;
using Drareno.Services.Drawing;

namespace Drareno.Services.Pages 
{
	public interface IPageHandler : IPageService
	{ 
		void Init(IPlotService plotService);
		void RemoveAll();
		void Select(IPage p);
	}
}
