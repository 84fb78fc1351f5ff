using System.Drawing;
using Drareno.Applic;

namespace Drareno.Forms
{
	/// <summary>
	/// Stored layout of a Section (see Xml.SectionPropsFormatter).
	/// </summary>
	public class SectionProps
	{
		public SectionProps()
		{
		}
	}

	/// <summary>
	/// Stored layout of a SplitSection: splitter place, orientation and the two children.
	/// </summary>
	public class SplitSectionProps : SectionProps
	{
		public double PrimarySize = 0.5;
		public SecAlign SecondaryAlign = SecAlign.Far;
		public bool Vertical = false;
		public SectionProps Primary = null;
		public SectionProps Secondary = null;

		public SplitSectionProps()
		{
		}
	}

	/// <summary>
	/// Stored state of a LeafSection: docked or floating (and where), hidden or shown.
	/// </summary>
	public class LeafSectionProps : SectionProps
	{
		public bool Docked = true;
		public bool Hidden = false;
		public Rectangle FloatBounds = Rectangle.Empty;

		public LeafSectionProps()
		{
		}
	}

	/// <summary>
	/// Stored view of a DockableForm with the layout of its root section.
	/// </summary>
	public class RootSectionProps : ViewProperties
	{
		public SectionProps Root = null;

		public RootSectionProps()
		{
		}
	}
}
