/*
 * Edits one bar's attributes in a group box: four numeric boxes hold X, Y, Value and TickLen, and
 * a pen combo holds the Pen. The constructor builds and places the child controls. It routes each
 * editor's ContentValidChanged event to the inherited OnContentValidChanged handler. The Bar
 * property either loads a BarAttrib into the controls or builds a new one from them, and
 * ContentValid holds only while all five editors report valid content. Dispose detaches the five
 * handlers before the base disposal runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
	internal class BarGroup : GroupBase
	{
		/// <summary>
		/// The editors are kept as fields because Bar, ContentValid and Dispose read them after
		/// construction; the labels stay locals since nothing touches them later.
		/// </summary>
		private MagicTextBox bxBox;
		private MagicTextBox byBox;
		private MagicTextBox bvalBox;
		private MagicTextBox blenBox;
		private PenCombo bpenCombo;

		public BarGroup()
		{
			Label bxLabel = new Label();
			this.bxBox = new MagicTextBox();
			Label byLabel = new Label();
			this.byBox = new MagicTextBox();
			Label bvalLabel = new Label();
			this.bvalBox = new MagicTextBox();
			Label blenLabel = new Label();
			this.blenBox = new MagicTextBox();
			Label bpenLabel = new Label();
			this.bpenCombo = new PenCombo();
			// 
			// bxLabel
			// 
			bxLabel.Location = new System.Drawing.Point(8, 24);
			bxLabel.Size = new System.Drawing.Size(32, 24);
			// The chained assignment sets Name to the label's identifier; the next line replaces
			// Text, so only Name keeps that string.
			bxLabel.Name = bxLabel.Text = "bxLabel";
			bxLabel.Text = "X:";
			bxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bxBox
			// 
			bxBox.Bounds = new System.Drawing.Rectangle(40, 24, 40, 22);
			bxBox.Text = "0";
			this.bxBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.bxBox.Domain = TextBoxDomain.SignedReal;
			this.bxBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// byLabel
			// 
			byLabel.Bounds = new System.Drawing.Rectangle(96, 24, 32, 24);
			byLabel.Name = byLabel.Text = "byLabel";
			byLabel.Text = "Y:";
			byLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// byBox
			// 
			byBox.Bounds = new System.Drawing.Rectangle(128, 24, 40, 22);
			byBox.Text = "0";
			this.byBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.byBox.Domain = TextBoxDomain.SignedReal;
			this.byBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// bvalLabel
			// 
			bvalLabel.Bounds = new Rectangle(8, 56, 32, 24);
			bvalLabel.Name = bvalLabel.Text = "bvalLabel";
			bvalLabel.Text = "Val:";
			bvalLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// bvalBox
			// 
			bvalBox.Bounds = new Rectangle(40, 56, 40, 22);
			bvalBox.Text = "0";
			this.bvalBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.bvalBox.Domain = TextBoxDomain.SignedReal;
			this.bvalBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// blenLabel
			// 
			blenLabel.Bounds = new Rectangle(96, 56, 32, 24);
			blenLabel.Name = blenLabel.Text = "blenLabel";
			blenLabel.Text = "Len:";
			blenLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// blenBox
			// 
			blenBox.Bounds = new Rectangle(128, 56, 40, 22);
			blenBox.Text = "0";
			this.blenBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.blenBox.Domain = TextBoxDomain.SignedReal;
			this.blenBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// bpenLabel
			// 
			bpenLabel.Bounds = new Rectangle(8, 88, 48, 24);
			bpenLabel.Name = bpenLabel.Text = "bpenLabel";
			bpenLabel.Text = "Pen:";
			bpenLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// bpenCombo
			// 
			bpenCombo.Bounds = new Rectangle(56, 88, 112, 22);
			this.bpenCombo.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			bpenCombo.Text = "";
			// 
			// BarGroup
			// 
			this.Controls.Add(bxLabel);
			this.Controls.Add(this.bxBox);
			this.Controls.Add(byLabel);
			this.Controls.Add(this.byBox);
			this.Controls.Add(bvalLabel);
			this.Controls.Add(this.bvalBox);
			this.Controls.Add(blenLabel);
			this.Controls.Add(this.blenBox);
			this.Controls.Add(bpenLabel);
			this.Controls.Add(this.bpenCombo);
			
			this.Location = new System.Drawing.Point(156, 136);
			this.Size = new System.Drawing.Size(180, 120);
			this.Text = "Bar";
		}

		public BarAttrib Bar
		{
			get
			{
				// Each read builds a new BarAttrib, so changing the returned object does not
				// change the controls; the four numbers are cast to float on the way out.
				BarAttrib bar = new BarAttrib();
				bar.X        = (float)this.bxBox.Number;
				bar.Y        = (float)this.byBox.Number;
				bar.Value    = (float)this.bvalBox.Number;
				bar.TickLen  = (float)this.blenBox.Number;
				bar.Pen      = this.bpenCombo.Pen;
				return bar;
			}
			set
			{
				// A null assignment is ignored and leaves the controls showing their previous
				// values.
				if(value != null)
				{
					this.bxBox.Number   = value.X;
                    this.byBox.Number   = value.Y;
                    this.bvalBox.Number = value.Value;
                    this.blenBox.Number = value.TickLen;
					this.bpenCombo.Pen  = value.Pen;
				}
			}
		}

		public override bool ContentValid
		{
			get
			{
				// Short-circuit AND: the first invalid editor decides the result, and the group
				// counts as valid only when all five are.
				return this.bxBox.ContentValid && 
                       this.byBox.ContentValid && 
					   this.bvalBox.ContentValid && 
					   this.blenBox.ContentValid && 
					   this.bpenCombo.ContentValid;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Removing a freshly created delegate works because delegates compare equal when they
			// wrap the same target and method. The handlers are detached whatever the disposing
			// flag is, before the base class runs its own disposal.
			this.bxBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.byBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.bvalBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.blenBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.bpenCombo.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose(disposing);
		}
	}
}
