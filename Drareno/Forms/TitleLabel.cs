using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// Specialized title label with buttons, gradient fill,
	/// and other editable properties.
	/// </summary>
	public class TitleLabel : Label
	{
		private int _hOffset;
		private bool _active;
		private Color _activeTitle, _inactiveTitle;
		private TitleButton _closeButton;
		private TitleButton _dockButton;
		private TitleButton _maxButton;
		private TitleButton _minButton;

		/// <summary>
		/// Event that is raised when the user request to close this
		/// from the X button in the title.
		/// </summary>
		public event EventHandler ClickHide;
		/// <summary>
		/// Event that is raised when the user requests to dock or
		/// undock this from the dock button in the title.
		/// </summary>
		public event EventHandler ClickDock;
		/// <summary>
		/// Event that is raised when the user requests to minimize this
		/// from the minimize button in the title.
		/// </summary>
		public event EventHandler ClickMinimize;
		/// <summary>
		/// Event that is raised when the user requests to
		/// maximize/de-maximize this from the max button in the title.
		/// </summary>
		public event EventHandler ClickMaximize;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TitleLabel()
		{
			_activeTitle = SystemColors.ActiveCaption;
			_inactiveTitle = SystemColors.InactiveCaption;
			// Extra height over the font; changing HeightOffset only repaints and does not resize
			// until the font or visibility changes.
			_hOffset = DockableForm.DefaultProperties.TitleLabelOffsets.Height;

			// dock button
			_dockButton = new DockButton();
			_dockButton.Click += new EventHandler(OnClickDock);
			Controls.Add(_dockButton);

			// minimize button
			_minButton = new MinButton();
			_minButton.Click += new EventHandler(OnClickMin);
			Controls.Add(_minButton);

			// maximize button
			_maxButton = new MaxButton();
			_maxButton.Click += new EventHandler(OnClickMax);
			Controls.Add(_maxButton);

			// close button
			_closeButton = new CloseButton();
			_closeButton.Click += new EventHandler(OnClickHide);
			Controls.Add(_closeButton);

			TextAlign = ContentAlignment.MiddleLeft;
			BackColor = SystemColors.Control;
			ForeColor = SystemColors.ActiveCaptionText;
			Dock = DockStyle.Top;
			// Docked is set after the buttons exist because its setter runs UpdateSize.
			Docked = true;
			Hidden = false;
			MaximizeBox = true;
			MinimizeBox = true;
			// Called with null to set the initial height from the font.
			OnFontChanged(null);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public TitleLabel(string text) : this()
		{
			Text = text;
		}

		/// <summary>
		/// Gets or sets the amount of extra pixels to add to
		/// the default height implied by the font size.
		/// </summary>
		public int HeightOffset
		{
			get {return _hOffset;}
			set
			{
				_hOffset = value;
				Invalidate(false);
			}
		}

		/// <summary>
		/// Gets or sets the active title color,
		/// which is on the left hand side
		/// of the gradient fill. The default value is
		/// the Window System ActiveCaption color.
		/// </summary>
		public Color ActiveTitleColor
		{
			get {return _activeTitle;}
			set
			{
				_activeTitle = value;
				Invalidate(false);
			}
		}

		/// <summary>
		/// Gets or sets the inactive title color,
		/// which is on the left hand side
		/// of the gradient fill. The default value is
		/// the Window System InactiveCaption color.
		/// </summary>
		public Color InactiveTitleColor
		{
			get {return _inactiveTitle;}
			set
			{
				_inactiveTitle = value;
				Invalidate(false);
			}
		}

		/// <summary>
		/// Gets the background title color for this title
		/// label, which is specified by the <c>Active</c> property.
		/// </summary>
		public Color TitleColor
		{
			get {return (_active ? _activeTitle : _inactiveTitle);}
		}

		/// <summary>
		/// Gets or set whether the close button is pushed in.
		/// </summary>
		public bool Hidden
		{
			// Hidden means the close button is pressed in.
			get {return _closeButton.State;}
			set {_closeButton.State = value;}
		}
		/// <summary>
		/// Gets or sets whether this title label
		/// can even contain a close button.
		/// </summary>
		public bool Hideable
		{
			get {return _closeButton.Visible;}
			set
			{
				if (_closeButton.Visible != value)
				{
					_closeButton.Visible = value;
					UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the dock button is pushed in.
		/// </summary>
		public bool Docked
		{
			get {return _dockButton.State;}
			set
			{
				if (_dockButton.State != value)
				{
					_dockButton.State = value;
					UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets whether this title label can even
		/// contain a dock button.
		/// </summary>
		public bool Dockable
		{
			get {return _dockButton.Visible;}
			set
			{
				if (_dockButton.Visible != value)
				{
					_dockButton.Visible = value;
					UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this title label
		/// can contain a maximize button.
		/// </summary>
		public bool MaximizeBox
		{
			get {return _maxButton.Enabled;}
			set
			{
				if (_maxButton.Enabled != value)
				{
					_maxButton.Enabled = value;
					UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this title label
		/// can contain a minimize button.
		/// </summary>
		public bool MinimizeBox
		{
			get {return _minButton.Enabled;}
			set
			{
				if (_minButton.Enabled != value)
				{
					_minButton.Enabled = value;
					UpdateSize();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this title uses the active
		/// or inactive color gradient scheme.
		/// </summary>
		public bool Active
		{
			get {return _active;}
			set
			{
				if (_active != value)
				{
					_active = value;
					Invalidate(false);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the dock button is enabled or disabled.
		/// </summary>
		public bool EnableDocking
		{
			get {return _dockButton.Enabled;}
			set
			{
				// Only a docked title can have its dock button disabled; a floating one keeps it
				// enabled so it can redock.
				_dockButton.Enabled = (Docked ? value : true);
			}
		}

		/// <summary>
		/// Gets the width (equal to height) of the buttons.
		/// </summary>
		public int ButtonWidth
		{
			// Square buttons, 5 pixels less than the client height to leave a margin.
			get {return ClientSize.Height - 5;}
		}

		/// <summary>
		/// Gets the minimum size of this control.
		/// Mostly just used to find the minimum width.</summary>
		public Size MinimumSize
		{
			get
			{
				Size bdrSz = DockableForm.DefaultProperties.BorderSize;
				int offset = DockableForm.DefaultProperties.TitleLabelOffsets.Width;
				// Fits four buttons with spacing plus the border, even when some buttons are
				// hidden.
				return new Size(bdrSz.Width+4*(ButtonWidth+offset)+1,
					bdrSz.Height+Height-2);
			}
		}

		private void OnClickHide(object source, EventArgs args)
		{
			if (ClickHide != null)
				ClickHide(source, args);
		}
		private void OnClickDock(object source, EventArgs args)
		{
			if (ClickDock != null)
				ClickDock(source, args);
		}
		private void OnClickMin(object source, EventArgs args)
		{
			if (ClickMinimize != null)
				ClickMinimize(source, args);
		}
		private void OnClickMax(object source, EventArgs args)
		{
			if (ClickMaximize != null)
				ClickMaximize(source, args);
		}

		private void UpdateSize()
		{
			SuspendLayout();
			int width = ButtonWidth;
			int offset = DockableForm.DefaultProperties.TitleLabelOffsets.Width;
			Size buttonSz = new Size(width, width);

			_closeButton.Top = _maxButton.Top = _minButton.Top =
				_dockButton.Top = 2;

			_closeButton.Size = _maxButton.Size = _minButton.Size =
				_dockButton.Size = buttonSz;

			_closeButton.Left = ClientSize.Width - _closeButton.Width - offset;

			// Maximize and minimize show only while floating.
			_maxButton.Visible = !Docked && MaximizeBox;
			// Each button steps left only past a visible neighbour, so hidden buttons leave no
			// gap.
			_maxButton.Left = (Hideable ?
				_closeButton.Left - _maxButton.Width - offset :
				_closeButton.Left);

			_minButton.Visible = !Docked && MinimizeBox;
			_minButton.Left = (_maxButton.Visible ?
				_maxButton.Left - _minButton.Width - offset :
				_maxButton.Left);

			_dockButton.Left = (_minButton.Visible ?
				_minButton.Left - _dockButton.Width - offset :
				_minButton.Left);
			ResumeLayout(false);
			Invalidate(false);
		}

		/// <summary>
		/// Override.
		/// </summary>
		/// <param name="args">Unused.</param>
		protected override void OnFontChanged(EventArgs args)
		{
			// Height depends on the font, so a font change resizes the label and then lays the
			// buttons out through OnSizeChanged.
			Height = Font.Height + _hOffset;
			base.OnFontChanged(args);
		}

		/// <summary>
		/// Override.
		/// </summary>
		/// <param name="args">Unused.</param>
		protected override void OnSizeChanged(EventArgs args)
		{
			UpdateSize();
			base.OnSizeChanged(args);
		}

		/// <summary>
		/// Override.
		/// </summary>
		/// <param name="e">Unused.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				// Height is reapplied on show so the buttons are laid out with the right size.
				Height = Font.Height + _hOffset;
				UpdateSize();
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Override.
		/// </summary>
		/// <param name="args">2D paint arguments.</param>
		protected override void OnPaint(PaintEventArgs args)
		{
			// gradient background
			Rectangle cli = ClientRectangle;
			// take out bottom border
			cli.Height -= 2;
			// Gradient runs from the title colour to a fixed light colour; the bottom 2 pixels
			// stay unfilled.
			Color c = _active ? Color.FromArgb(166, 202, 240) :
				Color.LightGray;
			Brush br = new LinearGradientBrush(cli, TitleColor, c,
				LinearGradientMode.Horizontal);
			args.Graphics.FillRectangle(br, cli);
			br.Dispose();

			// title text
			base.OnPaint(args);
		}

		/// <summary>
		/// Override.
		/// </summary>
		/// <param name="e">Unused.</param>
		protected override void OnClick(EventArgs e)
		{
			// fix the focus bug that occurs when you pressed
			// one of the buttons and then lose focus on this title
			// the button sits in when you press Alt-Tab.
			Select();
			base.OnClick(e);
		}
	}
}
