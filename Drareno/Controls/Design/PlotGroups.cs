/*
 * Defines three group boxes for a plot-settings dialog. The first holds a grid spacing number and
 * a pen picker, the second a single number M, and the third marker X and Y numbers with a
 * marker-type picker. Each constructor lays out labelled input controls at fixed pixel positions.
 * It also subscribes the base class's OnContentValidChanged handler to the ContentValidChanged
 * event of each numeric box. Callers move values in and out through properties that narrow the
 * boxes' double Number to float on read and widen it on write. Each group's ContentValid is the
 * AND of the validity of the controls it checks, so one bad entry makes the whole group invalid.
 */
namespace Drareno.Controls.Design
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	/// <summary>
	/// Grid settings. Distance comes from a number-domain text box and Pen from the pen combo, and
	/// the group is valid only when both are.
	/// </summary>
	internal class GridGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox distanceBox;
		private Drareno.Controls.Design.PenCombo gridPenCombo;
		public GridGroup()
		{
			System.Windows.Forms.Label distanceLabel = new System.Windows.Forms.Label();
			this.distanceBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label gridPenLabel = new System.Windows.Forms.Label();
			this.gridPenCombo = new Drareno.Controls.Design.PenCombo();

			distanceLabel.Location = new System.Drawing.Point(8, 24);
			distanceLabel.Size = new System.Drawing.Size(80, 24);
			distanceLabel.Name = "distanceLabel";
			distanceLabel.Text = "Distance:";
			distanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.distanceBox.Location = new System.Drawing.Point(104, 24);
			this.distanceBox.Size = new System.Drawing.Size(72, 22);
			this.distanceBox.Text = "0";
			this.distanceBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.distanceBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// The base handler runs whenever this box reports that its validity changed. The pen
			// combo gets no such subscription here.
			this.distanceBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			gridPenLabel.Location = new System.Drawing.Point(8, 56);
			gridPenLabel.Size = new System.Drawing.Size(48, 24);
			gridPenLabel.Name = "gridPenLabel";
			gridPenLabel.Text = "Pen:";
			gridPenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.gridPenCombo.Location = new System.Drawing.Point(64, 56);
			this.gridPenCombo.Size = new System.Drawing.Size(112, 22);
			this.gridPenCombo.Text = "";

			this.Controls.Add(distanceLabel);
			this.Controls.Add(this.distanceBox);
			this.Controls.Add(this.gridPenCombo);
			this.Controls.Add(gridPenLabel);

			this.Location = new System.Drawing.Point(144, 72);
			this.Size = new System.Drawing.Size(192, 88);
			this.TabStop = false;
			this.Name = "gridGroup";
			this.Text = "Grid:";
		}

		public float Distance
		{
			// The box's double is narrowed to float on read. A value beyond float range, such as
			// 1e40, becomes positive infinity. A typed 0.1 reads back as the nearest float, which
			// is 0.1000000015 when widened again.
			get { return (float)this.distanceBox.Number; }
			set { this.distanceBox.Number = (double)value; }
		}

		public Pen Pen
		{
			get { return this.gridPenCombo.Pen; }
			set { this.gridPenCombo.Pen = value; }
		}

		/// <summary>
		/// Short-circuit AND: if the distance box is invalid, the pen combo is not queried.
		/// </summary>
		public override bool ContentValid
		{
			get { return this.distanceBox.ContentValid
					&& this.gridPenCombo.ContentValid;
			}
		}
	}

	/// <summary>
	/// Holds one numeric value M, edited through the M property. The group is valid exactly when
	/// its single box is valid.
	/// </summary>
	internal class YofXAxisGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox mBox;

		public YofXAxisGroup()
		{
			System.Windows.Forms.Label mLabel = new System.Windows.Forms.Label();
			this.mBox = new Drareno.Controls.MagicTextBox();

			mLabel.Location = new System.Drawing.Point(8, 24);
			mLabel.Size = new System.Drawing.Size(48, 24);
			mLabel.Name = "mLabel";
			mLabel.Text = "M:";
			mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.mBox.Location = new System.Drawing.Point(64, 24);
			this.mBox.Size = new System.Drawing.Size(112, 22);
			this.mBox.Text = "0";
			this.mBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.mBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.mBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			this.Controls.Add(mLabel);
			this.Controls.Add(this.mBox);

			this.Location = new System.Drawing.Point(144, 72);
			this.Size = new System.Drawing.Size(192, 56);
			this.TabStop = false;
			this.Name = "yOfXGroup";
			this.Text = "Y of X Axis:";
		}

		/// <summary>
		/// Uses the same float/double round trip as Distance. Writing 2.5f sets the box's Number to
		/// exactly 2.5, since that value fits a float without rounding.
		/// </summary>
		public float M
		{
			get { return (float)this.mBox.Number; }
			set { this.mBox.Number = (double)value; }
		}

		public override bool ContentValid
		{
			get { return this.mBox.ContentValid; }
		}
	}

	internal class MarkerGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox mxBox;
		private Drareno.Controls.MagicTextBox myBox;
		private Drareno.Controls.Design.MarkerCombo mtypeCombo;

		public MarkerGroup()
		{
			System.Windows.Forms.Label mxLabel = new System.Windows.Forms.Label();
			this.mxBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label myLabel = new System.Windows.Forms.Label();
			this.myBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label mtypeLabel = new System.Windows.Forms.Label();
			this.mtypeCombo = new Drareno.Controls.Design.MarkerCombo();

			mxLabel.Location = new System.Drawing.Point(8, 24);
			mxLabel.Size = new System.Drawing.Size(24, 24);
			mxLabel.Name = "mxLabel";
			mxLabel.Text = "X:";
			mxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.mxBox.Location = new System.Drawing.Point(32, 24);
			this.mxBox.Size = new System.Drawing.Size(48, 22);
			this.mxBox.Text = "0";
			this.mxBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.mxBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.mxBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			myLabel.Location = new System.Drawing.Point(104, 24);
			myLabel.Size = new System.Drawing.Size(24, 24);
			myLabel.Name = "myLabel";
			myLabel.Text = "Y:";
			myLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.myBox.Location = new System.Drawing.Point(128, 24);
			this.myBox.Size = new System.Drawing.Size(48, 22);
			this.myBox.Text = "0";
			this.myBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.myBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.myBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			mtypeLabel.Location = new System.Drawing.Point(8, 56);
			mtypeLabel.Size = new System.Drawing.Size(56, 24);
			mtypeLabel.Name = "mtypeLabel";
			mtypeLabel.Text = "Type:";
			mtypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.mtypeCombo.Location = new System.Drawing.Point(64, 56);
			this.mtypeCombo.Size = new System.Drawing.Size(112, 24);

			this.Controls.Add(mxLabel);
			this.Controls.Add(this.mxBox);
			this.Controls.Add(myLabel);
			this.Controls.Add(this.myBox);
			this.Controls.Add(mtypeLabel);
			this.Controls.Add(this.mtypeCombo);

			this.Location = new System.Drawing.Point(144, 168);
			this.Size = new System.Drawing.Size(192, 88);
			this.TabStop = false;
			this.Name = "markerGroup";
			this.Text = "Marker:";
		}

		/// <summary>
		/// The getter builds a fresh MarkerAttrib on every read, so changing the returned object
		/// does not change the boxes. Edits must be assigned back through the setter.
		/// </summary>
		public Drareno.Plotting.MarkerAttrib Marker
		{
			get
			{
				Drareno.Plotting.MarkerAttrib ma = new Drareno.Plotting.MarkerAttrib();
				ma.X = (float)this.mxBox.Number;
				ma.Y = (float)this.myBox.Number;
				ma.Id = this.mtypeCombo.MarkerId;
				return ma;
			}
			set
			{
				// A null value is ignored, and the boxes and the combo keep their previous
				// contents.
				if ( value!=null )
				{
					this.mxBox.Number = (double)value.X;
					this.myBox.Number = (double)value.Y;
					this.mtypeCombo.MarkerId = value.Id;
				}
			}
		}

		public override bool ContentValid
		{
			get
			{
				// Validity depends on the two coordinate boxes alone.
				return this.mxBox.ContentValid && this.myBox.ContentValid;
			}
		}

		/// <summary>
		/// Unsubscribing with new delegate instances works because delegates compare equal when
		/// they wrap the same method on the same target. The handlers are removed before base
		/// disposal, while the boxes are still live.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.mxBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.myBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose( disposing );
		}
	}
}
