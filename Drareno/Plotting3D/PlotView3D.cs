/*
 * Abstract base for rectangular 3D plot views. It keeps a clip flag and a Spacing margin, raises
 * Changed only when either one actually changes, and works out the client area inside the margins.
 * DrawForeground moves the origin to the client's top-left corner, optionally clips to the client
 * rectangle, and passes the Graphics and the subclass's Projection to DrawPlot. Subclasses supply
 * Projection, draw in DrawPlot and react to resizing in OnBoundsChanged, which Set calls after the
 * base stores new bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Util;

namespace Drareno.Plotting3D
{
    [Category("Views")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class PlotView3D : DRect
    {
        private bool _clip;
        private Spacing _spacing;

        public event EventHandler Changed;

        protected abstract IParallelProjection Projection { get; }

        public PlotView3D()
        {
            Init();
        }

        public PlotView3D(float x, float y, float w, float h)
            : base(x, y, w, h)
        {
            Init();
        }

        public PlotView3D(RectangleF r)
            : base((RectF)r)
        {
            Init();
        }

        private void Init()
        {
            _spacing = new Spacing();
            _clip = false;
        }

        public override string AliasId
        {
            // For example, an instance whose runtime type is BasisView gives "[BasisView]".
            get { return "[" + GetType().Name + "]"; }
        }

        protected override bool CanRotate
        {
            get { return false; }
        }

        public bool Clip
        {
            get { return _clip; }
            set
            {
                if (_clip != value)
                {
                    _clip = value;
                    FireChangedEvent();
                }
            }
        }

        public Spacing Spacing
        {
            get { return _spacing; }
            // The value is copied into the view's own Spacing with Set instead of replacing the
            // reference, so the getter always hands out that same instance. Editing it directly
            // through the getter raises no Changed event.
            set
            {
                if (!_spacing.Equals(value))
                {
                    _spacing.Set(value);
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// This is the width left after both side margins, never below zero. With _w 100, Left 10
        /// and Right 20 it is 70; if the margins add up to more than _w it is 0.
        /// </summary>
        public float ClientWidth
        {
            get
            {
                float left = _spacing.Left;
                float right = _w - _spacing.Right;
                return System.Math.Max(0f, right - left);
            }
        }

        public float ClientHeight
        {
            get
            {
                float top = _spacing.Top;
                float bottom = _h - _spacing.Bottom;
                return System.Math.Max(0f, bottom - top);
            }
        }

        /// <summary>
        /// These bounds are in the translated coordinates DrawForeground sets up, so they start at
        /// 0,0 rather than at _x,_y.
        /// </summary>
        public RectangleF ClientBounds
        {
            get { return new RectangleF(0f, 0f, ClientWidth, ClientHeight); }
        }

        protected void FireChangedEvent()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public override void Set(float x, float y, float w, float h, float phi)
        {
            // The base stores the new values first, so OnBoundsChanged sees the updated size.
            base.Set(x, y, w, h, phi);
            OnBoundsChanged();
        }

        protected override void DrawForeground(Graphics g, object context)
        {
            // Restoring this saved state at the end undoes both the translation and any clip, so
            // whatever is drawn after this view is unaffected.
            GraphicsState state = g.Save();
            float ox = _x + _spacing.Left;
            float oy = _y + _spacing.Top;
            g.TranslateTransform(ox, oy);

            if (_clip)
            {
                // A copy of the current clip is intersected with the client rectangle, so the view
                // can only narrow a clip already in effect, never widen it.
                Region clip = g.Clip.Clone();
                RectangleF client = new RectangleF(0f, 0f, ClientWidth, ClientHeight);
                DrawContext dc = context as DrawContext;
                // Only in design mode, with a DrawContext that supplies Design.ClipPen, is the
                // client rectangle outlined before the clip is applied.
                bool designMode = dc != null && dc.GetBool("Design.DesignMode");
                if (designMode)
                {
                    Pen clipPen = dc.GetPen("Design.ClipPen");
                    if (clipPen != null)
                        g.DrawRectangle(clipPen, client.X, client.Y, client.Width, client.Height);
                }
                clip.Intersect(client);
                g.Clip = clip;
            }

            DrawPlot(g, context, Projection);
            g.Restore(state);
        }

        public override string ToString()
        {
            // Produces the alias followed by x, y, w and h separated by "; ", each formatted with
            // Strings.Format.
            StringBuilder sb = new StringBuilder(100);
            sb.Append(AliasId);
            sb.Append(' ');
            sb.Append(Strings.Format((double)_x));
            sb.Append("; ");
            sb.Append(Strings.Format((double)_y));
            sb.Append("; ");
            sb.Append(Strings.Format((double)_w));
            sb.Append("; ");
            sb.Append(Strings.Format((double)_h));
            return sb.ToString();
        }

        protected virtual void DrawPlot(Graphics g, object context, IParallelProjection project)
        {
        }

        protected virtual void OnBoundsChanged()
        {
        }
    }
}
