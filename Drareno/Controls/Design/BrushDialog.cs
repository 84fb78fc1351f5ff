/*
 * Provides a dialog for picking a named brush from the shared brush service or editing its
 * contents, with a live preview. Choosing or validating a name in the combo reads that brush and
 * pushes it into the property group and preview. Edits in the property group are written back to
 * the service under the combo's current text. Two flags keep these two directions from echoing
 * into each other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Drareno.Services.Drawing;
using Drareno.Drawing;

namespace Drareno.Controls.Design
{
	public class BrushDialog : DialogBase
	{
		static private IBrushService _brushes = BrushContainer.Instance;
		private bool _setBrush  = false;
		private bool _setGroup  = false;
		private BrushCombo      brushCombo;
		private BrushPropGroup  brushGroup;
		private MyDemoPanel     demoPanel;

		public BrushDialog() : base()
		{
			Init();
			Name = "BrushDialog";
			Text = "Select or create a Brush...";
			// Starting with no brush leaves the base dialog's "show all" check box disabled.
			Brush = null;
		}

		/// <summary>
		/// The base constructor calls this through the overridden accessors before this constructor
		/// body runs. The controls are therefore created lazily here, and the null check keeps
		/// later calls from building them twice.
		/// </summary>
		private void Init()
		{
			if(brushCombo==null)
			{
				brushCombo = new BrushCombo();
				brushGroup = new BrushPropGroup();
				demoPanel = new MyDemoPanel();
				brushCombo.Location = new Point(8,24);
				brushCombo.Size = new Size(244,24);
				brushCombo.SelectedIndexChanged += new EventHandler(OnSelectedBrushChanged);
				brushCombo.Validating += new CancelEventHandler(OnValidateBrush);
				brushGroup.BrushChanged += new EventHandler(OnBrushContentsChanged);
			}
		}

		#region Accessors

		public Brush Brush
		{
			get
			{
				return brushCombo.Brush;
			}
			set
			{
				// _setBrush is raised when the value came from the combo itself, so it is not
				// written back. _setGroup makes OnBrushContentsChanged ignore the change event
				// raised by assigning the group.
				if(!_setBrush) brushCombo.Brush = value;
				_setGroup = true;
				brushGroup.Brush = value;
				demoPanel.Brush = value;
				ShowAll = (value!=null);
				_setGroup = false;
			}
		}

		#endregion

		#region Accessor Implementations

		internal override ContainerCombo NameCombo
		{
			get { Init(); return brushCombo; }
		}

		internal override PropGroupBase PropGroup
		{
			get { Init(); return brushGroup; }
		}

		internal override Panel DemoPanel
		{
			get { Init(); return demoPanel; }
		}

		#endregion

		#region Event Handling

		private void UpdateBrush()
		{
			Brush brush = brushCombo.Brush;
			_setBrush = true;
			// Going through the Brush setter with _setBrush raised refreshes the group and preview
			// without writing the value back into the combo.
			Brush = brush;
			_setBrush = false;
		}

		private void OnSelectedBrushChanged(object sender, EventArgs e)
		{
			UpdateBrush();
		}

		private void OnValidateBrush(object sender, CancelEventArgs e)
		{
			UpdateBrush();
		}

		private void OnBrushContentsChanged(object sender, EventArgs e)
		{
			if(!_setGroup)
			{
				string   name  = brushCombo.Text;
				Brush brush = brushGroup.Brush;
				// The edited brush is stored in the shared brush service under whatever text the
				// combo shows, then previewed.
				_brushes.Set(name,brush);
				demoPanel.Brush = brush;
			}
		}

		#endregion

		#region Demo Panel

		private class MyDemoPanel : Panel
		{
			private Brush _brush;

			public Brush Brush
			{
				get {return _brush;}
				set {_brush=value; this.Invalidate();}
			}

			/// <summary>
			/// The brush fills the whole panel in millimetre units after the transform is cleared,
			/// so the pattern starts at the panel origin; with no brush only the plain background
			/// is drawn.
			/// </summary>
			protected override void OnPaintBackground(PaintEventArgs e)
			{
				base.OnPaintBackground(e);
				if(_brush!=null)
				{
					Graphics g = e.Graphics;
					g.PageUnit = GraphicsUnit.Millimeter;
					g.ResetTransform();
					g.FillRectangle(_brush,0,0,this.Width,this.Height);
				}
			}
		}

		#endregion
	}
}
