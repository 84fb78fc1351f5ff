/*
 * Abstract group box with two labelled integer text boxes, one for rows and one for columns, that
 * subclasses relabel and preset. Both boxes are SizeBox instances whose validity check first calls
 * the group's OnTableSizeChanged hook. By default that hook raises TableSizeChanged and accepts,
 * and subclasses may override it to reject values. TableSize maps columns to Width and rows to
 * Height. The group counts as valid only while both boxes are.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for SizeGroupBase.
	/// </summary>
	abstract class SizeGroupBase : GroupBase
	{
		/// <summary>
		/// Text box whose validity also depends on the group that owns it.
		/// </summary>
		new class SizeBox : MagicTextBox
		{
			SizeGroupBase _group;

			public SizeBox(SizeGroupBase group)
			{
				_group = group;
			}

			protected override bool Valid
			{
				// The group's hook runs on every validity check of either box, before the box's
				// own check. A false result makes the box invalid without consulting the base
				// check.
				get { return _group.OnTableSizeChanged() && base.Valid; }
			}
		}

		#region Events

		public event EventHandler TableSizeChanged;

		#endregion

		#region Accessors

		public Size TableSize
		{
			// Columns become Width and rows become Height: 3 rows by 5 columns gives Size(5, 3).
			get { return new Size(colsBox.Integer, rowsBox.Integer); }
			set
			{
				colsBox.Integer = value.Width;
				rowsBox.Integer = value.Height;
			}
		}

		protected TextBoxDomain Domain
		{
			// Applies one domain to both boxes, replacing the one set in the constructor.
			set { rowsBox.Domain = colsBox.Domain = value; }
		}

		public override bool ContentValid
		{
			// Valid only while both boxes are valid.
			get { return rowsBox.ContentValid && colsBox.ContentValid; }
		}

		#endregion

		#region Members

		protected Label rowsLabel;
		protected Label colsLabel;
		protected MagicTextBox rowsBox;
		protected MagicTextBox colsBox;

		#endregion

		#region Constructors

		public SizeGroupBase()
		{
			this.rowsLabel = new Label();
			// Both boxes are SizeBox, so their validity routes through this group's hook. Both
			// report validity changes to the same handler.
			this.rowsBox = new SizeBox(this);
			this.colsLabel = new Label();
			this.colsBox = new SizeBox(this);
			// 
			// rowsLabel
			// 
			this.rowsLabel.Location = new Point(8, 24);
			this.rowsLabel.Size = new Size(72, 24);
			this.rowsLabel.Name = "rowsLabel";
			// The labels and the group title are placeholders that subclasses replace.
			this.rowsLabel.Text = "?";
			this.rowsLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// rowsBox
			// 
			this.rowsBox.Location = new Point(80, 24);
			this.rowsBox.Size = new Size(40, 22);
			this.rowsBox.Text = "1";
			this.rowsBox.TextAlign = HorizontalAlignment.Right;
			this.rowsBox.Domain = TextBoxDomain.NaturalEither;
			this.rowsBox.ContentValidChanged += new EventHandler(this.OnContentValidChanged);
			// 
			// colsLabel
			// 
			this.colsLabel.Location = new Point(8, 56);
			this.colsLabel.Size = new Size(72, 24);
			this.colsLabel.Name = "colsLabel";
			this.colsLabel.Text = "?";
			this.colsLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// colsBox
			// 
			this.colsBox.Location = new Point(80, 56);
			this.colsBox.Size = new Size(40, 22);
			this.colsBox.Text = "1";
			this.colsBox.TextAlign = HorizontalAlignment.Right;
			this.colsBox.Domain = TextBoxDomain.NaturalEither;
			this.colsBox.ContentValidChanged += new EventHandler(this.OnContentValidChanged);
			// 
			// SizeGroupBase
			// 
			this.Controls.Add(rowsLabel);
			this.Controls.Add(rowsBox);
			this.Controls.Add(colsLabel);
			this.Controls.Add(colsBox);
			this.Location = new Point(0, 8);
			this.Size = new Size(128, 88);
			this.Text = "?";
		}

		protected override void Dispose(bool disposing)
		{
			// Unhooks the handlers added in the constructor; a new delegate for the same method
			// and target matches the registered one.
			rowsBox.ContentValidChanged -= new EventHandler(this.OnContentValidChanged);
			colsBox.ContentValidChanged -= new EventHandler(this.OnContentValidChanged);

			base.Dispose (disposing);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Default hook behind each box's validity: it notifies TableSizeChanged listeners and
		/// accepts. An override can return false to mark a box invalid, and one that skips this
		/// base call raises no event.
		/// </summary>
		protected virtual bool OnTableSizeChanged()
		{
			if (TableSizeChanged != null)
			{
				TableSizeChanged(this, EventArgs.Empty);
			}

			return true;
		}

		#endregion
	}
}
