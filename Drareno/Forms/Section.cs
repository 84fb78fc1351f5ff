using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A node of the docking tree: a SplitSection with two children, or a LeafSection holding
	/// one control under a title.
	/// </summary>
	public interface Section
	{
		/// <summary>
		/// Whether the section takes room in its parent (docked and not hidden).
		/// </summary>
		bool VisibleInParent { get; }

		/// <summary>
		/// Whether the leaves below may be undocked.
		/// </summary>
		bool EnableDocking { set; }

		/// <summary>
		/// The layout of the section to store and restore.
		/// </summary>
		SectionProps SectionProps { get; set; }

		/// <summary>
		/// Sizes the section for the given parent size.
		/// </summary>
		void UpdateSize(SizeF s);

		/// <summary>
		/// Initializes the layout of the section.
		/// </summary>
		void Init();

		DockStyle Dock { get; set; }
		ScrollableControl.DockPaddingEdges DockPadding { get; }
		Size ClientSize { get; set; }
	}
}
