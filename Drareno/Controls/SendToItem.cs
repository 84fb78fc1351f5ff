using System;
using System.Collections;
using System.Windows.Forms;

using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Pages;

namespace Drareno.Controls {

	/// <summary>
	/// Menu item that dynamically creates a sub-menu with possible locations
	/// to copy or move the selected page.
	/// </summary>
	/// 
	public class SendToItem : IconMenuItem {

		/// <summary>
		/// Returns all available page services.
		/// </summary>
		/// 
		private static IEnumerable GetPageServices () {
			return ServiceRegistry.GetInstance ().GetImplementingServices (typeof (IPageService));
		}

		/// <summary>
		/// Creates a new menu item for a send to operation.
		/// </summary>
		/// <param name="text">The item text.</param>
		/// <param name="image">The item icon image.</param>
		/// <param name="service">The service that owns the item.</param>
		/// 
		public SendToItem (string text, int image, IPageService service) : base (text, image) {
			_service      = service;
			_pageServices = new ArrayList ();
			
			ShowInToolBar = false;
		}

		/// <summary>
		/// Called when the item is selected.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// 
		protected override void OnSelect (EventArgs e) {

			// The sub-menu is rebuilt on every selection so newly registered or removed page
			// services appear.
			MenuItems.Clear ();

			if (_service != null) {
				// Menu items and this list are filled in the same order, so an item's index equals
				// the index of its service here.
				_pageServices.Clear ();

				IconMenuItem item;

				foreach (IPageService pageService in GetPageServices ()) {

					// avoid sending to our own page service.
					if (pageService != _service) {
						item = new IconMenuItem (((IApplication)pageService).Name, ((IApplication)pageService).Image);
						item.Click += new EventHandler (OnClickSendTo);
						MenuItems.Add (item);
						_pageServices.Add (pageService);
					}
				}
			}
		}

		/// <summary>
		/// Called when a send to item is clicked.
		/// </summary>
		/// <param name="sender">The item that was clicked.</param>
		/// <param name="e">Event arguments.</param>
		/// 
		private void OnClickSendTo (object sender, EventArgs e) {
			IconMenuItem item = sender as IconMenuItem;

			IPage page = _service.SelectedPage;

			// The index check guards against items whose position no longer matches the list after
			// a rebuild.
			if (page != null && item != null && item.Index < _pageServices.Count) {
				IPageService pageService = _pageServices [item.Index] as IPageService;

				// The page is added to the target service; the source service is not asked to
				// remove it, so this copies rather than moves.
				if (pageService != null) pageService.Add (page);
			}
		}

		private IPageService _service;

		private ArrayList _pageServices;
	}
}
