/*
 * Stores four non-negative distances, left, right, top and bottom, and reports changes through the
 * virtual Update hook, which does nothing here and is overridden by SpacingSubject. The
 * single-side setters clamp negatives to 0 and call Update only when the value differs. The Set
 * overloads copy several sides at once and call Update at most once. Width and Height give the
 * horizontal and vertical totals, and All reads or writes the four sides together.
 */
using System;
using System.ComponentModel;

namespace Drareno.Drawing 
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Spacing 
    {
        //------------------------------------------------------------------
        float _top;
        float _left;
        float _right;
        float _bottom;
    
        //------------------------------------------------------------------
        public Spacing() 
        {}
    
        //------------------------------------------------------------------
        public Spacing(float l, float r, float t, float b) 
        {
            // This calls the virtual Update before any derived constructor body has run, so a
            // subclass sees its own fields still unset during this first update.
            Set(l, r, t, b);
        }
    
        //------------------------------------------------------------------
        public bool IsDefault {
            // True for a freshly constructed instance, since the fields start at 0.
            get { return (_left==0.0f && _right==0.0f && _top==0.0f && _bottom==0.0f); }
        }

        #region Left Right Top Bottom
        //------------------------------------------------------------------
        public float Left 
        {
            get {
                return _left;
            }
            set {
                // Negative input becomes 0 and an unchanged value raises no Update; the other
                // three sides follow the same rule.
                float val = Math.Max(0.0f, value);
                if (_left!=val) {
                    _left = val;
                    Update();
                }
            }
        }
    
        //------------------------------------------------------------------
        public float Right 
        {
            get {
                return _right;
            }
            set {
                float val = Math.Max(0.0f, value);
                if (_right!=val) {
                    _right = val;
                    Update();
                }
            }
        }
    
        //------------------------------------------------------------------
        public float Top 
        {
            get {
                return _top;
            }
            set {
                float val = Math.Max(0.0f, value);
                if (_top!=val) {
                    _top = val;
                    Update();
                }
            }
        }
    
        //------------------------------------------------------------------
        public float Bottom 
        {
            get {
                return _bottom;
            }
            set {
                float val = Math.Max(0.0f, value);
                if (_bottom!=val) {
                    _bottom = val;
                    Update();
                }
            }
        }
        #endregion

        //------------------------------------------------------------------
        public float All 
        {
            // returns NaN if not all are equally defined
            get {
                return (_left==_right && _right==_top && _top==_bottom) ? _left : float.NaN;
            }
            set {
                // Unlike the single-side setters this always calls Update, even when all four
                // sides already hold the value.
                _left = _right = _top = _bottom = Math.Max(0.0f, value);
                Update();
            }
        }
        
        //------------------------------------------------------------------
        public float Width
        {
            // Total horizontal spacing, e.g. left 20 and right 15 give 35.
            get { return _left + _right; }
        }
        
        //------------------------------------------------------------------
        public float Height
        {
            get { return _top + _bottom; }
        }
        
        //------------------------------------------------------------------
        protected virtual void Update() {}

        //------------------------------------------------------------------
        public void Set(Spacing s) 
        {
            // Each differing side is copied and Update fires once if any changed; a null source
            // zeroes all sides and always fires.
            bool flag = false;
            if (s!=null) 
            {
                if (_left!=s.Left)     { _left   = s.Left;   flag=true; }
                if (_right!=s.Right)   { _right  = s.Right;  flag=true; }
                if (_top!=s.Top)       { _top    = s.Top;    flag=true; }
                if (_bottom!=s.Bottom) { _bottom = s.Bottom; flag=true; }
            } 
            else 
            {
                _left = _right = _top = _bottom = 0;
                flag = true;
            }
            if (flag) 
            {
                Update();
            }
        }
    
        //------------------------------------------------------------------
        public void Set(float left, float right, float top, float bottom) 
        {
            bool flag = false;
            // Values are stored as given, without the clamp to 0 that the properties apply.
            if (_left!=left)     {_left   = left;   flag = true;}
            if (_right!=right)   {_right  = right;  flag = true;}
            if (_top!=top)       {_top    = top;    flag = true;}
            if (_bottom!=bottom) {_bottom = bottom; flag = true;}
            if (flag) Update();
        }
    
        //------------------------------------------------------------------
        public void Set(PaperInfo info) 
        {
            // Copies the page margins as PaperInfo reports them in its current orientation and
            // always calls Update, even when nothing changed.
            _left   = info.LeftMargin;
            _right  = info.RightMargin;
            _top    = info.TopMargin;
            _bottom = info.BottomMargin;
            Update();
        }

        //------------------------------------------------------------------
        public override string ToString() 
        {
            // Floats use default formatting, e.g. "l=20; r=20; t=25; b=25".
            return "l=" + _left + "; r=" + _right + "; t=" + _top + "; b=" + _bottom;
        }
    }
}
