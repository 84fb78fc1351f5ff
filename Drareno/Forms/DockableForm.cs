using System.Drawing;
using System.Windows.Forms;
using Drareno.Applic;

namespace Drareno.Forms
{
	/// <summary>
	/// A form whose client area is a docking tree of sections (RootSection).
	/// </summary>
	public class DockableForm : Form
	{
		/// <summary>
		/// Sizes shared by all docking controls (see Xml.DefaultPropsFormatter).
		/// </summary>
		public class Properties : ServiceProperties
		{
			/// <summary>
			/// Thickness of the splitters between sections.
			/// </summary>
			public int SplitterSize = 5;
			public Size TitleButtonSize = new Size(16, 14);
			/// <summary>
			/// Width: space between title buttons; Height: title height over the font height.
			/// </summary>
			public Size TitleLabelOffsets = new Size(2, 7);
			/// <summary>
			/// Frame of a floating section's window.
			/// </summary>
			public Size BorderSize = new Size(8, 8);

			public Properties()
			{
			}
		}

		private static Properties _defaultProps = new Properties();

		public static Properties DefaultProperties
		{
			get { return _defaultProps; }
		}

		private SplitSection _root;

		public DockableForm()
		{
			_root = new SplitSection();
			Controls.Add(_root);
		}

		public SplitSection RootSection
		{
			get { return _root; }
		}

		public RootSectionProps RootSectionProps
		{
			get
			{
				RootSectionProps props = new RootSectionProps();
				props.Location = Location;
				props.ClientSize = ClientSize;
				props.Visible = Visible;
				if (_root.Primary != null && _root.Secondary != null)
					props.Root = _root.SectionProps;
				return props;
			}
			set
			{
				if (value == null)
					return;
				Location = value.Location;
				ClientSize = value.ClientSize;
				if (value.Root != null && _root.Primary != null && _root.Secondary != null)
					_root.SectionProps = value.Root;
				_root.UpdateSize((SizeF)_root.ClientSize);
			}
		}
	}
}
