/*
 * Edits a brush through four type-specific panels or, when ShowAll is on, through a PropertyGrid.
 * This file also defines the ContainerCombo base used by the name combos. Setting Brush pushes the
 * same object into every panel and the grid; reading it in panel mode returns the brush of the
 * first panel that reports itself valid. Panel edits and grid edits both end in a BrushChanged
 * event. ContainerCombo tracks whether an edit is in progress, refreshes its list on each
 * drop-down and cancels validation while its text does not resolve.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a graphical interface for constructing a brush object.</summary>
    internal class BrushPropGroup : PropGroupBase
    {
        /// <summary>
        /// Set only while the Brush setter runs, so grid selection changes raised by that setter do
        /// not start another UpdateBrush round.
        /// </summary>
        private bool _updateBrush = false;
        /// <summary>
        /// Holds the last brush assigned; the grid edits this object directly, so in grid mode it
        /// is also the result.
        /// </summary>
        private Brush _brush = null;

        // editor controls
        private Panel panel;
        private BrushPanel solidPanel;
        private BrushPanel hatchPanel;
        private BrushPanel texturePanel;
        private BrushPanel gradientPanel;
        private PropertyGrid grid;

        /// <summary>Constructs a BrushPropGroup with default values.</summary>
        public BrushPropGroup()
        {
            panel = new Panel();
            solidPanel = new SolidBrushPanel();
            hatchPanel = new HatchBrushPanel();
            texturePanel = new TextureBrushPanel();
            gradientPanel = new GradientBrushPanel();
            grid = new PropertyGrid();

            // add them all
            solidPanel.ContentValidChanged += new EventHandler(OnContentValidChanged);
            solidPanel.BrushChanged += new EventHandler(OnBrushChanged);
            hatchPanel.ContentValidChanged += new EventHandler(OnContentValidChanged);
            hatchPanel.BrushChanged += new EventHandler(OnBrushChanged);
            texturePanel.ContentValidChanged += new EventHandler(OnContentValidChanged);
            texturePanel.BrushChanged += new EventHandler(OnBrushChanged);
            gradientPanel.ContentValidChanged += new EventHandler(OnContentValidChanged);
            gradientPanel.BrushChanged += new EventHandler(OnBrushChanged);
            grid.Dock = DockStyle.Fill;
            grid.HelpVisible = false;
            grid.ToolbarVisible = false;
            grid.Visible = false;
            grid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(OnSelectedGridItemChanged);

            panel.Controls.Add(solidPanel);
            panel.Controls.Add(hatchPanel);
            panel.Controls.Add(texturePanel);
            panel.Controls.Add(gradientPanel);
            panel.Dock = DockStyle.Fill;
            panel.Visible = true;

            // add panel
            this.Controls.Add(panel);
            this.Controls.Add(grid);
            this.Location = new Point(8, 104);
            this.Size = new Size(264, 184);
            this.Name = "brushGroup";
            this.Text = "Properties:";
            this.TabStop = false;
            this.Enabled = false;

            // initialize with no brush
            Brush = null;
        }

        // event sender
        public event EventHandler BrushChanged;

        #region Properties

        public override bool ShowAll
        {
            get { return grid.Visible; }
            // The brush is read before switching views because the getter's result depends on
            // grid.Visible. It is then reassigned so the newly shown view holds it.
            set { Brush brush = Brush;
                  panel.Visible = !value;
                  grid.Visible = value;
                  Brush = brush; }
        }

        /// <summary>Gets or sets a brush object based on the settings of the control.
        /// Setting null disables the control.</summary>
        public Brush Brush
        {
            // Panels are checked in the fixed order solid, hatch, texture, gradient. If none is
            // valid, the stored brush is returned, which may be null.
            get { if (!grid.Visible)
                  {  if (solidPanel.Valid) return solidPanel.Brush;
                     if (hatchPanel.Valid) return hatchPanel.Brush;
                     if (texturePanel.Valid) return texturePanel.Brush;
                     if (gradientPanel.Valid) return gradientPanel.Brush;  }
                  return _brush; }
            set { _updateBrush = true;
                  _brush = value;
                  solidPanel.Brush = value;
                  hatchPanel.Brush = value;
                  texturePanel.Brush = value;
                  gradientPanel.Brush = value;
                  grid.SelectedObject = value;
                  // A null brush disables the whole group, as the constructor does on start-up.
                  this.Enabled = (_brush != null);
                  _updateBrush = false; }
        }

        /// <summary>Gets whether the content entered in this control is valid
        /// for return from <see cref="PanelBase.Content"/>.</summary>
        public override bool ContentValid
        {
            // Every panel must be valid, not just the one matching the brush type.
            get { return  solidPanel.ContentValid
                      && hatchPanel.ContentValid
                      && gradientPanel.ContentValid
                      && texturePanel.ContentValid;  }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            solidPanel.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            hatchPanel.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            texturePanel.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            gradientPanel.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            base.Dispose(disposing);
        }
        
        private void OnSelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            // Any change of the selected grid row re-syncs the panels from the grid-edited brush
            // and reports a change.
            UpdateBrush();
        }

        private void OnBrushChanged(object sender, EventArgs e)
        {
            OnBrushChanged();
        }

        protected virtual void OnBrushChanged()
        {
            if (this.BrushChanged != null)
                this.BrushChanged(this, EventArgs.Empty);
        }

        internal void UpdateBrush()
        {
            if (!_updateBrush)
            {
                // Reassigning the same object refreshes the panels from properties the grid may
                // have changed. The flag check above keeps the setter's own grid updates from
                // re-entering here.
                Brush = _brush;  // updates all panels
                OnBrushChanged();
            }
        }

    }

    
    /// <summary>Provides a container combo box for a drawing object type.</summary>
    public abstract class ContainerCombo : TextComboBox
    {
        /// <summary>
        /// True from focus entry until a Validating pass finds the text valid; while it is true,
        /// ContentValid reports false.
        /// </summary>
        protected bool _entered = false;
        private EventHandler _contentValidChanged = null;

        protected abstract bool Valid { get; }
        protected abstract void Init();

        /// <summary>Constructs a <see cref="ContainerCombo"/>.</summary>
        public ContainerCombo()
        {
            _entered = false;
            this.DropDownStyle = ComboBoxStyle.DropDown;
            this.DropDownWidth = 256;
            // The list is filled at construction, so a value can be selected before the first
            // drop-down.
            Init();
        }

        /// <summary>Event is raised when <see cref="ContainerCombo.ContentValid"/> is altered.</summary>
        public event EventHandler ContentValidChanged
        {
            add{
                _contentValidChanged += value;}
            remove{
                _contentValidChanged -= value;}
        }

        /// <summary>Gets whether the content entered in this control is valid
        /// for return from <see cref="ColorCombo.Color"/>, <see cref="PenCombo.Pen"/>,
        /// <see cref="BrushCombo.Brush"/>, etc.</summary>
        public bool ContentValid
        {
            // Valid is evaluated first in every case because the derived getters can also rewrite
            // the text and selection.
            get { bool b = Valid; return (b && !_entered); }
        }

        protected virtual void OnContentValidChanged()
        {
            if (_contentValidChanged != null)
                _contentValidChanged(this, EventArgs.Empty);
        }

        protected override void OnDropDown(EventArgs e)
        {
            // Rebuilding the list on each drop-down picks up names added to the service since the
            // last one.
            Init();
            base.OnDropDown(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            _entered = true;
            OnContentValidChanged();  // notify our clients
            base.OnEnter(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // An invalid entry cancels validation, which in WinForms keeps focus in the combo. The
            // Validating event is still raised afterwards by the base call.
            if(this.Valid)
            {
                _entered = false;
                OnContentValidChanged();   //notify our clients
            }
            else e.Cancel = true;
            base.OnValidating(e);
        }
    }
}
