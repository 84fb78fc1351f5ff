/*
 * Abstract base for the 2D plot editors. It creates the controls they share: the section marker
 * group, a clipping check box and a tab control holding X and Y axis pages. It does not add them
 * to its own Controls. Subclasses add and position them and read or write them through these
 * protected fields. The validity of both axis pages is routed into OnContentValidChanged.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using Drareno.Controls;
	using Drareno.Plotting;

	internal abstract class PlotEditor2D : PlotEditorBase {
		protected SecMrkGroup smGroup;
		protected CheckBox clipping;
		protected MagicTabControl axes;
		/// <summary>
		/// Each page edits one axis, given to it through its PlotAxis property by the subclass's
		/// Plot setter.
		/// </summary>
		protected AxisTabPage xAxis, yAxis;
		
		internal PlotEditor2D() {
			smGroup = new SecMrkGroup();
			clipping = new CheckBox();
			axes = new MagicTabControl();
			xAxis = new AxisTabPage();
			yAxis = new AxisTabPage();
			
			// 
			// clipping
			// 
			clipping.FlatStyle = FlatStyle.Flat;
			clipping.Location = new Point(256, 32);
			clipping.Name = "clipping";
			clipping.Text = "Clipping";
			// 
			// axes
			// 
			axes.TabPages.Add(xAxis);
			axes.TabPages.Add(yAxis);
			axes.BackColor = Color.Gainsboro;
			axes.Location = new System.Drawing.Point(8, 168);
			axes.Size = new System.Drawing.Size(360, 328);
			axes.Name = "axes";
			axes.Appearance = VisualAppearance.Flat;
			axes.Style = VisualStyle.IDE;
			axes.IDEPixelBorder = true;
			axes.PositionTop = true;
			axes.ShowClose = false;
			axes.ShowArrows = false;
			// 
			// xAxis
			// 
			xAxis.Name = "xAxis";
			xAxis.Title = "X Axis";
			xAxis.Dock = DockStyle.Fill;
			// Validity changes on either axis page reach the editor's handler, which the dialog
			// listens to.
			xAxis.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// yAxis
			// 
			yAxis.Name = "yAxis";
			yAxis.Title = "Y Axis";
			yAxis.Dock = DockStyle.Fill;
			yAxis.ContentValidChanged += new EventHandler(OnContentValidChanged);
		}
	}
}
