/*
 * Draws a horizontal or vertical ruler for a page view, in millimetres or sixteenths of an inch,
 * lined up with the page's on-screen rectangle and its rotation. Repaint stores the rectangle, the
 * page reference and the angle, then forces an immediate repaint. All drawing happens in
 * OnPaintBackground, which branches on the orientation chosen at construction. Each paint clears
 * the panel and frames it. It then fills a shaded band 5% longer than the page at each end and a
 * lighter band between the scaled page edges, and draws the ticks, the labels and a sunken border.
 * Page units are treated as millimetres, with 25.4 of them per inch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;

using Drareno.Util;
using Drareno.Applic;
using Drareno.Drawing;

namespace Drareno.Controls
{
   public class RulerPanel : Panel
   {
      // Localization
      private static readonly CultureInfo INVARIANT = CultureInfo.InvariantCulture;

      /// <summary>
      /// The horizontal border leaves out the bottom side, and the vertical one leaves out the
      /// right side.
      /// </summary>
      private static readonly Border3DSide H_SIDES = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
      private static readonly Border3DSide V_SIDES = Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;

      // Members
      private RulerInfo _info;
      /// <summary>
      /// Set once in the constructor; it selects the horizontal or the vertical paint routine.
      /// </summary>
      private bool _hor;
      /// <summary>
      /// Page rectangle in this control's pixel coordinates; while it is empty, only the cleared
      /// frame is drawn.
      /// </summary>
      private RectangleF _bounds;
      private IPageRef _pref;
      /// <summary>
      /// Rotation in degrees. The code tests 0, 90, 180 and 270, and _angle / 90 uses integer
      /// division, so 45 falls into the 0° case.
      /// </summary>
      private int _angle;
      /// <summary>
      /// Far alignment makes each rotated vertical label end at its drawing origin.
      /// </summary>
      private StringFormat _vStrFormat;

      // Construction
      public RulerPanel(RulerInfo info, int size, bool hor)
      {
         _info = info;
         _hor = hor;
         _angle = 0;

         _bounds = new RectangleF();
         _pref = null;

         _vStrFormat = new StringFormat();
         _vStrFormat.Alignment = StringAlignment.Far;

         // The panel is fully user-painted and double-buffered, because each repaint clears and
         // redraws the whole ruler.
         base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         base.SetStyle(ControlStyles.UserPaint, true);
         base.SetStyle(ControlStyles.DoubleBuffer, true);
      }

      //--------------
      // Brushes
      private Brush Background
      {
         // Each read creates a new brush, so the caller must dispose it, as the paint routines do
         // with using.
         get { return new SolidBrush( _info.Background ); }
      }

      private Brush ShadedBackground
      {
         get
         {
            Color baseClr = _info.Background;
            // Darkens each channel by 32, clamped at 0, at alpha 200: (240, 240, 240) becomes
            // (208, 208, 208).
            Color shadedClr = Color.FromArgb(200,
               System.Math.Max( baseClr.R - 32, 0),
               System.Math.Max( baseClr.G - 32, 0),
               System.Math.Max( baseClr.B - 32, 0)
               );

            return new SolidBrush(shadedClr);
         }
      }

      // Calculated Members
      private float PageWidth
      {
         // At 90° or 270° the page lies sideways, so its height runs along the horizontal ruler.
         get { return (_angle == 90 || _angle == 270) ? _pref.Page.Height : _pref.Page.Width; }
      }

      private float PageHeight
      {
         get { return (_angle == 90 || _angle == 270) ? _pref.Page.Width : _pref.Page.Height; }
      }

      private float PageLeft
      {
         get
         {
            // Returns the page edge that appears on the left after rotation. The default case also
            // covers 0°.
            switch ( _angle / 90 )
            {  default: return _pref.Page.Left; 
               case 1:  return _pref.Page.Top; 
               case 2:  return _pref.Page.Right; 
               case 3:  return _pref.Page.Bottom; 
            }
         }
      }

      private float PageRight
      {
         get
         {
            switch ( _angle / 90 )
            {  default: return _pref.Page.Right; 
               case 1:  return _pref.Page.Bottom; 
               case 2:  return _pref.Page.Left; 
               case 3:  return _pref.Page.Top; 
            }
         }
      }

      private float PageTop
      {
         get
         {
            switch ( _angle / 90 )
            {  default: return _pref.Page.Top; 
               case 1:  return _pref.Page.Right; 
               case 2:  return _pref.Page.Bottom; 
               case 3:  return _pref.Page.Left; 
            }
         }
      }

      private float PageBottom
      {
         get
         {
            switch ( _angle / 90 )
            {  default: return _pref.Page.Bottom; 
               case 1:  return _pref.Page.Left; 
               case 2:  return _pref.Page.Top; 
               case 3:  return _pref.Page.Right; 
            }
         }
      }

      /// <summary>
      /// Maps the visible left page edge to a pixel x, with factor as pixels per page unit. At 180°
      /// and 270° the edge is measured from the far side to mirror it. Example: bounds X 50, width
      /// 420 and page width 210 give factor 2. At 0° with Left 10 the result is 50 + 2·10 = 70, and
      /// at 180° with Right 200 it is 50 + 2·(210 − 200) = 70 as well.
      /// </summary>
      private int ScaledLeft
      {
         get
         {
            float factor = _bounds.Width / PageWidth;
            float pos;
            switch ( _angle / 90 )
            {  default: pos = _pref.Page.Left; 
                        break;
               case 1:  pos = _pref.Page.Top; 
                        break;
               case 2:  pos = _pref.Page.Width - _pref.Page.Right; 
                        break;
               case 3:  pos = _pref.Page.Height - _pref.Page.Bottom; 
                        break;
            }
            return (int) ( _bounds.X + factor * pos );
         }
      }

      /// <summary>
      /// Same mapping for the right edge; the int cast truncates the pixel value.
      /// </summary>
      private int ScaledRight
      {
         get
         {
            float factor = _bounds.Width / PageWidth;
            float pos;
            switch ( _angle / 90 )
            {  default: pos = _pref.Page.Right; 
                        break;
               case 1:  pos = _pref.Page.Bottom; 
                        break;
               case 2:  pos = _pref.Page.Width - _pref.Page.Left; 
                        break;
               case 3:  pos = _pref.Page.Height - _pref.Page.Top; 
                        break;
            }
            return (int) ( _bounds.X + factor * pos );
         }
      }

      /// <summary>
      /// Vertical counterpart based on the page height along the ruler. Here 90° and 180° measure
      /// from the far side, matching the flip in the vertical draw routines.
      /// </summary>
      private int ScaledTop
      {
         get
         {
            float factor = _bounds.Height / PageHeight;
            float pos;
            switch ( _angle / 90 )
            {  default: pos = _pref.Page.Top; 
                        break;
               case 1:  pos = _pref.Page.Width - _pref.Page.Right; 
                        break;
               case 2:  pos = _pref.Page.Height - _pref.Page.Bottom; 
                        break;
               case 3:  pos = _pref.Page.Left; 
                        break;
            }
            return (int) ( _bounds.Y + factor * pos );
         }
      }

      private int ScaledBottom
      {
         get
         {
            float factor = _bounds.Height / PageHeight;
            float pos;
            switch ( _angle / 90 )
            {  default: pos = _pref.Page.Bottom; 
                        break;
               case 1:  pos = _pref.Page.Width - _pref.Page.Left; 
                        break;
               case 2:  pos = _pref.Page.Height - _pref.Page.Top; 
                        break;
               case 3:  pos = _pref.Page.Right; 
                        break;
            }
            return (int) ( _bounds.Y + factor * pos );
         }
      }

      //--------------
      public void Repaint( RectangleF bounds, IPageRef page, int angle )
      {
         // Invalidate(false) marks only this panel, and Update paints it at once instead of
         // waiting for the message queue, so the ruler is current when Repaint returns.
         _bounds = bounds;
         _pref = page;
         _angle = angle;
         Invalidate( false );
         Update();
      }

      //--------------
      protected override void OnPaintBackground(PaintEventArgs e)
      {
         // The whole ruler is drawn in the background pass.
         if (_hor) OnHorRulerPaint( this, e );
         else OnVertRulerPaint( this, e );
      }

      //--------------
      internal void OnHorRulerPaint(object sender, PaintEventArgs e)
      {
         // Until the first Repaint supplies a page, nothing is painted at all, not even the clear.
         if (_pref != null)
         {
            Graphics g = e.Graphics;
            Panel p = sender as Panel;
            int w = p.Width-1;
            int h = p.Height-1;

            g.Clear( SystemColors.Control );

            // Frame lines on the top, right and bottom; the left edge stays open.
            g.DrawLine( SystemPens.ControlDarkDark, 0, 0, w, 0 );
            g.DrawLine( SystemPens.ControlDarkDark, w, 0, w, h );
            g.DrawLine( SystemPens.ControlDarkDark, 0, h, w, h );

            if (!_bounds.IsEmpty)
            {
               // Fill outer background
               float ext = _bounds.Width / 20f;
               // The shaded band reaches 5% of the page width past each end, rounded to the
               // nearest pixel: bounds X 50 and width 400 give ext 20, l 30 and wdt 440.
               int l = (int) ( _bounds.X - ext + 0.5);
               int wdt = (int) ( _bounds.Width + 2f*ext + 0.5 );
               using ( Brush bg = this.ShadedBackground )
                  g.FillRectangle( bg, l, 0, wdt, h );

               // Fill inner background
               using ( Brush bg = this.Background )
               {
                  // The lighter band spans the page's left and right edges as they appear after
                  // rotation.
                  int l2 = this.ScaledLeft;
                  int r2 = this.ScaledRight;
                  g.FillRectangle( bg, l2, 0, r2-l2, h );
               }

               // Scale
               if (_info.Metric) this.DrawMetricHorRuler( g, p );
               else this.DrawImperialHorRuler( g, p );

               // Border
               ControlPaint.DrawBorder3D( g, l, 0, wdt, h-1, Border3DStyle.Sunken, H_SIDES );
            }
         }
      }
      /// <summary>
      /// Draws one tick per millimetre, with f as pixels per millimetre. Tick length depends on mm
      /// mod 10: multiples of 10 get 80% of the height, fives 60% and the others 40%.
      /// </summary>
      private void DrawMetricHorRuler( Graphics g, Panel p )
      {
         using ( Pen pen = new Pen( _info.Foreground ) )
         using ( Brush tBr = new SolidBrush( _info.LabelColor ) )
         {
            int w = p.Width;
            int h = p.Height-1;
            float f = _bounds.Width/PageWidth;

            float l1 = h*0.80f;
            float l5 = h*0.60f;
            float l10 = h*0.40f;

            // As ticks crowd together, each class takes the next shorter length and the finest
            // becomes a 1-pixel stub. Below 1 px/mm, tens get 40% and the rest 1 px. Below 3
            // px/mm, tens get 60%, fives 40% and singles 1 px.
            if (f<1f)
            {  l1 = l10; l10 = l5 = 1f; }
            else if (f < 3f)
            {  l1 = l5; l5 = l10; l10 = 1f; }

            int label = 0;
            if (_info.Font != null)
            {  SizeF tw = g.MeasureString("222", _info.Font);
               // The width of "222" gauges a three-digit label. If it fits in 4 mm of screen, tens
               // and fives are labelled (2); if it fits in 8 mm, only tens are (1); otherwise none
               // are. For example, f 5 and a 30 px width give 30 < 40, so label is 1.
               label = (tw.Width<f*4f) ? 2: (tw.Width<f*8f) ? 1: 0;
            }

            // The page origin along this axis: Left normally, Top when rotated by 90° or 270°.
            float opos = (_angle == 90 || _angle == 270) ? this._pref.Page.Top : this._pref.Page.Left;
            float ndh = _bounds.X + f*opos;

            // Counting starts at -opos, so the first tick falls on the rectangle's left edge and
            // label 0 on the origin. With opos 10, f 2 and bounds X 50, mm -10 lands at x 49 and
            // mm 0 at 69.
            int mm = (int) ( -opos );
            float pos = 0f;
            float p2 = _bounds.X + _bounds.Width;
            while ( true )
            {
               // Abs is needed because % keeps the sign of a negative mm, so -15 still counts as a
               // five.
               int a = System.Math.Abs(mm) % 10;
               pos = (mm*f + ndh) - 1f;
               // The loop ends once a tick passes the rectangle's right edge; this test runs
               // before any mirroring.
               if (pos > p2) break;
               // At 180° and 270° each tick is mirrored inside the rectangle, so the scale reads
               // from right to left.
               if (_angle >= 180) pos = p2-pos+_bounds.X;
               float len = (a == 5) ? l5: (a == 0) ? l1: l10;
               g.DrawLine( pen, pos, h-len, pos, h-1 );
               if ((a == 0 && label > 0) || (a == 5 && label > 1))
                  g.DrawString( mm.ToString(), _info.Font, tBr, pos+2, 1 );
               mm++;
            }
         }
      }

      /// <summary>
      /// Same scheme in sixteenths of an inch, with 25.4 page units per inch. a is the position
      /// within the inch: 0 is the whole-inch tick, 8 the half, other multiples of 4 the quarters,
      /// other even values the eighths, and odd values the sixteenths.
      /// </summary>
      private void DrawImperialHorRuler( Graphics g, Panel p )
      {
         using ( Pen pen = new Pen( _info.Foreground ) )
         using ( Brush tBr = new SolidBrush( _info.LabelColor ) )
         {
            int w = p.Width;
            int h = p.Height-1;
            float f = _bounds.Width/PageWidth;

            float l1 = h*0.80f;
            float l4 = h*0.65f;
            float l8 = h*0.50f;
            float l2 = h*0.45f;
            float l3 = h*0.30f;

            // Since an inch spans 25.4·f pixels, these bounds mean an inch narrower than about 10,
            // 20, 40 or 80 pixels. Each lower band shifts every tick class one length shorter and
            // turns the finest classes into 1-pixel stubs.
            if (f<0.396875f)
            {
               l1 = l3;
               l4 = l8 = l2 = l3 = 1f;
            }
            else if (f < 0.79375f)
            {  l1 = l2; l4 = l3; l8 = l2 = l3 = 1f;  }
            else if (f < 1.5875f)
            {  l1 = l8; l4 = l2; l8 = l3; l2 = l3 = 1f; }
            else if (f < 3.175f)
            {  l1 = l4; l4 = l8; l8 = l2; l2 = l3; l3 = 1f; }

            int label = 0;
            if (_info.Font != null)
            {  SizeF tw = g.MeasureString("222", _info.Font);
               // Labels go at quarters (3) if "222" fits in a sixth of an inch, at halves (2) if
               // it fits in half an inch, and at whole inches (1) if it fits in an inch.
               label = (tw.Width<f*25.4f/6f) ? 3: (tw.Width<f*25.4f/2f) ? 2: (tw.Width<f*25.4f) ? 1: 0;
            }

            float opos = (_angle == 90 || _angle == 270) ? this._pref.Page.Top : this._pref.Page.Left;
            float ndh = _bounds.X + f*opos;

            // Converts the origin to sixteenths, truncated toward zero. opos 25.4 gives iw -16, so
            // the first tick sits on the rectangle's edge, one inch before the 0 label.
            int iw = (int) ( -(opos*16f/25.4f) );
            float pos = 0f;
            float p2 = _bounds.X + _bounds.Width;
            while ( true )
            {
               int a = iw % 16;
               pos = (((iw*25.4f)/16f) * f + ndh) - 1f;
               if (pos > p2) break;
               if (_angle >= 180) pos = p2-pos+_bounds.X;
               float len = (a == 8) ? l4: (a == 0) ? l1: (a % 4 == 0) ? l8: (a % 2 == 0) ? l2: l3;
               g.DrawLine( pen, pos, h-len, pos, h-1 );
               if ((a == 0 && label > 0) || (a == 8 && label > 1) || (a%4 == 0 && label > 2))
               {  float val = iw/16f;
                  // Labels show inch values in the invariant culture: iw 24 gives "1.5" and iw 4
                  // gives "0.25".
                  g.DrawString( val.ToString(INVARIANT), _info.Font, tBr, pos+2, 1 );
               }
               iw++;
            }
         }
      }


      /// <summary>
      /// Vertical counterpart of OnHorRulerPaint, with the frame on the left, bottom and right,
      /// bands 5% longer than the page above and below, and a border without the right side.
      /// </summary>
      internal void OnVertRulerPaint(object sender, PaintEventArgs e)
      {
         if (_pref != null)
         {
            Graphics g = e.Graphics;
            Panel p = sender as Panel;
            int w = p.Width-1;
            int h = p.Height-1;

            g.Clear( SystemColors.Control );

            g.DrawLine( SystemPens.ControlDarkDark, 0, 0, 0, h );
            g.DrawLine( SystemPens.ControlDarkDark, 0, h, w, h );
            g.DrawLine( SystemPens.ControlDarkDark, w, 0, w, h );

            if (!_bounds.IsEmpty)
            {
               // Fill outer background
               float ext = _bounds.Height / 20f;
               // t and hgt are rounded the same way as l and wdt in the horizontal ruler.
               int t = (int) ( (_bounds.Y - ext) + 0.5);
               int hgt = (int) ( _bounds.Height + 2f*ext + 0.5 );
               using ( Brush bg = this.ShadedBackground )
                  g.FillRectangle( bg, 0, t, w-1, hgt );

               // Fill inner background
               using ( Brush bg = this.Background )
               {
                  int t2 = this.ScaledTop;
                  int b2 = this.ScaledBottom;
                  g.FillRectangle( bg, 0, t2, w-1, b2-t2 );
               }

               // Scale
               if (_info.Metric) this.DrawMetricVertRuler( g, p );
               else this.DrawImperialVertRuler( g, p );

               // Border
               ControlPaint.DrawBorder3D( g, 0, t, w, hgt, Border3DStyle.Sunken, V_SIDES );
            }
         }
      }
      /// <summary>
      /// Follows the horizontal metric ruler along y: tick lengths are fractions of the width, and
      /// ticks run leftward from the right edge.
      /// </summary>
      private void DrawMetricVertRuler( Graphics g, Panel p )
      {
         using ( Pen pen = new Pen( _info.Foreground ) )
         using ( Brush tBr = new SolidBrush( _info.LabelColor ) )
         {
            int w = p.Width-1;
            int h = p.Height;
            float f = _bounds.Height/PageHeight;

            float l1 = w*0.80f;
            float l5 = w*0.60f;
            float l10 = w*0.40f;

            if (f < 1f)
            {  l1 = l10; l10 = l5 = 1f; }
            else if (f < 3f)
            {  l1 = l5; l5 = l10; l10 = 1f; }

            int label = 0;
            if (_info.Font != null)
            {  SizeF tw = g.MeasureString("222", _info.Font);
               label = (tw.Width<f*4f) ? 2: (tw.Width<f*8f) ? 1: 0;
            }

            // The origin is Top normally and Left at 90° or 270°.
            float opos = (_angle == 90 || _angle == 270) ? this._pref.Page.Left : this._pref.Page.Top;
            float ndh = _bounds.Y + f*opos;

            int mm = (int) ( -opos );
            float pos = 0f;
            float p2 = _bounds.Y + _bounds.Height;
            while ( true )
            {
               int a = System.Math.Abs(mm) % 10;
               pos = (mm*f + ndh) - 1f;
               if (pos > p2) break;
               // The vertical scale flips at 90° and 180°, whereas the horizontal one flips at
               // 180° and 270°.
               if (_angle == 90 || _angle == 180) pos = p2-pos+_bounds.Y;
               float len = (a == 5) ? l5: (a == 0) ? l1: l10;
               g.DrawLine( pen, w-len, pos, w-1, pos );
               if ((a==0 && label>0) || (a==5 && label>1))
               {  Matrix oldMat = g.Transform;
                  g.TranslateTransform( 1, pos+2 );
                  g.RotateTransform( -90f );
                  g.DrawString( mm.ToString(), _info.Font, tBr, 0, 0, _vStrFormat );
                  g.Transform = oldMat;
               }
               mm++;
            }
         }
      }

      /// <summary>
      /// Vertical inch scale with the same tick classes, zoom bands and label rules as
      /// DrawImperialHorRuler.
      /// </summary>
      private void DrawImperialVertRuler( Graphics g, Panel p )
      {
         using ( Pen pen = new Pen( _info.Foreground ) )
         using ( Brush tBr = new SolidBrush( _info.LabelColor ) )
         {
            int w = p.Width-1;
            int h = p.Height;
            float f = _bounds.Height/PageHeight;

            float l1 = w*0.80f;
            float l4 = w*0.65f;
            float l8 = w*0.50f;
            float l2 = w*0.45f;
            float l3 = w*0.30f;

            // In the two coarsest bands, the finer classes here get length 0 rather than 1.
            if (f<0.396875f)
            {
               l1 = l3;
               l4 = l8 = l2 = l3 = 0f;
            }
            else if (f < 0.79375f)
            {  l1 = l2; l4 = l3; l8 = l2 = l3 = 0f;  }
            else if (f < 1.5875f)
            {  l1 = l8; l4 = l2; l8 = l3; l2 = l3 = 1f; }
            else if (f < 3.175f)
            {  l1 = l4; l4 = l8; l8 = l2; l2 = l3; l3 = 1f; }

            int label = 0;
            if (_info.Font != null)
            {  SizeF tw = g.MeasureString("222", _info.Font);
               label = (tw.Width<f*25.4f/6f) ? 3: (tw.Width<f*25.4f/2f) ? 2: (tw.Width<f*25.4f) ? 1: 0;
            }

            float opos = (_angle == 90 || _angle == 270) ? this._pref.Page.Left : this._pref.Page.Top;
            float ndh = _bounds.Y + f*opos;

            int iw = (int) ( -(opos*16f/25.4f) );
            float pos = 0f;
            float p2 = _bounds.Y + _bounds.Height;
            while ( true )
            {
               int a = iw % 16;
               pos = (((iw*25.4f)/16f) * f + ndh) - 1f;
               if (pos > p2) break;
               if (_angle == 90 || _angle == 180) pos = p2-pos+_bounds.Y;
               float len = (a == 8) ? l4: (a == 0) ? l1: (a % 4 == 0) ? l8: (a % 2 == 0) ? l2: l3;
               g.DrawLine( pen, w-len, pos, w-1, pos );
               if ((a == 0 && label > 0) || (a == 8 && label > 1) || (a%4 == 0 && label > 2))
               {  float val = iw/16f;
                  // Label placement and rotation work as in DrawMetricVertRuler, with inch values
                  // as the text.
                  Matrix oldMat = g.Transform;
                  g.TranslateTransform( 1, pos+2 );
                  g.RotateTransform( -90f );
                  g.DrawString( val.ToString(INVARIANT), _info.Font, tBr, 0, 0, _vStrFormat );
                  g.Transform = oldMat;
               }
               iw++;
            }
         }
      }
   }
}
