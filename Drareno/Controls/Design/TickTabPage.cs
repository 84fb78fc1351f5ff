/*
 * A tab page that edits one Tick: its length, pen, auto raster and raster, plus its label settings
 * through a nested LabelGroupBox. The Tick setter loads a tick, using a new one in place of null,
 * and passes the same object to the label group, so both write into one shared Tick. Reading Tick
 * first calls Apply, which copies this page's values and then the label group's into that object,
 * so every read also commits the current edits. ContentValid combines this page's four editors
 * with the label group's own result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
	internal class TickTabPage : TabPageBase
	{
		/// <summary>
		/// This field is shared with labelGroup once the setter runs; before that it is null, so
		/// Apply does nothing and the getter returns null.
		/// </summary>
		private Tick _tick;
		private PenCombo tickPenCombo;
		private MagicTextBox lengthBox;
		private MagicTextBox autoRasterBox;
		private MagicTextBox rasterBox;
		private LabelGroupBox labelGroup;

		/// <summary>
		/// ord numbers the page: with ord 2 the page is named "tick2" and titled "Tick 2".
		/// </summary>
		public TickTabPage(int ord)
		{
			Label lengthLabel = new Label();
			this.lengthBox = new MagicTextBox();
			Label tickPenLabel = new Label();
			this.tickPenCombo = new PenCombo();
			Label autoRasterLabel = new Label();
			this.autoRasterBox = new MagicTextBox();
			Label rasterLabel = new Label();
			this.rasterBox = new MagicTextBox();
			this.labelGroup = new LabelGroupBox();

			// 
			// lengthLabel
			// 
			lengthLabel.Bounds = new System.Drawing.Rectangle(8, 8, 88, 24);
			lengthLabel.Name = lengthLabel.Text = "lengthLabel";
			lengthLabel.Text = "Length:";
			lengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lengthBox
			// 
			lengthBox.Bounds = new System.Drawing.Rectangle(96, 8, 56, 22);
			lengthBox.Text = "1";
			lengthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lengthBox.Domain = TextBoxDomain.Positive;
			this.lengthBox.ContentValidChanged += new System.EventHandler(OnContentValidChanged);
			//
			// tickPenLabel
			//
			tickPenLabel.Bounds = new Rectangle(160, 8, 56, 24);
			tickPenLabel.Name = tickPenLabel.Text = "tickPenLabel";
			tickPenLabel.Text = "Pen:";
			tickPenLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// tickPenCombo
			//
			tickPenCombo.Bounds = new Rectangle(216, 8, 112, 22);
			tickPenCombo.Text = "";
			tickPenCombo.ContentValidChanged += new System.EventHandler(OnContentValidChanged);
			// 
			// autoRasterLabel
			// 
			autoRasterLabel.Bounds = new System.Drawing.Rectangle(8, 40, 88, 24);
			autoRasterLabel.Name = autoRasterLabel.Text = "autoRasterLabel";
			autoRasterLabel.Text = "AutoRaster:";
			autoRasterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// autoRasterBox
			// 
			autoRasterBox.Bounds = new System.Drawing.Rectangle(96, 40, 56, 22);
			autoRasterBox.Text = "0";
			autoRasterBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// Auto raster is the only signed-integer editor on the page and is read and written
			// through Integer, while length and raster use the Positive domain.
			this.autoRasterBox.Domain = TextBoxDomain.SignedInteger;
			this.autoRasterBox.ContentValidChanged += new System.EventHandler(OnContentValidChanged);
			//
			// rasterLabel
			//
			rasterLabel.Bounds = new Rectangle(160, 40, 56, 24);
			rasterLabel.Name = rasterLabel.Text = "rasterLabel";
			rasterLabel.Text = "Raster:";
			rasterLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// rasterBox
			//
			rasterBox.Bounds = new Rectangle(216, 40, 48, 22);
			rasterBox.Text = "0";
			rasterBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.rasterBox.Domain = TextBoxDomain.Positive;
			this.rasterBox.ContentValidChanged += new System.EventHandler(OnContentValidChanged);
			//
			// labelGroup
			//
			this.labelGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			// 
			// TickTabPage
			// 
			this.Controls.Add(lengthLabel);
			this.Controls.Add(this.lengthBox);
			this.Controls.Add(tickPenLabel);
			this.Controls.Add(this.tickPenCombo);
			this.Controls.Add(autoRasterLabel);
			this.Controls.Add(this.autoRasterBox);
			this.Controls.Add(rasterLabel);
			this.Controls.Add(this.rasterBox);
			this.Controls.Add(this.labelGroup);

			this.Location = new System.Drawing.Point(4, 25);
			this.Size = new System.Drawing.Size(352, 201);
			this.Name = "tick" + ord;
			this.Title = "Tick " + ord;
		}

		public Tick Tick
		{
			get
			{
				// Apply runs before the reference is returned, so the caller gets the tick filled
				// with the controls' current values, valid or not.
				Apply();
				return _tick;
			}
			set
			{
				// Once the setter has run, _tick is never null again, so later reads return a tick
				// and Apply always writes.
				_tick = (value != null) ? value : new Tick();
				lengthBox.Number            = _tick.Length;
				tickPenCombo.Pen            = _tick.Pen;
				autoRasterBox.Integer       = _tick.AutoRaster;
				rasterBox.Number            = _tick.Raster;
				// The label group must receive this same object, not a copy, because Apply hands
				// the label fields to labelGroup.Apply, which writes into the object it holds.
				this.labelGroup.Tick        = _tick;
			}
		}

		public override bool ContentValid
		{
			get
			{
				return this.lengthBox.ContentValid       && 
					   this.tickPenCombo.ContentValid    && 
					   this.autoRasterBox.ContentValid   && 
					   this.rasterBox.ContentValid       && 
					   this.labelGroup.ContentValid;
			}
		}

		protected override void Dispose(bool disposing)
		{
			this.lengthBox.ContentValidChanged -= new System.EventHandler(OnContentValidChanged);
			this.tickPenCombo.ContentValidChanged -= new System.EventHandler(OnContentValidChanged);
			this.autoRasterBox.ContentValidChanged -= new System.EventHandler(OnContentValidChanged);
			this.rasterBox.ContentValidChanged -= new System.EventHandler(OnContentValidChanged);
			this.labelGroup.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Writes the page's own four fields first, then the label fields through the label group;
		/// length and raster are cast to float.
		/// </summary>
		public override void Apply()
		{
			if(_tick != null)
			{
				_tick.Length                    = (float)lengthBox.Number;
				_tick.Pen                       = tickPenCombo.Pen;
				_tick.AutoRaster                = autoRasterBox.Integer;
				_tick.Raster                    = (float)rasterBox.Number;
				labelGroup.Apply();
			}
		}
	}
}
