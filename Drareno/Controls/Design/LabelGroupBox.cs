/*
 * Edits the label settings of a Tick object: label spacing, alignment, font, color, text style,
 * decimal digits, trailing zeroes, direction and offset. The Tick setter keeps a reference to the
 * given object and loads its values into the controls. Apply later writes the controls' values
 * back into that same object, so the Tick does not change until Apply is called. Six of the
 * editors route ContentValidChanged to the inherited OnContentValidChanged handler and take part
 * in ContentValid; the align and style combos and the check box do not. Dispose detaches those six
 * handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Drareno.Plotting;

namespace Drareno.Controls.Design
{
	internal class LabelGroupBox : GroupBase
	{
		/// <summary>
		/// This is the caller's Tick object, not a copy; it is null until a non-null tick is
		/// assigned, or after null is assigned, and then Apply does nothing.
		/// </summary>
		private Tick _tick;
		private AlignCombo alignCombo;
		private FontSelector fontSelector;
		private ColorCombo colorCombo;
		private TextStyleCombo styleCombo;
		private MagicTextBox eachBox;
		private MagicTextBox digitsBox;
		private MagicTextBox directionBox;
		private MagicTextBox offsetBox;
		private CheckBox trailZeroes;

		public LabelGroupBox()
		{
			Label eachLabel = new Label();
			this.eachBox = new MagicTextBox();
			Label alignLabel = new Label();
			this.alignCombo = new AlignCombo();
			Label fontLabel = new Label();
			this.fontSelector = new FontSelector();
			Label colorLabel = new Label();
			this.colorCombo = new ColorCombo();
			Label styleLabel = new Label();
			this.styleCombo = new TextStyleCombo();
			Label digitsLabel = new Label();
			this.digitsBox = new MagicTextBox();
			this.trailZeroes = new System.Windows.Forms.CheckBox();
			Label directionLabel = new Label();
			this.directionBox = new MagicTextBox();
			Label offsetLabel = new Label();
			this.offsetBox = new MagicTextBox();
			// 
			// eachLabel
			// 
			eachLabel.Bounds = new System.Drawing.Rectangle(8, 24, 56, 24);
			eachLabel.Name = eachLabel.Text = "eachLabel";
			eachLabel.Text = "Each:";
			eachLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// eachBox
			// 
			eachBox.Bounds = new System.Drawing.Rectangle(64, 24, 40, 22);
			eachBox.Text = "0";
			this.eachBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// The each box uses the Positive domain while the digits box below is
			// NonNegativeInteger, and both are read and written through Integer rather than
			// Number.
			this.eachBox.Domain = TextBoxDomain.Positive;
			this.eachBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			//
			// alignLabel
			//
			alignLabel.Bounds = new Rectangle(128, 24, 56, 24);
			alignLabel.Name = alignLabel.Text = "alignLabel";
			alignLabel.Text = "Align:";
			alignLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// alignCombo
			//
			alignCombo.Bounds = new Rectangle(184, 24, 124, 22);
			// 
			// fontLabel
			//
			fontLabel.Bounds = new Rectangle(8, 56, 56, 24);
			fontLabel.Name = fontLabel.Text = "fontLabel";
			fontLabel.Text = "Font:";
			fontLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// fontSelector
			//
			fontSelector.Location = new Point(64, 56);
			fontSelector.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			//
			// colorLabel
			//
			colorLabel.Bounds = new Rectangle(8, 88, 56, 24);
			colorLabel.Name = colorLabel.Text = "colorLabel";
			colorLabel.Text = "Color:";
			colorLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// colorCombo
			//
			colorCombo.Bounds = new Rectangle(64, 88, 96, 22);
			colorCombo.Text = "";
			colorCombo.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			//
			// styleLabel
			//
			styleLabel.Bounds = new Rectangle(168, 88, 56, 24);
			styleLabel.Name = styleLabel.Text = "styleLabel";
			styleLabel.Text = "Style:";
			styleLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// styleCombo
			//
			styleCombo.Bounds = new Rectangle(224, 88, 84, 22);
			// 
			// digitsLabel
			// 
			digitsLabel.Bounds = new System.Drawing.Rectangle(8, 120, 112, 24);
			digitsLabel.Name = digitsLabel.Text = "digitsLabel";
			digitsLabel.Text = "Decimal Digits:";
			digitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// digitsBox
			// 
			digitsBox.Bounds = new System.Drawing.Rectangle(120, 120, 40, 22);
			// This box starts at "1", the only editor here whose initial text is neither "0" nor
			// empty.
			digitsBox.Text = "1";
			this.digitsBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.digitsBox.Domain = TextBoxDomain.NonNegativeInteger;
			this.digitsBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// trailZeroes
			// 
			trailZeroes.Bounds = new System.Drawing.Rectangle(172, 120, 124, 24);
			// Name takes the chained value, and Text is then replaced with the visible caption.
			trailZeroes.Name = trailZeroes.Text = "trailZeroes";
			trailZeroes.Text = "Trailing Zeroes";
			trailZeroes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			// 
			// directionLabel
			// 
			directionLabel.Bounds = new System.Drawing.Rectangle(8, 152, 80, 24);
			directionLabel.Name = directionLabel.Text = "directionLabel";
			directionLabel.Text = "Direction:";
			directionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// directionBox
			// 
			directionBox.Bounds = new System.Drawing.Rectangle(88, 152, 72, 22);
			directionBox.Text = "0";
			this.directionBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.directionBox.Domain = TextBoxDomain.SignedReal;
			this.directionBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			//
			// offsetLabel
			//
			offsetLabel.Bounds = new Rectangle(168, 152, 56, 24);
			offsetLabel.Name = offsetLabel.Text = "offsetLabel";
			offsetLabel.Text = "Offset:";
			offsetLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// offsetBox
			//
			offsetBox.Bounds = new Rectangle(224, 152, 72, 22);
			offsetBox.Text = "0";
			offsetBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.offsetBox.Domain = TextBoxDomain.SignedReal;
			this.offsetBox.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);

			// 
			// LabelGroupBox
			// 
			this.Controls.Add(eachLabel);
			this.Controls.Add(this.eachBox);
			this.Controls.Add(alignLabel);
			this.Controls.Add(this.alignCombo);
			this.Controls.Add(fontLabel);
			this.Controls.Add(this.fontSelector);
			this.Controls.Add(colorLabel);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(styleLabel);
			this.Controls.Add(this.styleCombo);
			this.Controls.Add(digitsLabel);
			this.Controls.Add(this.digitsBox);
			this.Controls.Add(this.trailZeroes);
			this.Controls.Add(directionLabel);
			this.Controls.Add(this.directionBox);
			this.Controls.Add(offsetLabel);
			this.Controls.Add(this.offsetBox);
			
			// The group is placed at (8, 76) in its parent's coordinates; the tick tab page adds
			// it without setting bounds, which puts it below that page's raster row, which ends at
			// y 62.
			this.Location = new System.Drawing.Point(8, 76);
			this.Size = new System.Drawing.Size(324, 184);
			this.TabStop = false;
			this.Name = "labelGroup";
			this.Text = "Label:";
		}

		/// <summary>
		/// The property is write-only, so the group never hands the Tick back; callers read the
		/// edited values from their own object after Apply.
		/// </summary>
		public Tick Tick
		{
			set
			{
				_tick = value;
				// Assigning null still clears the stored reference, but the controls keep showing
				// the previous tick's values.
				if (_tick != null)
				{
					eachBox.Integer            = _tick.LabelEach;
					alignCombo.Align           = _tick.Align;
					fontSelector.SelectedFont  = _tick.Font;
					colorCombo.Color           = _tick.TextColor;
					styleCombo.TextStyle       = _tick.TextStyle;
					digitsBox.Integer          = _tick.FractDigits;
					trailZeroes.Checked        = _tick.TrailingZeroes;
					directionBox.Number        = _tick.LabelDirection;
					offsetBox.Number           = _tick.LabelOffset;
				}
			}
		}

		public override bool ContentValid
		{
			get
			{
				// Only the six editors with ContentValidChanged handlers are checked, so
				// alignment, style and the check box cannot make the group invalid.
				return this.eachBox.ContentValid        && 
					   this.colorCombo.ContentValid     && 
					   this.digitsBox.ContentValid      && 
					   this.directionBox.ContentValid   && 
					   this.offsetBox.ContentValid      && 
					   this.fontSelector.ContentValid;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches exactly the six handlers attached in the constructor, before base disposal.
			this.eachBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.colorCombo.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.digitsBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.directionBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.offsetBox.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			this.fontSelector.ContentValidChanged -= new System.EventHandler(this.OnContentValidChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Copies every editor's value into the stored Tick, including the align, style and check
		/// box values that ContentValid ignores; the direction and offset numbers are cast to
		/// float. It does not consult ContentValid itself.
		/// </summary>
		public void Apply()
		{
			if (_tick != null)
			{
				_tick.LabelEach       = eachBox.Integer;
				_tick.Align           = alignCombo.Align;
				_tick.Font            = fontSelector.SelectedFont;
				_tick.TextColor       = colorCombo.Color;
				_tick.TextStyle       = styleCombo.TextStyle;
				_tick.FractDigits     = digitsBox.Integer;
				_tick.TrailingZeroes  = trailZeroes.Checked;
				_tick.LabelDirection  = (float)directionBox.Number;
				_tick.LabelOffset     = (float)offsetBox.Number;
			}
		}
	}
}
