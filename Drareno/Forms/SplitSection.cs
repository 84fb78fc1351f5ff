using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Attributes;

namespace Drareno.Forms
{
	/// <summary>
	/// Control arrangement for a side-by-side pair of panels.
	/// </summary>
	public class SplitSection : Panel, Section
	{
		/// <summary>
		/// Parent split in the docking tree; null marks the root, which owns docking enable state
		/// and the shared drag source.
		/// </summary>
		private SplitSection _parent;
		private Section _prim, _second;
		private Splitter _splitter;
		private SecAlign _secAlign;
		private double _primSize;
		private bool _vertical;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SplitSection()
		{
			// _splitSize is static, so every instance rereads the default and all splits share one
			// splitter thickness.
			_splitSize = DockableForm.DefaultProperties.SplitterSize;
			_parent = null;
			_prim = null;
			_second = null;
			_splitter = null;
			_secAlign = SecAlign.Far;
			_primSize = 0.5;
			_vertical = false;
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent container. May be <c>null</c> if
		/// this is a top level container.</param>
		public SplitSection(SplitSection parent) : this()
		{
			_parent = parent;
		}

		/// <summary>
		/// Gets or sets the primary section.
		/// </summary>
		/// <remarks>
		/// Note that when the secondary section is set to <c>SecAlign.Far</c>,
		/// then the primary section would be on the left and
		/// the secondary section would be on the right.
		/// When <c>Vertical</c> is <c>TRUE</c> and <c>SecAlign.Far</c>,
		/// then the primary is above the secondary.</remarks>
		public Section Primary
		{
			get {return _prim;}
			set
			{
				if (_prim != value)
				{
					_prim = value;
					Init();
				}
			}
		}

		/// <summary>
		/// Gets or sets the secondary section.
		/// </summary>
		/// <remarks>
		/// Note that when the secondary section is set to <c>SecAlign.Far</c>,
		/// then the primary section would be on the left and
		/// the secondary section would be on the right.
		/// When <c>Vertical</c> is <c>TRUE</c> and <c>SecAlign.Far</c>,
		/// then the primary is above the secondary.</remarks>
		public Section Secondary
		{
			get {return _second;}
			set
			{
				if (_second != value)
				{
					_second = value;
					Init();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the sections are stacked on top of
		/// each other (instead of beside each other).
		/// </summary>
		public bool Vertical
		{
			get {return _vertical;}
			set
			{
				if (_vertical != value)
				{
					_vertical = value;
					Init();
					UpdateSize((SizeF)ClientSize);
				}
			}
		}

		/// <summary>
		/// Gets or sets the secondary alignment. If <c>SecAlign.Far</c>,
		/// then the primary is first. If <c>SecAlign.Near</c>,
		/// then the secondary is first.
		/// </summary>
		/// <remarks>
		/// <p>Example A: With <c>Vertical</c> <c>FALSE</c> and <c>SecAlign.Far</c>,
		/// then the primary is on the left and
		/// the secondary is on the right.</p>
		/// <p>Example B: With <c>Vertical</c> <c>TRUE</c> and <c>SecAlign.Far</c>,
		/// then the primary is above the secondary.</p></remarks>
		public SecAlign SecondaryAlign
		{
			get {return _secAlign;}
			set
			{
				if (_secAlign != value)
				{
					_secAlign = value;
					Init();
					UpdateSize((SizeF)ClientSize);
				}
			}
		}

		/// <summary>
		/// Gets or sets the position of the splitter as a pixel proportion.
		/// Example: A value of <c>0.5</c> puts the splitter in the middle
		/// of the parent panel. Clamped to <c>[0.05, 0.95]</c>.
		/// </summary>
		public double PrimarySize
		{
			get {return _primSize;}
			set
			{
				// Clamped to [0.05, 0.95] so neither side collapses; changes of 0.01 or less are
				// ignored to avoid relayout on tiny splitter jitter.
				double size = Math.Min(Math.Max(value, 0.05), 0.95);
				if (Math.Abs(size - _primSize) > 0.01)
				{
					_primSize = size;
					UpdateSize((SizeF)ClientSize);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets whether this control can be seen because of its parent conditions.
		/// </summary>
		public bool VisibleInParent
		{
			get
			{
				// An uninitialized split reports visible so its parent does not hide it before
				// both children are assigned.
				if (!Initialized)
					return true;
				else
					return _prim.VisibleInParent || _second.VisibleInParent;
			}
		}

		/// <summary>
		/// Sets whether child leaves in this subtree are dockable.
		/// </summary>
		public bool EnableDocking
		{
			set
			{
				if (Initialized)
				{
					_prim.EnableDocking = value;
					_second.EnableDocking = value;
				}
			}
		}

		/// <summary>
		/// Counts visible leaves through nested splits; a nested split adds its own leaves rather
		/// than counting as one.
		/// </summary>
		private int VisibleChildren
		{
			get
			{
				int result = 0;
				if (Initialized)
				{
					SplitSection ssec = _prim as SplitSection;
					if (ssec != null)
						result += ssec.VisibleChildren;
					else if (_prim.VisibleInParent)
						++result;
					ssec = _second as SplitSection;
					if (ssec != null)
						result += ssec.VisibleChildren;
					else if (_second.VisibleInParent)
						++result;
				}
				return result;
			}
		}

		private bool Initialized
		{
			// Layout, docking and drag code all require both children; with either null they do
			// nothing.
			get {return _prim != null && _second != null;}
		}

		private DockStyle SecDockStyle
		{
			get
			{
				if (!_vertical)
				{
					if (_secAlign == SecAlign.Near)
						return DockStyle.Left;
					else
						return DockStyle.Right;
				}
				else
				{
					if (_secAlign == SecAlign.Near)
						return DockStyle.Top;
					else
						return DockStyle.Bottom;
				}
			}
		}

		public SectionProps SectionProps
		{
			get
			{
				// rounding is so that serialized strings are shorter
				SplitSectionProps props = new SplitSectionProps();
				// Keeps three decimals, e.g. 0.123456 becomes 0.123.
				props.PrimarySize = Math.Round(PrimarySize*1000)/1000;
				props.SecondaryAlign = SecondaryAlign;
				props.Vertical = Vertical;
				props.Primary = _prim.SectionProps;
				props.Secondary = _second.SectionProps;
				return props;
			}
			set
			{
				SplitSectionProps props = value as SplitSectionProps;
				if (props != null)
				{
					// Children are restored first, because Vertical and SecondaryAlign call Init,
					// which reads the children's visibility.
					_prim.SectionProps = props.Primary;
					_second.SectionProps = props.Secondary;
					PrimarySize = props.PrimarySize;
					SecondaryAlign = props.SecondaryAlign;
					Vertical = props.Vertical;
				}
			}
		}

		/// <summary>
		/// Always runs at the root; with exactly one visible leaf docking is disabled so the last
		/// panel cannot be undocked.
		/// </summary>
		internal void Verify()
		{
			if (_parent != null)
				_parent.Verify();
			else
				EnableDocking = !(VisibleChildren == 1);
		}

		/// <summary>
		/// Resets the size of the controls using the primary size proportion.
		/// </summary>
		/// <param name="s">New parent size.</param>
		public void UpdateSize(SizeF s)
		{
			if (Dock != DockStyle.Fill)
			{
				// Rounds to nearest pixel, e.g. 120.5 gives 121; a filled split takes its size
				// from docking instead.
				int width = (int)(s.Width+0.5);
				int height = (int)(s.Height+0.5);
				ClientSize = new Size(width, height);
			}

			if (!Initialized)
				return;

			/* This section of code handles the situation
				in which one of the child sections is hidden,
				pushing its area in this container to the other side.
				The visible descendants will ultimately update
				their controls so that the panels, splitter,
				etc. will properly be sized. */

			double d = !_prim.VisibleInParent ? 0 :
				(!_second.VisibleInParent ? 1 : _primSize);

			if (_vertical)
			{
				float height = (float)(s.Height*d);
				_prim.UpdateSize(new SizeF(s.Width, height));
				// Secondary gets the remainder rather than its own product so the two heights
				// always sum to s.Height.
				_second.UpdateSize(new SizeF(s.Width, (s.Height-height)));
			}
			else
			{
				float width = (float)(s.Width*d);
				_prim.UpdateSize(new SizeF(width, s.Height));
				_second.UpdateSize(new SizeF((s.Width-width), s.Height));
			}
		}

		/// <summary>
		/// Padding on the primary's edge that faces the secondary leaves room for the splitter;
		/// with only one child visible no gap is left.
		/// </summary>
		private void SetPrimDockPadding()
		{
			_prim.DockPadding.All = 0;

			if (_prim.VisibleInParent && _second.VisibleInParent)
			{
				if (_vertical)
				{
					if (_secAlign == SecAlign.Near)
						_prim.DockPadding.Top = _splitSize - 1;
					else
						_prim.DockPadding.Bottom = _splitSize;
				}
				else
				{
					if (_secAlign == SecAlign.Near)
						_prim.DockPadding.Left = _splitSize;
					else
						_prim.DockPadding.Right = _splitSize;
				}
			}
		}

		/// <summary>
		/// Initializes the layout of this control.
		/// </summary>
		public void Init()
		{
			// Rebuilds the splitter, child docking and control list; does nothing until both
			// children are set.
			if (!Initialized)
				return;

			DockStyle dock = SecDockStyle;

			// init new splitter
			_splitter = new Splitter();
			_splitter.Dock = dock;
			_splitter.Size = new Size(_splitSize-1, _splitSize-1);
			_splitter.SplitterMoved +=
				new SplitterEventHandler(OnSplitterMoved);

			// Hidden leaves keep their dock style; nested splits are always docked because they
			// handle their own hiding.
			if (_prim.VisibleInParent || !(_prim is LeafSection))
				_prim.Dock = DockStyle.Fill;
			if (_second.VisibleInParent || !(_second is LeafSection))
				_second.Dock = (_prim.VisibleInParent ? dock : DockStyle.Fill);

			// initialize children
			_prim.Init();
			_second.Init();

			// set up padding
			SetPrimDockPadding();

			// Must run after padding is set, because it re-adds the children to Controls.
			UpdateChildren();
		}

		/// <summary>
		/// Applies child visibility, then walks up so each ancestor re-evaluates and resizes.
		/// </summary>
		internal void UpdateHidden()
		{
			// update visibility of children
			if (_prim.VisibleInParent)
			{
				if (_second.VisibleInParent)
				{
					_prim.Dock = DockStyle.Fill;
					_second.Dock = SecDockStyle;
					SetPrimDockPadding();
					_splitter.Visible = true;
				}
				else
				{
					_splitter.Visible = false;
					_prim.DockPadding.All = 0;
				}
				Visible = true;
			}
			else if (_second.VisibleInParent)
			{
				Visible = true;
				_second.Dock = DockStyle.Fill;
				_splitter.Visible = false;
			}
			else
			{
				// With no visible child the whole split hides, and the parent then treats this
				// side as hidden.
				Visible = false;
			}

			if (_parent != null)
			{
				_parent.UpdateHidden();
				_parent.UpdateSize(_parent.ClientSize);
			}
		}

		internal void UpdateChildren()
		{
			/* Note that this method _does not_
				reset the sizes of the children but
				rather puts them on top of each other
				and adjusts visibility */

			Controls.Clear();
			Controls.Add(_splitter);
			_splitter.Visible =
				(_prim.VisibleInParent && _second.VisibleInParent);

			// exclude hidden leaf nodes
			if (_prim.VisibleInParent || !(_prim is LeafSection))
				Controls.Add((Control)_prim);
			if (_second.VisibleInParent || !(_second is LeafSection))
				Controls.Add((Control)_second);
		}

		/// <summary>
		/// Derives the proportion from the secondary's new size, e.g. width 300 of 1000 gives
		/// PrimarySize 0.7.
		/// </summary>
		private void OnSplitterMoved(object sender, SplitterEventArgs e)
		{
			Size size = ClientSize;
			Size size2 = _second.ClientSize;
			double sz = _vertical ?
				((double)size2.Height/(double)size.Height) :
				((double)size2.Width/(double)size.Width);
			PrimarySize = 1.0-sz;
		}

		//-------------------- drag-drop stuff -------------------
		// This is a little bit nasty, but will work. The drag-drop
		// operation is initiated from LeafSection but since we
		// want to only have one root drag source, mouse-move events
		// are forwarded to the root node. We then redirect all
		// of it to the superstatic method that works with all
		// SplitSection instances.

		private bool IsDraggable()
		{
			// Draggable here when both children show, or when the floating source has one visible
			// sibling to dock into.
			if(Initialized && _dragSrc != null)
			{
				bool v1 = _prim.VisibleInParent;
				bool v2 = _second.VisibleInParent;
				if((v1 && v2) || (!_dragSrc.Docked && (v1 || v2)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Drag state is static, shared by every split, so only one drag runs at a time.
		/// </summary>
		private static LeafSection _dragSrc = null;
		private static bool _dragging = false;
		private static bool _dragPrim = false;
		private static Dir _dragDir = Dir.None;
		private static Point _dragPos = new Point();
		private static Rectangle _dragBnds = new Rectangle();
		private static Rectangle _revFrame = new Rectangle();
		/// <summary>
		/// Shared splitter thickness, set by every constructor.
		/// </summary>
		private static int _splitSize = 0;

		internal void StartDragging(LeafSection source)
		{
			_dragSrc = source;
			StartDraggingRec(source);
		}

		private void StartDraggingRec(Section source)
		{
			// Not draggable at this level, so the request goes to the parent with this split as
			// the dragged side.
			if (!IsDraggable())
			{
				if (_parent != null)
					_parent.StartDraggingRec(this);
				return;
			}

			if (_dragging)
				return;

			_dragging = true;
			_dragDir = Dir.None;
			_dragPrim = (source == _prim);
			// Screen position and bounds are recorded so Drag can measure movement and test the
			// drop zones in screen coordinates.
			_dragPos = Control.MousePosition;
			_dragBnds = RectangleToScreen(new Rectangle(
				0, 0, Width, Height));

			Cursor = Cursors.Hand;
		}

		private static int PointDiff(Point a, Point b)
		{
			return Math.Max(Math.Abs(a.X-b.X), Math.Abs(a.Y-b.Y));
		}

		internal void Drag(Point pt)
		{
			if (!IsDraggable())
				if(_parent != null)
				{
					_parent.Drag(pt);
					return;
				}
				else
					return;
			
			if (!_dragging)
				return;

			// sense mouse movement
			if (PointDiff(_dragPos, pt) <= 6)
				return;

			Rectangle frame = new Rectangle();

			int left = _dragBnds.X;
			int top = _dragBnds.Y;
			int width = _dragBnds.Width;
			int height = _dragBnds.Height;
			_dragDir = Dir.None;

			if (pt.X >= left && pt.X <= left+width &&
				pt.Y >= top && pt.Y <= top+height)
			{
				// mouse is in came-from area
				int splitX = width/4;
				int splitY = height/4;
				int right = left+width-splitX;
				int bottom = top+height-splitY;

				if (pt.X < left+splitX)
				{
					frame = new Rectangle(
						left, top, splitX, height);
					_dragDir = Dir.W;
				}
				else if (pt.X > right)
				{
					frame = new Rectangle(
						right, top, splitX, height);
					_dragDir = Dir.E;
				}
				else if (pt.Y < top+splitY)
				{
					frame = new Rectangle(
						left, top, width, splitY);
					_dragDir = Dir.N;
				}
				else if (pt.Y > bottom)
				{
					frame = new Rectangle(
						left, bottom, width, splitY);
					_dragDir = Dir.S;
				}
			}
			else
			{
				// mouse is in undock area
				if (_dragSrc.Docked)
					frame = new Rectangle(pt.X, pt.Y,
						_dragSrc.Width, _dragSrc.Height);

				_dragDir = Dir.Undock;
			}

			// Reversible frames are XORed: drawing the old one again erases it before the new one
			// is drawn.
			if (frame != _revFrame)
			{
				if (_revFrame.Width > 0)
					DrawBox(_revFrame);

				_revFrame = frame;
				DrawBox(_revFrame);
			}
		}

		internal void StopDragging()
		{
			if (!IsDraggable())
			{
				if(_parent != null)
				{
					_parent.StopDragging();
					return;
				}
				else
					return;
			}
			if (!_dragging)
				return;

			// Cleared before the layout changes so a re-entrant Drag exits early.
			_dragging = false;
			Cursor = Cursors.Default;
			if (_revFrame.Width > 0)
			{
				DrawBox(_revFrame);
				_revFrame = new Rectangle();
			}

			// Old orientation is kept so Init only runs when the drop changes the layout.
			bool v = _vertical;
			SecAlign sa = _secAlign;

			switch (_dragDir)
			{
			case Dir.W:
				// docking finish, set primary = left
				if (!_dragSrc.Title.Docked)
					_dragSrc.Docked = true;
				_vertical = false;
				// West makes the dragged child the left one: primary gets Far and secondary gets
				// Near.
				_secAlign = (_dragPrim ? SecAlign.Far : SecAlign.Near);
				break;

			case Dir.E:
				// docking finish, set secondary = left
				if (!_dragSrc.Title.Docked)
					_dragSrc.Docked = true;
				_vertical = false;
				_secAlign = (_dragPrim ? SecAlign.Near : SecAlign.Far);
				break;

			case Dir.N:
				// docking finish, set primary = top
				if (!_dragSrc.Title.Docked)
					_dragSrc.Docked = true;
				_vertical = true;
				_secAlign = (_dragPrim ? SecAlign.Far : SecAlign.Near);
				break;

			case Dir.S:
				// docking finish, set secondary = top
				if (!_dragSrc.Title.Docked)
					_dragSrc.Docked = true;
				_vertical = true;
				_secAlign = (_dragPrim ? SecAlign.Near : SecAlign.Far);
				break;

			case Dir.Undock:
				// undocking finish
				if (_dragSrc.Title.Dockable && _dragSrc.Docked)
					_dragSrc.Undock(Control.MousePosition);
				break;

			default: break;
			}

			if (v != _vertical || sa != _secAlign)
			{
				Init();
				UpdateSize((SizeF)ClientSize);
			}
		}

		private void DrawBox(Rectangle r)
		{
			// Draws _revFrame instead of r; every caller passes _revFrame.
			ControlPaint.DrawReversibleFrame(_revFrame,
				BackColor, FrameStyle.Thick);
		}

		/// <summary>Converts this instance to friendly human-readable string.
		/// Used for debugging purposes.</summary>
		public override string ToString()
		{
			return "[" + Name + "]";
		}
	}
}
