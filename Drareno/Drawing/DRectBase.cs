/*
 * Adds a width and height to the position and rotation kept by DShape, giving an abstract
 * rectangle shape. Every Set overload routes to the virtual five-argument Set, so one subclass
 * override sees each way of setting geometry. The Width and Height setters ignore writes when
 * CanResize is false, but Set, Scale and GridAlign write the fields directly. Scale and GridAlign
 * run the base behaviour first and then apply the same step to the size.
 */
using System.Drawing;

namespace Drareno.Drawing {
    public abstract class DRectBase : DShape, IRect {

        protected float _w;
        protected float _h;

        public DRectBase() : base() {
        }

        public DRectBase(float x, float y, float phi) : base(x, y, phi) {
        }

        /// <summary>
        /// No rotation is passed, so the base default applies.
        /// </summary>
        public DRectBase(float x, float y, float w, float h) : base(x, y) {
            _w = w;
            _h = h;
        }

        public DRectBase(float x, float y, float w, float h, float phi) : base(x, y, phi) {
            _w = w;
            _h = h;
        }

        /// <summary>
        /// The position, size and rotation all come from r through the virtual Set.
        /// </summary>
        public DRectBase(RectF r) {
            Set(r);
        }

        public DRectBase(DRectBase r) : base(r) {
            _w = r._w;
            _h = r._h;
        }


        public float Width {
            get { return _w; }
            // When CanResize is false the write is dropped silently, with no error.
            set { if (CanResize) { _w = value; } }
        }

        public float Height {
            get { return _h; }
            set { if (CanResize) { _h = value; } }
        }

        /// <summary>
        /// This is the unrotated box; Phi is not taken into account.
        /// </summary>
        public RectangleF Bounds {
            get {
                return new RectangleF(_x, _y, _w, _h);
            }
        }

        /// <summary>
        /// Widened by the pen width on every side, so a stroke centred on the edge is not cut off.
        /// Pen width 2 on a 100x50 box gives (-2,-2,104,54).
        /// </summary>
        protected override RectangleF ClipBounds {
            get {
                float penWidth = PenWidth;
                float pwx2 = penWidth + penWidth;
                return new RectangleF(-penWidth, -penWidth, _w + pwx2, _h + pwx2);
            }
        }


        public RectF ToRectF() {
            return new RectF(_x, _y, _w, _h, Phi);
        }


        public virtual void Set(float x, float y, float w, float h, float phi) {
            _x = x; _y = y;
            _w = w; _h = h;
            Phi = phi;
        }

        /// <summary>
        /// These overloads reset the rotation to 0 rather than keeping the current Phi.
        /// </summary>
        public void Set(float x, float y, float w, float h) {
            Set(x, y, w, h, 0);
        }

        public void Set(RectF r) {
            Set(r.X, r.Y, r.Width, r.Height, r.Phi);
        }

        public void Set(RectangleF r) {
            Set(r.X, r.Y, r.Width, r.Height, 0);
        }


        public override void Scale(float factor) {
            base.Scale(factor);
            _w *= factor;
            _h *= factor;
        }

        /// <summary>
        /// The size snaps to the grid only when alignSize is set; the base handles the position.
        /// </summary>
        public override void GridAlign(float gridSize, bool alignPos, bool alignSize) {
            base.GridAlign(gridSize, alignPos, alignSize);
            if (alignSize) {
                AlignToGrid(ref _w, gridSize);
                AlignToGrid(ref _h, gridSize);
            }
        }


        public override string ToString() {
            return base.ToString() + "; w=" + Util.Strings.Format(_w) + "; h=" + Util.Strings.Format(_h);
        }
    }
}
