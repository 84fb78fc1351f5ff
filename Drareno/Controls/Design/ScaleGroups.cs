/*
 * Builds three group boxes that edit an axis's scaling: paper scale (a factor plus mp and mr), the
 * m1/m2 scale pair, and units (X, Y, a factor and a free-text label). Each constructor lays out
 * label and text-box pairs at fixed pixel positions and restricts the numeric boxes to a numeric
 * domain. It also routes each numeric box's ContentValidChanged event to the base's
 * OnContentValidChanged handler, and Dispose removes those same subscriptions before base
 * disposal. Numbers are held as double inside the boxes and pass through the properties as float.
 * Each group's ContentValid is the AND of its numeric boxes, which a containing page can combine
 * further.
 */
namespace Drareno.Controls.Design
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	/// <summary>
	/// Paper-scale editor. Its three numbers are read and written one at a time through Factor, MP
	/// and MR rather than as a single object.
	/// </summary>
	internal class PScaleGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox facBox;
		private Drareno.Controls.MagicTextBox mpBox;
		private Drareno.Controls.MagicTextBox mrBox;

		public PScaleGroup()
		{
			System.Windows.Forms.Label facLabel = new System.Windows.Forms.Label();
			this.facBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label mpLabel = new System.Windows.Forms.Label();
			this.mpBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label mrLabel = new System.Windows.Forms.Label();
			this.mrBox = new Drareno.Controls.MagicTextBox();

			facLabel.Location = new System.Drawing.Point(8, 24);
			facLabel.Size = new System.Drawing.Size(56, 24);
			facLabel.Name = "facLabel";
			facLabel.Text = "Factor:";
			facLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.facBox.Location = new System.Drawing.Point(64, 24);
			this.facBox.Size = new System.Drawing.Size(64, 22);
			// Each box starts with the text "0", so an unedited group reports 0 for Factor, MP and
			// MR.
			this.facBox.Text = "0";
			this.facBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.facBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			// All three boxes share one handler, so the base is notified of a change from any of
			// them without knowing which box it came from.
			this.facBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			mpLabel.Location = new System.Drawing.Point(8, 56);
			mpLabel.Size = new System.Drawing.Size(56, 24);
			mpLabel.Name = "mpLabel";
			mpLabel.Text = "mp:";
			mpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.mpBox.Location = new System.Drawing.Point(64, 56);
			this.mpBox.Size = new System.Drawing.Size(64, 22);
			this.mpBox.Text = "0";
			this.mpBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.mpBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.mpBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			mrLabel.Location = new System.Drawing.Point(8, 88);
			mrLabel.Size = new System.Drawing.Size(56, 24);
			mrLabel.Name = "mrLabel";
			mrLabel.Text = "mr:";
			mrLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.mrBox.Location = new System.Drawing.Point(64, 88);
			this.mrBox.Size = new System.Drawing.Size(64, 22);
			this.mrBox.Text = "0";
			this.mrBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.mrBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.mrBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);


			this.Controls.Add(facLabel);
			this.Controls.Add(this.facBox);
			this.Controls.Add(mpLabel);
			this.Controls.Add(this.mpBox);
			this.Controls.Add(mrLabel);
			this.Controls.Add(this.mrBox);

			// This position places the group under the scale group, which starts at y 40 and is 88
			// pixels tall, ending at y 128. Both sit in the page's left column, which is 140
			// pixels wide.
			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Location = new System.Drawing.Point(8, 136);
			this.Size = new System.Drawing.Size(140, 120);
			this.TabStop = false;
			this.Name = "paperScaleGroup";
			this.Text = "Paper Scale:";
		}

		public float Factor
		{
			// Reading narrows the box's double to float. Writing widens the float back exactly, so
			// a value set here reads back unchanged.
			get { return (float)this.facBox.Number; }
			set { this.facBox.Number = (double)value; }
		}

		public float MP
		{
			get { return (float)this.mpBox.Number; }
			set { this.mpBox.Number = (double)value; }
		}

		public float MR
		{
			get { return (float)this.mrBox.Number; }
			set { this.mrBox.Number = (double)value; }
		}

		public override bool ContentValid
		{
			get
			{
				// Short-circuit AND: if facBox is invalid, the other two are not queried. All
				// three must be valid for the group to be valid.
				return this.facBox.ContentValid
					&& this.mpBox.ContentValid
					&& this.mrBox.ContentValid;
			}
		}

		/// <summary>
		/// Removes the three subscriptions made in the constructor, each matched by method and
		/// target, before the base class disposes the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.facBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.mpBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.mrBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);

			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// Edits the m1 and m2 pair through M1 and M2. At (8, 40) with a height of 88, it ends at y
	/// 128, just above the paper-scale group at y 136.
	/// </summary>
	internal class ScaleGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox m1Box;
		private Drareno.Controls.MagicTextBox m2Box;

		public ScaleGroup()
		{
			System.Windows.Forms.Label m1Label = new System.Windows.Forms.Label();
			this.m1Box = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label m2Label = new System.Windows.Forms.Label();
			this.m2Box = new Drareno.Controls.MagicTextBox();

			m1Label.Location = new System.Drawing.Point(8, 24);
			m1Label.Size = new System.Drawing.Size(40, 24);
			m1Label.Name = "m1Label";
			m1Label.Text = "m1:";
			m1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.m1Box.Location = new System.Drawing.Point(64, 24);
			this.m1Box.Size = new System.Drawing.Size(64, 22);
			this.m1Box.Text = "0";
			this.m1Box.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m1Box.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.m1Box.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			m2Label.Location = new System.Drawing.Point(8, 56);
			m2Label.Size = new System.Drawing.Size(40, 24);
			m2Label.Name = "m2Label";
			m2Label.Text = "m2:";
			m2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.m2Box.Location = new System.Drawing.Point(64, 56);
			this.m2Box.Size = new System.Drawing.Size(64, 22);
			this.m2Box.Text = "0";
			this.m2Box.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m2Box.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.m2Box.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			this.Controls.Add(m1Label);
			this.Controls.Add(this.m1Box);
			this.Controls.Add(m2Label);
			this.Controls.Add(this.m2Box);

			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Location = new System.Drawing.Point(8, 40);
			this.Size = new System.Drawing.Size(140, 88);
			this.TabStop = false;
			this.Name = "scaleGroup";
			this.Text = "Scale:";
		}

		public float M1
		{
			get { return (float)this.m1Box.Number; }
			set { this.m1Box.Number = (double)value; }
		}

		public float M2
		{
			get { return (float)this.m2Box.Number; }
			set { this.m2Box.Number = (double)value; }
		}

		public override bool ContentValid
		{
			get
			{
				// Both boxes must be valid. If m1Box fails, m2Box is not consulted.
				return this.m1Box.ContentValid
					&& this.m2Box.ContentValid;
			}
		}

		/// <summary>
		/// Unhooks both boxes from the shared handler before base disposal, mirroring the
		/// constructor's subscriptions.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.m1Box.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.m2Box.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// Edits unit settings as a single UnitAttrib through the Unit property. X, Y and the factor
	/// are numeric boxes, while the label box takes free text.
	/// </summary>
	internal class UnitsGroup : Drareno.Controls.Design.GroupBase
	{
		private Drareno.Controls.MagicTextBox uyBox;
		private Drareno.Controls.MagicTextBox uxBox;
		private Drareno.Controls.MagicTextBox ulabBox;
		private Drareno.Controls.MagicTextBox ufacBox;

		public UnitsGroup()
		{
			System.Windows.Forms.Label uxLabel = new System.Windows.Forms.Label();
			this.uxBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label uyLabel = new System.Windows.Forms.Label();
			this.uyBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label ulabLabel = new System.Windows.Forms.Label();
			this.ulabBox = new Drareno.Controls.MagicTextBox();
			System.Windows.Forms.Label ufacLabel = new System.Windows.Forms.Label();
			this.ufacBox = new Drareno.Controls.MagicTextBox();

			uxLabel.Location = new System.Drawing.Point(8, 24);
			uxLabel.Size = new System.Drawing.Size(32, 24);
			uxLabel.Name = "uxLabel";
			uxLabel.Text = "X:";
			uxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.uxBox.Location = new System.Drawing.Point(40, 24);
			this.uxBox.Size = new System.Drawing.Size(40, 22);
			this.uxBox.Text = "0";
			this.uxBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.uxBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.uxBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			uyLabel.Location = new System.Drawing.Point(96, 24);
			uyLabel.Size = new System.Drawing.Size(32, 24);
			uyLabel.Name = "uyLabel";
			uyLabel.Text = "Y:";
			uyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.uyBox.Location = new System.Drawing.Point(128, 24);
			this.uyBox.Size = new System.Drawing.Size(40, 22);
			this.uyBox.Text = "0";
			this.uyBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.uyBox.Domain = Drareno.Controls.TextBoxDomain.Number;
			this.uyBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			ufacLabel.Location = new System.Drawing.Point(8, 56);
			ufacLabel.Size = new System.Drawing.Size(56, 24);
			ufacLabel.Name = "ufacLabel";
			ufacLabel.Text = "Factor:";
			ufacLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.ufacBox.Location = new System.Drawing.Point(64, 56);
			this.ufacBox.Size = new System.Drawing.Size(104, 22);
			// Unlike every other numeric box in these groups, the factor box starts at 1 rather
			// than 0 and uses the Float domain instead of Number.
			this.ufacBox.Text = "1";
			this.ufacBox.Domain = Drareno.Controls.TextBoxDomain.Float;
			this.ufacBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ufacBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			ulabLabel.Location = new System.Drawing.Point(8, 88);
			ulabLabel.Size = new System.Drawing.Size(56, 24);
			ulabLabel.Name = "ulabLabel";
			ulabLabel.Text = "Label:";
			ulabLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.ulabBox.Location = new System.Drawing.Point(64, 88);
			this.ulabBox.Size = new System.Drawing.Size(104, 22);
			// No Domain and no validity subscription are set for the label box, so its text never
			// affects ContentValid.
			this.ulabBox.Text = "";
			this.ulabBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

			this.Controls.Add(uxLabel);
			this.Controls.Add(this.uxBox);
			this.Controls.Add(uyLabel);
			this.Controls.Add(this.uyBox);
			this.Controls.Add(ufacLabel);
			this.Controls.Add(this.ufacBox);
			this.Controls.Add(ulabLabel);
			this.Controls.Add(this.ulabBox);

			this.Location = new System.Drawing.Point(156, 8);
			this.Size = new System.Drawing.Size(180, 120);
			this.TabStop = false;
			this.Name = "unitsGroup";
			this.Text = "Units:";
		}

		/// <summary>
		/// The getter builds a new UnitAttrib from the boxes on every read. For example, boxes
		/// holding 2, 3, 0.5 and "mm" give X 2, Y 3, Factor 0.5 and Label "mm".
		/// </summary>
		public Drareno.Plotting.UnitAttrib Unit
		{
			get
			{
				Drareno.Plotting.UnitAttrib ua = new Drareno.Plotting.UnitAttrib();
				ua.X = (float)this.uxBox.Number;
				ua.Y = (float)this.uyBox.Number;
				ua.Factor = (float)this.ufacBox.Number;
				ua.Label = this.ulabBox.Text;
				return ua;
			}
			set
			{
				// A null value is ignored, so the boxes keep whatever they showed before.
				if ( value!=null )
				{
					this.uxBox.Number = (double)value.X;
					this.uyBox.Number = (double)value.Y;
					this.ufacBox.Number = (double)value.Factor;
					this.ulabBox.Text = value.Label;
				}
			}
		}

		public override bool ContentValid
		{
			get
			{
				// The label text is excluded, and only the three numeric boxes decide validity.
				return this.uxBox.ContentValid
					&& this.uyBox.ContentValid
					&& this.ufacBox.ContentValid;
			}
		}

		/// <summary>
		/// Unhooks the three numeric boxes. The label box was never subscribed, so it is not
		/// touched here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.uxBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.uyBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.ufacBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose( disposing );
		}
	}
}
