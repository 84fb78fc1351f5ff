/*
 * Edits a LinearPlot inside the plot designer, building on the shared 2D editor controls. The Plot
 * setter copies the plot's bounds, clipping, even-scaling flag and section markers into child
 * controls and hands both axes to the axis tab pages. Apply writes the controls back to the same
 * plot and then has each axis page write to its axis. ContentValid is true only when the bounds
 * group and both axis pages are valid.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using Drareno.Controls;
	using Drareno.Plotting;

	internal class LinearPlotEditor : PlotEditor2D {
		private LinearPlot _plot;
		private BoundsGroup boundsGroup;
		private System.Windows.Forms.CheckBox scaleEven;

		/// <summary>
		/// Besides its own controls, this places the inherited clipping box, section marker group
		/// and axis tabs, and resumes layout on the inherited axis pages too.
		/// </summary>
		internal LinearPlotEditor() {
			boundsGroup = new BoundsGroup();
			scaleEven = new System.Windows.Forms.CheckBox();
			boundsGroup.SuspendLayout();
			smGroup.SuspendLayout();
			SuspendLayout();
			// 
			// boundsGroup
			// 
			boundsGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// scaleEven
			// 
			scaleEven.FlatStyle = FlatStyle.Flat;
			scaleEven.Location = new Point(256, 64);
			scaleEven.Name = "scaleEven";
			scaleEven.Text = "Scale Even";
			// 
			// LinearPlotEditor
			// 
			Controls.Add(boundsGroup);
			Controls.Add(clipping);
			Controls.Add(scaleEven);
			Controls.Add(smGroup);
			Controls.Add(axes);
			ClientSize = new Size(382, 458);
			BackColor = Color.Gainsboro;
			Name = "LinearPlotEditor";
			boundsGroup.ResumeLayout(false);
			smGroup.ResumeLayout(false);
			axes.ResumeLayout(false);
			xAxis.ResumeLayout(false);
			yAxis.ResumeLayout(false);
			ResumeLayout(false);
		}

		public override Plot Plot {
			set {
				// A plot of any other type leaves _plot null, so nothing is loaded and Apply does
				// nothing.
				_plot = value as LinearPlot;
				if (_plot != null) {
					boundsGroup.PlotBounds = new RectangleF(_plot.X, _plot.Y, _plot.Width, _plot.Height);
					clipping.Checked = _plot.Clip;
					scaleEven.Checked = _plot.ScaleEven;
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
		/// Plot fields are written first, then each axis page writes to the axis object it received
		/// in the Plot setter.
		/// </summary>
		public override void Apply() {
			if (_plot != null) {
				RectangleF rf = boundsGroup.PlotBounds;
				_plot.X = rf.X;
				_plot.Y = rf.Y;
				_plot.Width = rf.Width;
				_plot.Height = rf.Height;
				_plot.Clip = clipping.Checked;
				_plot.ScaleEven = scaleEven.Checked;
				_plot.SectionMarkers = smGroup.SectionMarkers;
				xAxis.Apply(); 
				yAxis.Apply();
			}
		}
	}
}
