using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// End node of the docking tree: one control under a TitleLabel. Its title buttons hide it
	/// or take it out of the parent split into a floating window and back; dragging the title
	/// docks it to a side of the parent split (see SplitSection).
	/// </summary>
	public class LeafSection : Panel, Section
	{
		private SplitSection _parent;
		private TitleLabel _title;
		private Control _content;
		private Form _floatForm;
		private Rectangle _floatBounds;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The split this leaf is a child of.</param>
		/// <param name="title">Text of the title.</param>
		/// <param name="content">The control shown below the title.</param>
		public LeafSection(SplitSection parent, string title, Control content)
		{
			_parent = parent;
			_floatForm = null;
			_floatBounds = Rectangle.Empty;

			_title = new TitleLabel(title);
			_title.ClickHide += new EventHandler(OnClickHide);
			_title.ClickDock += new EventHandler(OnClickDock);
			_title.MouseDown += new MouseEventHandler(OnTitleMouseDown);
			_title.MouseMove += new MouseEventHandler(OnTitleMouseMove);
			_title.MouseUp += new MouseEventHandler(OnTitleMouseUp);

			_content = content;
			if (_content != null)
			{
				_content.Dock = DockStyle.Fill;
				Controls.Add(_content);
			}
			// added last so it docks first, at the top
			Controls.Add(_title);
			Dock = DockStyle.Fill;
		}

		public TitleLabel Title
		{
			get { return _title; }
		}

		public Control Content
		{
			get { return _content; }
		}

		/// <summary>
		/// Gets or sets whether this leaf sits in its parent split (true) or in a floating
		/// window (false).
		/// </summary>
		public bool Docked
		{
			get { return _floatForm == null; }
			set
			{
				if (value == Docked)
					return;

				if (value)
					Redock();
				else
					Undock(_floatBounds.IsEmpty ? Control.MousePosition : _floatBounds.Location);
			}
		}

		/// <summary>
		/// Gets or sets whether this leaf is hidden (its close button pressed).
		/// </summary>
		public bool Hidden
		{
			get { return _title.Hidden; }
			set
			{
				_title.Hidden = value;
				UpdateHidden();
			}
		}

		public bool VisibleInParent
		{
			get { return Docked && !Hidden; }
		}

		public bool EnableDocking
		{
			set { _title.EnableDocking = value; }
		}

		public SectionProps SectionProps
		{
			get
			{
				LeafSectionProps props = new LeafSectionProps();
				props.Docked = Docked;
				props.Hidden = Hidden;
				props.FloatBounds = (_floatForm != null) ? _floatForm.Bounds : _floatBounds;
				return props;
			}
			set
			{
				LeafSectionProps props = value as LeafSectionProps;
				if (props != null)
				{
					_floatBounds = props.FloatBounds;
					Docked = props.Docked;
					Hidden = props.Hidden;
				}
			}
		}

		/// <summary>
		/// Same rule as SplitSection.UpdateSize: a leaf that does not fill its parent takes the
		/// given size.
		/// </summary>
		public void UpdateSize(SizeF s)
		{
			if (Dock != DockStyle.Fill)
			{
				int width = (int)(s.Width+0.5);
				int height = (int)(s.Height+0.5);
				ClientSize = new Size(width, height);
			}
		}

		public void Init()
		{
			_title.Docked = Docked;
		}

		/// <summary>
		/// Takes this leaf out of its parent into a floating window at the screen position.
		/// </summary>
		public void Undock(Point pos)
		{
			if (!Docked)
				return;

			Size size = _floatBounds.IsEmpty ? Size : _floatBounds.Size;

			_floatForm = new Form();
			_floatForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			_floatForm.ShowInTaskbar = false;
			_floatForm.ControlBox = false;
			_floatForm.Text = _title.Text;
			_floatForm.StartPosition = FormStartPosition.Manual;
			_floatForm.MinimumSize = _title.MinimumSize;
			_floatForm.Bounds = new Rectangle(pos, size);
			_floatForm.Closing += new System.ComponentModel.CancelEventHandler(OnFloatClosing);

			Control top = _parent != null ? _parent.TopLevelControl : null;
			if (top is Form)
				_floatForm.Owner = (Form)top;

			Dock = DockStyle.Fill;
			_floatForm.Controls.Add(this);
			_title.Docked = false;
			if (!Hidden)
				_floatForm.Show();

			UpdateParent();
		}

		private void Redock()
		{
			if (Docked)
				return;

			Form form = _floatForm;
			_floatBounds = form.Bounds;
			form.Controls.Remove(this);
			_floatForm = null;
			form.Closing -= new System.ComponentModel.CancelEventHandler(OnFloatClosing);
			form.Dispose();

			_title.Docked = true;
			Visible = !Hidden;

			if (_parent != null)
				_parent.Init();
			UpdateParent();
		}

		private void UpdateHidden()
		{
			if (_floatForm != null)
			{
				_floatForm.Visible = !Hidden;
			}
			else
			{
				Visible = !Hidden;
				if (_parent != null)
					_parent.Init();
			}
			UpdateParent();
		}

		private void UpdateParent()
		{
			if (_parent == null)
				return;

			_parent.UpdateHidden();
			_parent.UpdateSize((SizeF)_parent.ClientSize);
			_parent.Verify();
		}

		private void OnClickHide(object source, EventArgs args)
		{
			// the close button has toggled its pressed state already
			UpdateHidden();
		}

		private void OnClickDock(object source, EventArgs args)
		{
			// The dock button has toggled its state already; the leaf follows it.
			bool docked = _title.Docked;
			_title.Docked = Docked;
			Docked = docked;
		}

		private void OnFloatClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// closing the floating window hides the leaf, which keeps its place
			e.Cancel = true;
			Hidden = true;
		}

		private void OnTitleMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && _parent != null)
				_parent.StartDragging(this);
		}

		private void OnTitleMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && _parent != null)
				_parent.Drag(Control.MousePosition);
		}

		private void OnTitleMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && _parent != null)
				_parent.StopDragging();
		}
	}
}
