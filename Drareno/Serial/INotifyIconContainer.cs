using System.Windows.Forms;

namespace Drareno.Serial
{
	/// <summary>
	/// Summary description for INotifyIconContainer.
	/// </summary>
	public interface INotifyIconContainer
	{
		/// <summary>
		/// Read-only; callers get the icon but cannot swap it.
		/// </summary>
		NotifyIcon NotifyIcon { get; }
	}
}
