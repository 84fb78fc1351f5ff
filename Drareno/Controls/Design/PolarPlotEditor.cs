/*
 * Edits a PolarPlot, reusing the shared 2D editor controls. Its bounds group is a RadiusGroup
 * holding only a point, the plot's X and Y, and there is no scale-even box. The Plot setter loads
 * the plot and its two axes into the controls, and Apply writes them back and then applies both
 * axis pages. ContentValid requires the point group and both axis pages to be valid.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using Drareno.Controls;
	using Drareno.Plotting;

	internal class PolarPlotEditor : PlotEditor2D {
		private PolarPlot _plot;
		private RadiusGroup boundsGroup;

		internal PolarPlotEditor() {
			boundsGroup = new RadiusGroup();
			this.boundsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// boundsGroup
			// 
			this.boundsGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// smGroup
			// 
			this.smGroup.Location = new System.Drawing.Point(8, 88);
			// 
			// PolarPlotEditor
			// 
			this.Controls.Add(this.boundsGroup);
			this.Controls.Add(this.clipping);
			this.Controls.Add(this.smGroup);
			this.Controls.Add(this.axes);
			this.ClientSize = new System.Drawing.Size(382, 458);
			BackColor = Color.Gainsboro;
			this.Name = "PolarPlotEditor";
			this.boundsGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public override Plot Plot {
			set {
				// Any non-polar plot leaves _plot null, which turns Plot loading and Apply into
				// no-ops.
				_plot = value as PolarPlot;
				if (_plot != null) {
					// Only the X and Y coordinates are edited here; unlike the linear editor,
					// there is no width or height.
					boundsGroup.PlotBounds = new PointF(_plot.X, _plot.Y);
					clipping.Checked = _plot.Clip;
					smGroup.SectionMarkers = _plot.SectionMarkers;
					xAxis.PlotAxis = _plot.XAxis;
					yAxis.PlotAxis = _plot.YAxis;
				}
			}
		}

		public override bool ContentValid {
			get { return boundsGroup.ContentValid && xAxis.ContentValid && yAxis.ContentValid; }
		}

		/// <summary>
		/// The point and flags are written first, then each axis page writes to the axis it was
		/// given.
		/// </summary>
		public override void Apply() {
			if (_plot != null) {
				PointF pf = boundsGroup.PlotBounds;
				_plot.X = pf.X;
				_plot.Y = pf.Y;
				_plot.Clip = clipping.Checked;
				_plot.SectionMarkers = smGroup.SectionMarkers;
				xAxis.Apply(); 
				yAxis.Apply();
			}
		}
	}
}
