/*
 * Draws the eccentricity view of a cylinder plot. For every curve of every plot it takes a value
 * dp from the curve's x and y offsets and places a figure at the screen height of the curve's
 * projected offset, along one vertical axis. The view scale is taken from the unit factor, or it
 * is fitted to the client area when that factor is near zero. It then makes three passes over the
 * curves: one to measure the extents, one for ellipses, and, after the axis line, one for vectors,
 * dots and labels. Last comes the scale bar and unit text. Parse turns a text into ExcDrawStyles
 * flags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Drawing3D;
using Drareno.Plotting;
using Drareno.Util;

using Math = Drareno.Util.Math;

namespace Drareno.Plotting3D.Cyl
{
    /// <summary>
    /// Ermöglicht das Darstellen der eigentlichen Ansichten in Form von Exzentrizitätsdiagrammen.
    /// </summary>
    public class ExcenterView : VertCylPlotView
    {
		private Pen           _devPen;
        private BarAttrib     _barAttr;

        private ExcDrawStyles _style;
        private float         _dotLen;

		/// <summary>
		/// Tries three forms in turn. First comes an enum name list, case-insensitive, such as
		/// "All" or "Ellipse, Dot". Next comes a run of the letters e, a, v, d and l, where "ed"
		/// gives Ellipse|Dot. Last comes comma- or space-separated prefixes, where "ell,lab" gives
		/// Ellipse|Labels. Unrecognised words add nothing, so text that matches nothing yields 0.
		/// </summary>
		static public new ExcDrawStyles Parse(string str)
		{
			try {
				return (ExcDrawStyles)Enum.Parse(typeof(ExcDrawStyles), str, true);
			}
			catch(Exception) {
			}
		
			ExcDrawStyles styles = 0;
			str = str.ToLower();
			
			// A word built only from these letters, such as "lead", is read letter by letter even
			// if it was meant as a word.
			if(new Regex(@"^[eavdl]+$").Match(str).Success) {
				foreach(char ch in str) switch(ch) {
					case 'e': styles |= ExcDrawStyles.Ellipse; break;
					case 'a': styles |= ExcDrawStyles.Axis; break;
					case 'v': styles |= ExcDrawStyles.Vector; break;
					case 'd': styles |= ExcDrawStyles.Dot; break;
					case 'l': styles |= ExcDrawStyles.Labels; break;
				}
			}
			else {
				string[] seq = str.Split(new char[] { ',', ' ' } );
				foreach(string s in seq) if(s.Length > 0) {
					if(Match(s, "ellipse", 1)) styles |= ExcDrawStyles.Ellipse;
					else if(Match(s, "axis", 1)) styles |= ExcDrawStyles.Axis;
					else if(Match(s, "vector", 1)) styles |= ExcDrawStyles.Vector;
					else if(Match(s, "dot", 1)) styles |= ExcDrawStyles.Dot;
					else if(Match(s, "labels", 1)) styles |= ExcDrawStyles.Labels;
				}
			}
			
			return styles;
		}

		static private bool Match(string text, string pattern, int min)
		{
			// The text must be a prefix of the pattern and at least min characters long. So "v"
			// and "vec" match "vector", while "vectors" does not.
			return pattern.StartsWith(text)
				&& text.Length >= min
				&& text.Substring(0, min) == pattern.Substring(0, min);
		}
		#region Konstruktoren
        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public ExcenterView() {
            Init();
        }

        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public ExcenterView(CylPlotViews views) : base(views) {
            Init();
        }
        
        private void Init() {
            // Defaults are a red deviation pen, a bar value of 1, every style on and a dot size of
            // 1.
            _devPen   = PenContainer.Instance.Red;
            _barAttr  = new BarAttrib();
            _barAttr.Value = 1f;
            _style    = ExcDrawStyles.All;
            _dotLen   = 1f;
        }
		#endregion
		#region Eigenschaften
		/// <summary>
		/// Der Zeichenstift zur Einzeichnung der Exzentrizitätspunkte.
		/// </summary>
		[TypeConverter(typeof(PenConverterNoStd))]
		[Editor(typeof(PenEditor), typeof(UITypeEditor))]
        public Pen DevPen {
            get { return _devPen; }
            set {
                // The event fires only when PenContainer.Equals reports a difference.
                if (!PenContainer.Equals(_devPen, value)) {
                    _devPen = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt an, wie die Datenachse mit dem angegebenen Beschriftungswert
        /// dargestellt wird.
        /// </summary>
        public BarAttrib Bar {
            get { return _barAttr; }
            set {
                // The values are copied into the existing BarAttrib, so its reference stays the
                // same.
                _barAttr.Set(value);
                FireChangedEvent();
            }
        }

        /// <summary>
        /// Gibt den Typ an, auf welche Weise die Daten der Kurven dargestellt
        /// werden.
        /// </summary>
        public ExcDrawStyles DrawStyles {
            get { return _style; }
            set {
                if (_style != value) {
                    _style = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt die Darstellungsgröße in Pixel an, wenn als Exzentrizitätspunkte
        /// ein Kreis dargestellt wird.
        /// </summary>
        public float DotSize {
            get { return _dotLen; }
            set {
                // Negative sizes are clamped, so -3 is stored as 0.
                float size = System.Math.Max(value, 0f);
                if (_dotLen != size) {
                    _dotLen = size;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt die Menge sämtlicher Alias-Objekte zurück, die diese Aliasklasse
        /// enthält.
        /// </summary>
        public override ICollection AliasElements {
            get {
                // Exposes the bar and unit attributes for alias lookup.
                IAlias[] values = new IAlias[2];
                values[0] = _barAttr;
                values[1] = _unitAttr;
                return values;
            }
        }
		#endregion
        /// <summary>
        /// Gibt an, ob ein bestimmter Darstellungsstil aktiv ist.
        /// </summary>
        /// <param name="styles">Der darzustellende Elemente.</param>
        /// <returns>True, wenn der prüfende Darstellungsstil zutrifft.</returns>
        private bool HasStyle(ExcDrawStyles styles) {
            // True if any one of the given flags is set, which is how the combined mask before the
            // third pass is tested.
            return (_style & styles) != 0;
        }

        /// <summary>
        /// Zeichnet die eigentliche Ansicht.
        /// </summary>
        /// <param name="g">Das Grafikobjekt, auf dem gezeichnet werden soll.</param>
		/// <param name="context">Der Kontext (nur bedingt verwendet).</param>
        /// <param name="project">Die Projektion der Zeichnung.</param>
        protected override void DrawPlot(Graphics g, object context, IParallelProjection project) {
            float        wscale = project.WindowScale;
            float       wOffset = project.WindowOffset.Y;

            // There is nothing to draw in a client area of about zero width or height, or with a
            // NaN window scale.
            if (Math.LessEps(ClientWidth) || Math.LessEps(ClientHeight) || float.IsNaN(wscale)) return;

            // note that y component is inverted:
            float         left = ClientWidth / 2;
            // ypos serves only to fit the automatic unit.
            float          ypos = ClientHeight / 2;

            Font           font = _attrib.Font;
            if (font != null) font = FontInfo.ScaleFont(g, font);

            // The vertical scale of ellipses and vectors follows the sine of the X rotation, so a
            // sine of 0.5 makes them half as tall as wide.
            float          fact = Math.SinF(project.RotateX);
            // The original factor is saved so it can be restored after the unit label is drawn.
            float        factor = _unitAttr.Factor;
            float          unit = _unitAttr.Factor;
            
            // A factor of about zero requests auto scaling. For a 200×100 client area and a
            // largest dp of 2.5, unit becomes min(100, 50) / 2.5 = 20 pixels per unit.
            if (!Math.AbsGreaterEps(unit))
            {
                Range rad = Range.CreateMaxMinRange();
                
                for(int pc = 0; pc < Plots.Count; ++pc) {
                    CylPlot plot = Plots[pc] as CylPlot;
                    
                    for(int i = 0; i < plot.Curves.Count; ++i)
                    {
                        PlotCurve3D curve = plot.Curves.GetByIndex(i);
                        
                        float dx = (float) curve.Transform.XOffset;
                        float dy = (float) curve.Transform.YOffset;
                        float dp = (float) Math.SqrAqBq(dx, dy);
                        
                        rad.Adjust(dp);
                    }
                }
                
                if (Math.AbsGreaterEps(rad.Max))
                    unit = System.Math.Min(left, ypos) / rad.Max;
            }

            float          match = System.Math.Abs(fact) * unit;
            // A negative sine flips the vertical direction of vectors and dots.
            float           sub  = System.Math.Sign(fact);

            Range        mainAxis = Range.CreateMaxMinRange();
            Range        offAxis  = Range.CreateMaxMinRange();
            Point3D          pos  = new Point3D();

            for(int pc = 0; pc < Plots.Count; ++pc) {
                CylPlot            plot = Plots[pc] as CylPlot;
                // When Centered is set, an identity transform leaves the curve offsets unrotated
                // by the plot's own transform.
                Transform3D     rotate  = Centered ? new Transform3D() : plot.Transform;
                
                for(int i = 0; i < plot.Curves.Count; ++i) {
                    PlotCurve3D     curve = plot.Curves.GetByIndex(i);
                    
                    float dx = (float) curve.Transform.XOffset;
                    float dy = (float) curve.Transform.YOffset;
                    float dp = (float) Math.SqrAqBq(dx, dy);

                    pos.Set(curve.Transform.Offset);
                    rotate.Mult(pos);

                    PointF    cog   = project.ProjectToWindow(pos);
                    // Screen y grows downward, so the projected height is negated before the
                    // window scale and offset are applied.
                    float       m   = - cog.Y * wscale + wOffset;
                    
                    offAxis.Adjust(m);

                    float tm = unit * dp;

                    // Both signs are added so that Max is the widest half-width and Diff covers
                    // the full width of the widest ellipse.
                    mainAxis.Adjust(-tm);
                    mainAxis.Adjust(+tm);
                }
            }
            
            float      labelLeft;

            // With a left bar, the axis moves so the widest ellipse touches the left edge. For a
            // largest tm of 30, left becomes 30, and with a label offset of 1 the labels start at
            // 61.
            if (_barAlign == HorAlign.Left) {
                left  = mainAxis.Max;
                labelLeft = mainAxis.Diff + _labOffs;
                _attrib.HorAlign = HorAlign.Left;
            }
            else if (_barAlign == HorAlign.Right) {
                left  = ClientWidth - mainAxis.Max;
                labelLeft = ClientWidth - mainAxis.Diff - _labOffs;
                _attrib.HorAlign = HorAlign.Right;
            }
            else if (_labAlign == HorAlign.Left) {
                labelLeft = left - mainAxis.Max - _labOffs;
                _attrib.HorAlign = HorAlign.Right;
            }
            else {
                labelLeft = left + mainAxis.Max + _labOffs;
                _attrib.HorAlign = HorAlign.Left;
            }

            for(int pc = 0; pc < Plots.Count; ++pc) {
                CylPlot            plot = Plots[pc] as CylPlot;
                Transform3D     rotate  = Centered ? new Transform3D() : plot.Transform;

                for(int i = 0; i < plot.Curves.Count; ++i) {
                    PlotCurve3D     curve = plot.Curves.GetByIndex(i);
                    
                    float dx = (float) curve.Transform.XOffset;
                    float dy = (float) curve.Transform.YOffset;
                    float dp = (float) Math.SqrAqBq(dx, dy);

                    pos.Set(curve.Transform.Offset);
                    rotate.Mult(pos);

                    PointF     cog   = project.ProjectToWindow(pos);
                    float       m   = - cog.Y * wscale + wOffset;
                    
                    float      tm   = unit   * dp;
                    float      sm   = match  * dp;

                    // Ellipses whose half-axes are 0.01 pixel or less are skipped.
                    if (HasStyle(ExcDrawStyles.Ellipse) && _axisPen != null && tm > 0.01f && sm > 0.01f) {
                        DrawEllipse(g, _axisPen, left - tm, m - sm, tm + tm, sm + sm);
                    }
                }
            }
            
            // The axis line spans the projected heights collected in the first pass.
            if (HasStyle(ExcDrawStyles.Axis) && _axisPen != null) if(offAxis.IsValid)
                DrawLine(g, _axisPen, left, offAxis.Min, left, offAxis.Max);
            
            if (HasStyle(ExcDrawStyles.Vector | ExcDrawStyles.Dot | ExcDrawStyles.Labels) && _devPen != null)
            for(int pc = 0; pc < Plots.Count; ++pc) {
                CylPlot             plot = Plots[pc] as CylPlot;
                Transform3D      rotate  = Centered ? new Transform3D() : plot.Transform;

                for(int i = 0; i < plot.Curves.Count; ++i) {
                    PlotCurve3D      curve = plot.Curves.GetByIndex(i);
                    
                    float dx = (float) curve.Transform.XOffset;
                    float dy = (float) curve.Transform.YOffset;
                    float dp = (float) Math.SqrAqBq(dx, dy);

                    // The angle of the offset is taken relative to the view's Z rotation, with y
                    // negated to match screen coordinates.
                    double da = Math.Atan2(-dy, dx) - project.RotateZ;

                    pos.Set(curve.Transform.Offset);
                    rotate.Mult(pos);

                    PointF    cog   = project.ProjectToWindow(pos);
                    float       m   = - cog.Y * wscale + wOffset;
                    
                    offAxis.Adjust(m);

                    float tm = unit * dp;
                    float sm = match * dp;

                    float xx =  (float) (Math.CosD(da) * tm);
                    float xy =  (float) (Math.SinD(da) * sm);

                    if (HasStyle(ExcDrawStyles.Vector)) {
                        DrawLine(g, _devPen, left, m, left + xx, m + xy * sub);
                    }
                    if (HasStyle(ExcDrawStyles.Dot)) {
                        // The dot is centred on the vector tip by shifting it back by half its
                        // size.
                        float  exh  = _dotLen / 2;
                        FillEllipse(g, _devPen.Brush, left + xx - exh, m + xy * sub - exh, _dotLen, _dotLen);
                    }
                    
                    if (HasStyle(ExcDrawStyles.Labels) && font != null) {
                        _attrib.Text = FormatLabel(dp);
                        // The transform is saved and restored so that the label translation does
                        // not affect the drawing that follows.
                        Matrix oldMatrix = g.Transform;
                        g.TranslateTransform(labelLeft, m);
                        _attrib.Draw(g, 0, 0);
                        g.Transform = oldMatrix;
                    }
                }
            }

            // The bar length in pixels is its value times unit, so a value of 2 at 20 pixels per
            // unit gives 40 pixels.
            float            sz = _barAttr.Value * unit;	
            _barAttr.DrawX(g, 0f, 0f, sz);
            // During the unit label the factor becomes 1/value, such as 0.5 for a value of 2. The
            // saved factor is then restored, so a factor of zero keeps auto scaling on for the
            // next draw.
            _unitAttr.Factor = 1 / _barAttr.Value;
            DrawContext ctx = context as DrawContext;
            // The unit label gets no border fill when the context asks not to draw the background.
            bool    noBorder = ctx != null && ! ctx.GetBool("DrawBackground");
            _unitAttr.Draw(g, font, _attrib.Brush, GetFillBrush(false, noBorder));
            if (font != null && font != _attrib.Font) font.Dispose();
            _unitAttr.Factor = factor;
        }


    }
}
