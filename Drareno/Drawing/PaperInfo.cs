/*
 * Models a sheet of paper in millimetres: a format, an orientation, a size and four margins, with
 * change notification. Sizes and margins are stored in portrait terms, and the public properties
 * rotate them on read and write when the page is landscape. Predefined formats compute their size
 * in the PaperFormat setter, while Width, Height and Size only take effect for Userdef. Each
 * setter that changes state reports through FireChangedEvent. A shared lock level lets the nested
 * setters inside a compound operation such as Set, Size, AllMargins or a format change stay
 * silent, so the outer operation raises Changed itself. Static helpers parse format and
 * orientation names from text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Drareno.Util;

namespace Drareno.Drawing 
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand an instance into its individual
    /// properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PaperInfo 
    {
        //---------------------------------------------------------------------------------
        public event EventHandler Changed;
    
        //---------------------------------------------------------------------------------
        private PaperFormat _format;
        private PageOrientation _orientation;
        /// <summary>
        /// _width and _height hold the portrait dimensions in millimetres, and Width and Height
        /// swap them for landscape.
        /// </summary>
        private float _width, _height;
        /// <summary>
        /// Margins are kept in portrait terms too: in landscape LeftMargin reads _top, TopMargin
        /// _right, RightMargin _bottom and BottomMargin _left, so with these defaults a landscape
        /// page shows left 25 and top 20.
        /// </summary>
        private float _top  = 25.0f;
        private float _left = 20.0f;
        private float _right = 20.0f;
        private float _bottom = 25.0f;

        /// <summary>
        /// Level of the compound operation in progress; FireChangedEvent only fires when its level
        /// argument equals this value, and then resets it to None.
        /// </summary>
        private LockLevel _lockLevel = LockLevel.None;

        //---------------------------------------------------------------------------------
        private LockLevel Lock 
        {
            set 
            {
                // Keeps whichever level has the larger underlying value, so a nested setter can
                // raise the level but cannot lower one set by an enclosing call.
                _lockLevel = (LockLevel)System.Math.Max((int)_lockLevel, (int)value);
            }
        }

        //---------------------------------------------------------------------------------
        public PaperInfo(PaperFormat format, PageOrientation orient) 
        {
            // Orientation is set before the format so that the margin re-clamp inside the
            // PaperFormat setter measures against the final orientation's width and height.
            Orientation = orient;
            PaperFormat = format;
        }

        //---------------------------------------------------------------------------------
        public PaperInfo(PaperInfo info) 
        {
            // If info is null, Set does nothing, so the new instance keeps a zero size and the
            // declared margin defaults.
            Set(info);
        }

        //---------------------------------------------------------------------------------
        public PaperInfo(PaperFormat format): this(format, PageOrientation.Portrait) 
        {}

        //---------------------------------------------------------------------------------
        public PaperInfo() : this(PaperFormat.A4, PageOrientation.Portrait) 
        {}
    
        //---------------------------------------------------------------------------------
        public PaperInfo(string layout) : this(layout, 210, 297) // assume A4 portrait
        {}

        //---------------------------------------------------------------------------------
        public PaperInfo(string layout, float width, float height) 
        {
            // A layout that is null or a single character falls back to A4 portrait. Otherwise the
            // text before the first comma is the format and the text after it is the orientation,
            // e.g. "A3,landscape" gives A3 landscape and "A3," gives A3 portrait because nothing
            // follows the comma.
            if (layout!=null && layout.Length>1) 
            {
                int i = layout.IndexOf(',');
                string format = (i<0) ? layout : layout.Substring(0, i);
                string orient = (i>=0 && i<layout.Length-1) ? layout.Substring(i+1) : null;
                PaperFormat = ParseFormat(format);
                Orientation = ParseOrientation(orient);
            } 
            else 
            {
                PaperFormat = PaperFormat.A4;
                Orientation = PageOrientation.Portrait;
            }
            // These only take effect when the parsed format is Userdef, which is also what an
            // unknown or empty format name parses to; for predefined formats the size comes from
            // the format and these values are ignored.
            Width = width;
            Height = height;
        }

        //---------------------------------------------------------------------------------
        public bool Landscape 
        {
            get { return !Portrait; }
            set { Portrait = !value; }
        }

        //---------------------------------------------------------------------------------
        public bool Portrait 
        {
            get { return Orientation==PageOrientation.Portrait; }
            set { Orientation = value ? PageOrientation.Portrait : PageOrientation.Landscape; }
        }

        //---------------------------------------------------------------------------------
        public PaperFormat PaperFormat 
        {
            get { return _format; }
            set 
            {
                if (_format!=value) 
                {
                    // lock(this) is re-entrant for the same thread, so the nested margin setters
                    // below, which lock the same object, do not block.
                    lock(this) 
                    {
                        // Setting the level to PaperFormat keeps the margin setters below, which
                        // fire only at level None, from raising Changed; the call at the end
                        // raises it once.
                        Lock = LockLevel.PaperFormat;
                        _format = value;
                        // Predefined sizes are portrait millimetres: A0 to A7 are computed from
                        // ISO 216, while formats A to E use fixed values.
                        switch (_format) 
                        {
                            case PaperFormat.A0: SetDinSize(0); break;
                            case PaperFormat.A1: SetDinSize(1); break;
                            case PaperFormat.A2: SetDinSize(2); break;
                            case PaperFormat.A3: SetDinSize(3); break;
                            case PaperFormat.A4: SetDinSize(4); break;
                            case PaperFormat.A5: SetDinSize(5); break;
                            case PaperFormat.A6: SetDinSize(6); break;
                            case PaperFormat.A7: SetDinSize(7); break;
                            case PaperFormat.A:  _width=215.9f;  _height=279.4f;    break;
                            case PaperFormat.B:  _width=279.4f;  _height=431.8f;    break;
                            case PaperFormat.C:  _width=420;     _height=593.97f;   break;
                            case PaperFormat.D:  _width=593.97f; _height=840;       break;
                            case PaperFormat.E:  _width=840;     _height=1187.94f;  break;
                            // Any other format, Userdef included, starts from 210 by 296.98;
                            // Userdef sizes are then changed through Width, Height or Size.
                            default:  _width=210;   _height=296.98f;   break;
                        }
                        // Re-assigning each margin to itself re-runs its clamp against the new
                        // size, e.g. on A7 (about 74.3 by 105.1 mm) a 60 mm left margin with a 20
                        // mm right margin drops to about 54.3.
                        LeftMargin   = LeftMargin;
                        RightMargin  = RightMargin;
                        TopMargin    = TopMargin;
                        BottomMargin = BottomMargin;
                        FireChangedEvent(true, LockLevel.PaperFormat);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        private void SetDinSize(int index) 
        {
            // Portrait height is the index-th ISO 216 base length and width is the next one, e.g.
            // index 4 gives about 297.3 by 210.2 mm.
            _height = (float)DinBase(index);
            _width  = (float)DinBase(index+1);
        }

        // in (mm), see http://en.wikipedia.org/wiki/ISO_216
        public static readonly double DIN_A0_BASE = 1000*System.Math.Sqrt(System.Math.Sqrt(2.0));

        // compute size for index-th DIN paper size according to ISO 216
        public static float DinBase(int index) 
        {
            // Each step divides by the square root of 2, so DinBase(0) is about 1189.2 mm,
            // DinBase(1) about 840.9 and DinBase(4) about 297.3.
            return (float)(DIN_A0_BASE / System.Math.Pow(System.Math.Sqrt(2.0), index));
        }

        //---------------------------------------------------------------------------------
        public PageOrientation Orientation 
        {
            get { return _orientation; }
            set 
            {
                // An unchanged orientation is ignored; a change swaps what Width, Height and every
                // margin property report without touching the stored portrait fields.
                if (_orientation!=value) 
                {
                    lock(this) 
                    {
                        // On its own this raises Changed right away; when an enclosing Set holds a
                        // different level, the fire call below doesn't match and stays silent.
                        Lock = LockLevel.PaperFormat;
                        _orientation = value;
                        FireChangedEvent(true, LockLevel.PaperFormat);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float LeftMargin 
        {
            get { return (Portrait) ? _left : _top; }
            set 
            {
                lock(this) 
                {
                    // The margin is clamped from 0 up to the width left over by the opposite
                    // margin, e.g. width 210 with a 20 mm right margin caps the left margin at
                    // 190.
                    float val = System.Math.Min(System.Math.Max(0.0f, value), Width-RightMargin);
                    bool flag = false;
                    if (Portrait) {
                        flag = _left!=val;
                        _left = val;
                    } else {
                        flag = _top!=val;
                        _top = val;
                    }
                    // Fires only when the stored value changed and no compound operation holds a
                    // level other than None.
                    FireChangedEvent(flag, LockLevel.None);
                }
            }
        }
        
        //---------------------------------------------------------------------------------
        public float RightMargin 
        {
            get { return (Portrait) ? _right : _bottom; }
            set 
            {
                lock(this) 
                {
                    // Same clamp as LeftMargin, measured against the current left margin.
                    float val = System.Math.Min(System.Math.Max(0.0f, value), Width-LeftMargin);
                    bool flag = false;
                    if (Portrait) {
                        flag = _right!=val;
                        _right = val;
                    } else {
                        flag = _bottom!=val;
                        _bottom = val;
                    }
                    FireChangedEvent(flag, LockLevel.None);
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float TopMargin 
        {
            get { return (Portrait) ? _top : _right; }
            set 
            {
                lock(this) 
                {
                    // Top and bottom clamp against Height instead, e.g. height 297 with a 25 mm
                    // bottom margin caps the top at 272.
                    float val = System.Math.Min(System.Math.Max(0.0f, value), Height-BottomMargin);
                    bool flag = false;
                    if (Portrait) {
                        flag = _top!=val;
                        _top = val;
                    } else {
                        flag = _right!=val;
                        _right = val;
                    }
                    FireChangedEvent(flag, LockLevel.None);
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float BottomMargin 
        {
            get { return (Portrait) ? _bottom : _left; }
            set 
            {
                lock(this) 
                {
                    float val = System.Math.Min(System.Math.Max(0.0f, value), Height-TopMargin);
                    bool flag = false;
                    if (Portrait) {
                        flag = _bottom!=val;
                        _bottom = val;
                    } else {
                        flag = _left!=val;
                        _left = val;
                    }
                    FireChangedEvent(flag, LockLevel.None);
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float AllMargins
        {
            // NaN if not all margins are equal
            get { return (_left==_right && _top==_bottom && _top==_left) ? _top : float.NaN; }
            // Setting the level to All silences the four margin setters, which fire only at None,
            // so Changed is raised once below.
            set 
            {
                lock(this) 
                {
                    _lockLevel = LockLevel.All;
                    // C# assigns right to left and hands value, not the clamped result, to each
                    // setter, so each side is clamped against the sides already set: with width
                    // 210, right margin 20 and value 150, left becomes 150 and right then min(150,
                    // 210 - 150) = 60.
                    BottomMargin = TopMargin  = RightMargin = LeftMargin = value;
                    FireChangedEvent(true, LockLevel.All);
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float Width 
        {
            get { return (Portrait) ? _width : _height; }
            set 
            {
                lock(this) 
                {
                    float val = System.Math.Max(0.0f, value);
                    // Predefined formats take their size from the format, so this setter ignores
                    // the value unless the format is Userdef.
                    if (_format==PaperFormat.Userdef) 
                    {
                        bool flag = false;
                        // In landscape the visible width is the stored portrait height, so the
                        // write goes to _height.
                        if (Portrait) 
                        {
                            flag = _width!=val;
                            _width = val;
                        } 
                        else 
                        {
                            flag = _height!=val;
                            _height = val;
                        }
                        FireChangedEvent(flag, LockLevel.None);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        public float Height 
        {
            get { return (Portrait) ? _height : _width; }
            set 
            {
                lock(this) 
                {
                    float val = System.Math.Max(0.0f, value);
                    // Mirrors Width: ignored unless Userdef, and in landscape it writes _width.
                    if (_format==PaperFormat.Userdef) 
                    {
                        bool flag = false;
                        if (Portrait) {
                            flag = _height!=val;
                            _height = val;
                        } else {
                            flag = _width!=val;
                            _width = val;
                        }
                        FireChangedEvent(flag, LockLevel.None);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        public SizeF Size 
        {
            get { return new SizeF(Width, Height); }
            set 
            {
                lock(this) 
                {
                    // Ignored for predefined formats; for Userdef the All level keeps Width and
                    // Height, which fire only at None, silent until the single event below.
                    if (_format==PaperFormat.Userdef) 
                    {
                        _lockLevel = LockLevel.All;
                        Width = value.Width;
                        Height = value.Height;
                        FireChangedEvent(true, LockLevel.All);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------
        public RectangleF OuterBounds 
        {
            get { return new RectangleF(0, 0, Width, Height); }
        }

        //---------------------------------------------------------------------------------
        public RectangleF InnerBounds 
        {
            // With A4 defaults in portrait this is the rectangle at (20, 25) of about 170.2 by
            // 247.3 mm.
            get { return new RectangleF(LeftMargin, TopMargin, (Width - LeftMargin - RightMargin), (Height - TopMargin - BottomMargin)); }
        }

        //---------------------------------------------------------------------------------
        public float AspectRatio 
        {
            // Float division, so a zero height yields infinity or NaN instead of an exception;
            // landscape inverts the ratio.
            get { return Width/Height; }
        }

        //---------------------------------------------------------------------------------
        public void Set(PaperInfo info) 
        {
            // A null source leaves this instance and its listeners untouched.
            if (info!=null) 
            {
                lock(this) 
                {
                    // While the All level stays in place, every nested setter below stays silent,
                    // so listeners see one Changed at the end with the fully copied state.
                    Lock = LockLevel.All;
                    // Orientation is copied first so the width, height and margins below are
                    // written in the same orientation frame the source reports them in.
                    Orientation  = info.Orientation;
                    PaperFormat  = info.PaperFormat;
                    // Only Userdef carries its own size; predefined formats already got theirs
                    // from the PaperFormat setter.
                    if (PaperFormat==PaperFormat.Userdef) 
                    {
                        Width  = info.Width;
                        Height = info.Height;
                    }
                    // Opposite margins are cleared first so the clamps below use the copied values.
                    RightMargin  = 0;
                    BottomMargin = 0;
                    // Left and top are therefore clamped only against the full width and height,
                    // and right and bottom are then clamped against the copied left and top.
                    LeftMargin   = info.LeftMargin;
                    RightMargin  = info.RightMargin;
                    TopMargin    = info.TopMargin;
                    BottomMargin = info.BottomMargin;
                    FireChangedEvent(true, LockLevel.All);
                }
            }
        }

        //---------------------------------------------------------------------------------
        private void FireChangedEvent(bool flag, LockLevel level) 
        {
            // Fires only when something changed and the caller's level matches the current one;
            // firing resets the level to None, so a later stand-alone setter notifies normally
            // again.
            if (flag && _lockLevel==level) 
            {
                if (Changed!=null) 
                {
                    // Handlers run synchronously while the caller still holds lock(this).
                    Changed(this, EventArgs.Empty);
                }
                _lockLevel = LockLevel.None;
            }
        }

        //---------------------------------------------------------------------------------
        public override string ToString() 
        {
            // Size and margins are reported as seen in the current orientation, while format and
            // orientation print their enum names.
            return _format + ", " + _orientation + ", " +
                "size=" + "(w=" + Strings.Format(Width) + ",h=" + Strings.Format(Height) + "), " +
                "mrg=(l=" + Strings.Format(LeftMargin) + ",r=" + Strings.Format(RightMargin) + ",t=" + Strings.Format(TopMargin) + ",b=" + Strings.Format(BottomMargin) + ") [mm]";
        }

        //---------------------------------------------------------------------------------
        public static PaperFormat ParseFormat(string format) 
        {
            // Matching ignores case, e.g. "a4" gives A4; a null, empty or unrecognized name yields
            // Userdef instead of an exception.
            PaperFormat rv = PaperFormat.Userdef;
            if (format!=null && format.Length>0) 
            {
                try 
                {
                    rv = (PaperFormat)System.Enum.Parse(typeof(PaperFormat), format, true);
                } 
                catch (Exception) {}
            }
            return rv;
        }

        //---------------------------------------------------------------------------------
        public static PageOrientation ParseOrientation(string orient) 
        {
            PageOrientation rv = PageOrientation.Portrait;
            // Only the first character counts: text starting with "l" or "L" means Landscape, and
            // everything else, null and empty included, means Portrait.
            if (orient!=null && orient.Length>0 && char.ToLower(orient[0])=='l') 
            {
                rv = PageOrientation.Landscape;
            }
            return rv;
        }
    }
}
