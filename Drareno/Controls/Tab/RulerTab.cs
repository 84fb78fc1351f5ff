/*
 * Builds a settings tab that edits ruler options held in one RulerInfo and shows them on a sample
 * ruler drawn over a small user-defined page. The same RulerInfo object is given to the sample
 * panel at construction, kept for the tab's lifetime and returned by the RulerInfo getter.
 * Incoming settings are passed to it through Set. Each control handler writes its change into that
 * object and redraws the sample. The style buttons and sample are enabled only while Show Rulers
 * is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Pages;

namespace Drareno.Controls.Tab
{
	public class RulerTab : TabPage
	{
		public RulerTab( ISettingsDialog parent )
		{
			_parent = parent;
			// Created before the sample panel because the panel is constructed with this instance.
			_info = new RulerInfo();
			GroupBox group = new GroupBox();
			showRulers = new CheckBox();
			unitLabel = new Label();
			unitCombo = new ComboBox();
			fontButton = new Button();
			foreButton = new Button();
			backButton = new Button();
			sample = new RulerPanel( _info, 25, true );
			Label bottom = new Label();
			group.SuspendLayout();
			SuspendLayout();
			//
			// group
			//
			group.Location = new Point( 64, 180 );
			group.Size = new Size( 384, 144 );
			group.Name = "group";
			group.TabStop = false;
			// With no anchors, the group keeps its relative position when the tab is resized
			// instead of sticking to an edge.
			group.Anchor = AnchorStyles.None;
			group.Controls.Add( showRulers );
			group.Controls.Add( unitLabel );
			group.Controls.Add( unitCombo );
			group.Controls.Add( fontButton );
			group.Controls.Add( foreButton );
			group.Controls.Add( backButton );
			group.Controls.Add( sample );
			group.Controls.Add( bottom );
			//
			// showRulers
			//
			showRulers.Location = new Point( 16, 24 );
			showRulers.Size = new Size( 128, 24 );
			showRulers.Name = "showRulers";
			showRulers.Text = "Show Rulers";
			showRulers.AutoCheck = true;
			showRulers.CheckedChanged +=new EventHandler( OnShowRulersChanged );
			//
			// unitLabel
			//
			unitLabel.Location = new Point( 168, 24 );
			unitLabel.Size = new Size( 96, 24 );
			unitLabel.Name = "unitLabel";
			unitLabel.Text = "Ruler Unit:";
			unitLabel.TextAlign = ContentAlignment.MiddleRight;
			//
			// unitCombo
			//
			unitCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			unitCombo.Location = new Point( 272, 24 );
			unitCombo.Size = new Size( 96, 24 );
			unitCombo.Items.Add( "mm" );
			unitCombo.Items.Add( "inch" );
			// Set before the handler is attached, so this initial selection does not write to
			// _info.
			unitCombo.SelectedIndex = 0;
			unitCombo.SelectedIndexChanged +=new EventHandler( OnUnitChanged );
			//
			// fontButton
			//
			fontButton.Location = new Point( 16, 64 );
			fontButton.Size = new Size( 96, 24 );
			fontButton.Name = "fontButton";
			fontButton.Text = "Font";
			fontButton.Click +=new EventHandler( OnClickFont );
			// These buttons start disabled and are switched on only through OnShowRulersChanged
			// when the checkbox becomes checked.
			fontButton.Enabled = false;
			//
			// foreButton
			//
			foreButton.Location = new Point( 144, 64 );
			foreButton.Size = new Size( 96, 24 );
			foreButton.Name = "foreButton";
			foreButton.Text = "Foreground";
			foreButton.Click += new EventHandler( OnClickForeground );
			foreButton.Enabled = false;
			//
			// backButton
			//
			backButton.Location = new Point( 272, 64 );
			backButton.Size = new Size( 96, 24 );
			backButton.Name = "backButton";
			backButton.Text = "Background";
			backButton.Click +=new EventHandler( OnClickBackground );
			backButton.Enabled = false;
			//
			// sample
			//
			PaperInfo paper = new PaperInfo();
			paper.PaperFormat	= PaperFormat.Userdef;
			paper.Orientation	= PageOrientation.Portrait;
			paper.Width			= 100;
			paper.LeftMargin	= 5;
			paper.RightMargin	= 5;
			Page page = new Page();
			page.PaperInfo = paper;
			sample.BackColor = Color.WhiteSmoke;
			sample.Location = new Point( 16, 104 );
			sample.Size = new Size( 352, 28 );
			sample.Repaint( new RectangleF( 25, 0, 300, 20 ), page, 0 );
			//
			// bottom
			//
			bottom.Location = new Point( 15, 104 );
			// One pixel wide at x 15, directly left of the sample at x 16, this dark label draws a
			// left edge line for the sample.
			bottom.Size = new Size( 1, 28 );
			bottom.BackColor = SystemColors.ControlDarkDark;
			//
			// rulerTab
			//
			Controls.Add( group );
			Size = new Size( 512, 520 );
			Name = "RulerTab";
			Text = "Rulers";
			group.ResumeLayout( false );
			ResumeLayout( false );
		}

		public RulerInfo RulerInfo
		{
			get
			{
				return _info;
			}
			set
			{
				// New values go through Set on the existing object, so _info remains the instance
				// given to the sample panel.
				_info.Set( value );
				// Assigning Checked raises OnShowRulersChanged when the state changes, which
				// updates _info.Enabled and the enabled state of the controls.
				showRulers.Checked = _info.Enabled;
				// Index 0 is mm and index 1 is inch, matching the order the items were added.
				unitCombo.SelectedIndex = _info.Metric ? 0 : 1;
				sample.ForeColor = _info.Foreground;
				sample.BackColor = _info.Background;
				sample.Font = _info.Font;
			}
		}

		/// <summary>
		/// Ruler unit has changed, update the sample
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUnitChanged( object sender, EventArgs e )
		{
			// Index 0 means metric, so selecting inch sets Metric to false.
			_info.Metric = ( unitCombo.SelectedIndex == 0 ? true : false );
			((Control)sample).Invalidate( false );
		}

		private void OnShowRulersChanged( object sender, EventArgs e )
		{
			// The chained assignment copies the checkbox state to the setting, the sample and all
			// three style buttons in one step.
			_info.Enabled = sample.Enabled = foreButton.Enabled = backButton.Enabled = fontButton.Enabled = showRulers.Checked;
		}

		private void OnClickForeground( object sender, EventArgs e )
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = _info.Foreground;
			// The owner is null when the parent is not a Form; the dialog still opens, just
			// without a Form owner.
			if ( ( DialogResult.OK ) == dlg.ShowDialog( _parent as Form ) )
			{
				// The colour is stored in the setting and shown on the sample together, and only
				// after OK; a cancelled dialog changes nothing.
				_info.Foreground = sample.ForeColor = dlg.Color;
				((Control)sample).Invalidate( false );
			}
			// The dialog is disposed after each use because a new one is created per click.
			dlg.Dispose();
		}

		private void OnClickBackground( object sender, EventArgs e )
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = _info.Background;
			if ( ( DialogResult.OK ) == dlg.ShowDialog( _parent as Form ) )
			{
				_info.Background = sample.BackColor = dlg.Color;
				((Control)sample).Invalidate( false );
			}
			dlg.Dispose();
		}

		private void OnClickFont( object sender, EventArgs e )
		{
			System.Windows.Forms.FontDialog dlg = new System.Windows.Forms.FontDialog();
				// ShowColor lets the same dialog edit the label colour together with the font.
				dlg.ShowColor	= true;
				dlg.Color		= _info.LabelColor;
				dlg.Font		= _info.Font;
			if ( ( DialogResult.OK ) == dlg.ShowDialog( _parent as Form ) )
			{
				_info.LabelColor	= dlg.Color;
				// The font goes to both the setting and the sample, while the label colour is
				// stored only in the setting.
				_info.Font			= sample.Font = dlg.Font;
				((Control)sample).Invalidate( false );
			}
			dlg.Dispose();
		}

#region Overridden Methods
		/// <summary>
		/// Make sure we continue with layout if we come back into view
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged( EventArgs e )
		{
			// Layout is resumed, with a pending layout run, only when the tab becomes visible.
			if ( Visible )
			{
				((Control)this).ResumeLayout( true );
			}
			base.OnVisibleChanged( e );
		}
#endregion

#region Member Variables
		private CheckBox	showRulers;
		private Label		unitLabel;
		private ComboBox	unitCombo;
		private Button		fontButton;
		private Button		foreButton;
		private Button		backButton;
		private RulerPanel	sample;
		private ISettingsDialog	_parent;
		private RulerInfo	_info;
#endregion
	}
}
