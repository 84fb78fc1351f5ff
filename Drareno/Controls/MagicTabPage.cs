using System;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// A page of a MagicTabControl: a panel whose Title is the text of its tab.
	/// </summary>
	public class MagicTabPage : Panel
	{
		private string _title;

		public event EventHandler TitleChanged;

		public MagicTabPage()
		{
			_title = "Page";
		}

		public string Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					_title = value;
					if (TitleChanged != null)
						TitleChanged(this, EventArgs.Empty);
				}
			}
		}
	}
}
