/*
 * Tracks whether a panel's content is valid and raises ContentValidChanged only when that validity
 * flips. Subclasses call OnContentValidChanged after an edit, and the last value seen, starting as
 * true, is cached to suppress repeated notifications.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Drareno.Controls.Design
{
	public abstract class PanelBase : Panel
	{
		private bool _valid;
		private EventHandler _contentValidChanged;

		public PanelBase() : base()
		{
			_valid  = true;
		}

		public event EventHandler ContentValidChanged
		{ [MethodImpl(MethodImplOptions.Synchronized)] add {_contentValidChanged+=value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {_contentValidChanged-=value;} }
		public abstract bool ContentValid {get;}
		protected void OnContentValidChanged(object sender, EventArgs e)
		{
			bool valid = ContentValid;
			if(valid!=_valid)
			{
				_valid  = valid;
				if(_contentValidChanged!=null)
					_contentValidChanged(this,EventArgs.Empty);
			}
		}
	}
}
