/*
 * Draws the vertical main axis for a set of cylinder plots: a tick and an optional Z-offset label
 * at each curve's projected height, a bar joining the lowest and highest ticks, and the unit name.
 * DrawPlot first picks the bar and label x positions from the alignment settings. It then projects
 * each curve's offset through its plot's transform, or through an identity transform when
 * Centered, and converts the result to a window y.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Alias;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Util;

namespace Drareno.Plotting3D.Cyl
{
	/// <summary>
	/// two-dimensional view of a set of CylPlots
	/// </summary>
	public class MainAxisView : VertCylPlotView
	{
		/// <summary>
		/// Half-width of each tick, and the bar's inset from the edge when it is aligned left or
		/// right.
		/// </summary>
		float	_tickLen = 1f;

		#region overridden properties
		public override System.Collections.ICollection	AliasElements {get {return new IAlias[] {_unitAttr}; }}
		#endregion

		//----------------------------------------------------------------------
		#region constructors and initializers

		public	MainAxisView() : base() {}

		public	MainAxisView(CylPlotViews views) : base(views) {}
		#endregion
		//----------------------------------------------------------------------
		#region public properties
		public	float	TickLength
		{
			get	{return _tickLen;}
			set
			{
				// Negative lengths clamp to zero, and the change event fires only when the stored
				// value actually changes.
				float	len = System.Math.Max(value, 0f);
				if (_tickLen != len)
				{
					_tickLen = len;
					FireChangedEvent();
				}
			}
		}
		#endregion
		//----------------------------------------------------------------------
		#region plot drawing

		protected override void	DrawPlot(Graphics g, object context, IParallelProjection project)
		{
			float	wndScaleF = project.WindowScale;
			float	wndOffsetY = project.WindowOffset.Y;
			// Nothing is drawn for a near-zero client area or an undefined window scale.
			if (Drareno.Util.Math.LessEps(ClientWidth) || Drareno.Util.Math.LessEps(ClientHeight) || float.IsNaN(wndScaleF))
				return;
			
			float	tickLen = _tickLen;
			float	barXLoc, labXLoc, longStartY=0f, longEndY=0f;
			if (_barAlign == HorAlign.LEFT)
			{
				barXLoc = tickLen;
				// For example, tickLen 1 and _labOffs 4 put the label at 1 + 4 + 0.5 = 5.5.
				labXLoc = barXLoc + _labOffs + tickLen/2;
				_attrib.HorAlign = HorAlign.LEFT;
			}
			else if (_barAlign == HorAlign.RIGHT)
			{
				barXLoc = ClientWidth - tickLen;
				labXLoc = barXLoc - _labOffs - tickLen/2;
				_attrib.HorAlign = HorAlign.RIGHT;
			}
			else	// _barAlign == HorAlign.CENTER
			{
				barXLoc = ClientWidth/2;
				// With a centered bar, the label side follows _labAlign, and the text alignment
				// flips so the text runs away from the bar.
				if (_labAlign == HorAlign.LEFT)
				{
					labXLoc = barXLoc - _labOffs - tickLen/2;
					_attrib.HorAlign = HorAlign.RIGHT;
				}
				else
				{
					labXLoc = barXLoc + _labOffs + tickLen/2;
					_attrib.HorAlign = HorAlign.LEFT;
				}
			}

			Font	font = _attrib.Font;
			// The scaled font may be a new object, so it is disposed at the end only if it differs
			// from _attrib.Font.
			if (font != null) font = FontInfo.ScaleFont(g, font);

			//  check the length of the main bar
			Point3D			pnt3D = new Point3D();
			// The range starts empty and grows with each tick's y; if there are no curves it stays
			// invalid and no bar is drawn.
			Range			barRange = Range.CreateMaxMinRange();
				
			for (int i=0; i<Plots.Count; ++i)
			{
				CylPlot	plot = Plots[i] as CylPlot;
				Transform3D	transform = (Centered) ? (new Transform3D()) : plot.Transform;
				for (int j=0; j<plot.Curves.Count; ++j)
				{
					PlotCurve3D	vc = plot.Curves.GetByIndex(j);
					
					pnt3D.Set(vc.Transform.Offset);
					transform.Mult(pnt3D);
					
					PointF	pnt = project.ProjectToWindow(pnt3D);
					// Flips the projected y and maps it into window pixels.
					float	ypos = -pnt.Y*wndScaleF + wndOffsetY;
						
					barRange.Adjust(ypos);
						
					DrawLine(g, _axisPen, barXLoc-tickLen, ypos, barXLoc+tickLen, ypos);

					if (font != null)
					{
						// The label shows the curve's Z offset converted by the unit factor.
						float	zOffs = (float)(vc.Transform.ZOffset*_unitAttr.Factor);

						_attrib.Text = FormatLabel(zOffs);
						// Restoring the transform keeps each label's translation from shifting
						// later drawing.
						Matrix	prevTransform = g.Transform;
						g.TranslateTransform(labXLoc, ypos);
						_attrib.Draw(g, 0f, 0f);
						g.Transform = prevTransform;
					}
				}
			}

			if ((_axisPen != null) && barRange.IsValid)
				DrawLine(g, _axisPen, barXLoc, barRange.Min, barXLoc, barRange.Max);
			
			//  draw the unit name if it is not background
			DrawContext	drawContext = context as DrawContext;
			// The unit name gets a filled background only when a DrawContext is given and its
			// DrawBackground flag is false.
			bool	fillBackground = (drawContext != null) && !drawContext.GetBool("DrawBackground");
			
			_unitAttr.Draw(g, font, _attrib.Brush, GetFillBrush(false, fillBackground));

			//  dispose the scaled font
			if (font != null && font != _attrib.Font) font.Dispose();
		}
		#endregion
	}
}
