/*
 * Provides a tab page that edits the scaling of one PlotAxis through an AutoScale check box plus
 * paper-scale, scale, units and bar groups. Assigning PlotAxis stores the axis and copies its
 * values into the controls. Apply later writes the control values back into that same axis object,
 * so PlotAxis must be assigned first. Each group's ContentValidChanged event is forwarded to the
 * page's OnContentValidChanged handler, and the page's ContentValid is the AND of the four groups.
 */
namespace Drareno.Controls.Design
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	internal class ScaleTabPage : Drareno.Controls.Design.AxisTabPageBase
	{
		private Drareno.Plotting.PlotAxis _axis;
		private System.Windows.Forms.CheckBox autoScale;
		private Drareno.Controls.Design.PScaleGroup pscaleGroup;
		private Drareno.Controls.Design.ScaleGroup scaleGroup;
		private Drareno.Controls.Design.UnitsGroup unitsGroup;
		private Drareno.Controls.Design.BarGroup barGroup;

		public ScaleTabPage()
		{
			this.autoScale = new System.Windows.Forms.CheckBox();
			this.pscaleGroup = new Drareno.Controls.Design.PScaleGroup();
			this.scaleGroup = new Drareno.Controls.Design.ScaleGroup();
			this.unitsGroup = new Drareno.Controls.Design.UnitsGroup();
			this.barGroup = new Drareno.Controls.Design.BarGroup();
			// Layout of each group is suspended while the page is assembled. It is resumed at the
			// end with false, which does not force an immediate layout pass.
			this.pscaleGroup.SuspendLayout();
			this.scaleGroup.SuspendLayout();
			this.unitsGroup.SuspendLayout();
			this.barGroup.SuspendLayout();
			this.pscaleGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			this.scaleGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			this.unitsGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			this.barGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			
			this.autoScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.autoScale.Location = new System.Drawing.Point(16, 8);
			this.autoScale.Size = new System.Drawing.Size(132, 24);
			this.autoScale.Name = "autoScale";
			this.autoScale.Text = "Allow \"AutoScale\"";

			this.Controls.Add(this.autoScale);
			this.Controls.Add(this.scaleGroup);
			this.Controls.Add(this.pscaleGroup);
			this.Controls.Add(this.unitsGroup);
			this.Controls.Add(this.barGroup);

			this.AutoScroll = true;
			this.Name = "scaleTab";
			this.Title = "#2";

			this.pscaleGroup.ResumeLayout(false);
			this.scaleGroup.ResumeLayout(false);
			this.unitsGroup.ResumeLayout(false);
			this.barGroup.ResumeLayout(false);
		}

		public override Drareno.Plotting.PlotAxis PlotAxis
		{
			set 
			{
				// The reference is stored even when it is null. A null axis leaves the controls
				// unchanged and turns Apply into a no-op.
				this._axis = value;
				if ( this._axis!=null )
				{
					this.autoScale.Checked = this._axis.AutoScale;
					this.pscaleGroup.Factor = this._axis.PScale.Scale;
					this.pscaleGroup.MP = this._axis.PScale.Position;
					this.pscaleGroup.MR = this._axis.PScale.Ref;
					this.scaleGroup.M1 = this._axis.M1;
					this.scaleGroup.M2 = this._axis.M2;
					this.unitsGroup.Unit = this._axis.Unit;
					this.barGroup.Bar = this._axis.Bar;
				}
			}
		}

		public override bool ContentValid
		{
			get
			{
				// The check box has no invalid state, so only the four groups are combined. The
				// first invalid group stops the evaluation.
				return this.pscaleGroup.ContentValid
					&& this.scaleGroup.ContentValid
					&& this.unitsGroup.ContentValid
					&& this.barGroup.ContentValid;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Removes the four group subscriptions made in the constructor before the base class
			// disposes the page's controls.
			this.pscaleGroup.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.scaleGroup.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.unitsGroup.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.barGroup.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose( disposing );
		}

		/// <summary>
		/// Copies every control value into the axis given last through PlotAxis. With no axis set,
		/// nothing happens.
		/// </summary>
		public override void Apply()
		{
			if ( this._axis!=null )
			{
				this._axis.AutoScale = this.autoScale.Checked;
				// PScale's fields are written into the existing PScale object. Unit, by contrast,
				// is replaced by the new UnitAttrib that the units group builds on each read.
				this._axis.PScale.Scale = this.pscaleGroup.Factor;
				this._axis.PScale.Position = this.pscaleGroup.MP;
				this._axis.PScale.Ref = this.pscaleGroup.MR;
				this._axis.M1 = this.scaleGroup.M1;
				this._axis.M2 = this.scaleGroup.M2;
				this._axis.Unit = this.unitsGroup.Unit;
				this._axis.Bar = this.barGroup.Bar;
			}
		}
	}
}
