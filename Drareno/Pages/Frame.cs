/*
 * Forms a named rectangular container of child shapes, and nested frames make up a tree through
 * parent links. A child's name must be valid and unique among its siblings, because the parent's
 * shape collection is searched by name. Changes to the collection or the name raise Changed on the
 * frame and on every ancestor, unless the root is Locked. Locking enters a Monitor on the root for
 * the whole tree. Draw fills the background, applies the transform, shifts by Spacing, optionally
 * clips, draws the foreground and children, and then strokes the border. FromPageCoord and
 * ToPageCoord walk the parent chain to convert points between page and frame space.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Threading;
using Drareno.Util;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Alias;

namespace Drareno.Pages {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Frame : DRect, IFrame {

        /// <summary>
        /// Created in Init with this frame as owner; its Changed event feeds OnCollectionChanged.
        /// </summary>
        private FrameShapeCollection _shapes;

        private string _name;
        private Frame _parent;
        private Spacing _spacing;
        private Padding _padding;
        private bool _clip;
        private bool _locked;
        private bool _disposed;
        private BorderMode _borderMode;

        private FullAlignedAttrib _attrib;

        public Frame() {
            Init(null);
        }

        public Frame(string name) {
            Init(name);
        }

        public Frame(string name, float x, float y, float w, float h, float phi) : base(x, y, w, h, phi) {
            Init(name);
        }

        public Frame(string name, RectF rect) : base(rect) {
            Init(name);
        }


        /// <summary>
        /// _parent is still null when this runs, so VerifyName checks only emptiness and format
        /// here, not sibling clashes.
        /// </summary>
        private void Init(string name) {
            VerifyName(ref name);

            _name = name;
            _clip = false;
            _padding = new Padding();
            _spacing = new Spacing();
            _attrib = new FullAlignedAttrib();
            _borderMode = BorderMode.Frame;

            _shapes = new FrameShapeCollection(this);
            _shapes.Changed += new CollectionEvent(OnCollectionChanged);
        }


        public event FrameEventHandler Changed;
        public event FrameEventHandler Disposed;


        public bool IsDisposed {
            get { return _disposed; }
        }


        public override string AliasId {
            get { return Name; }
        }

        public override System.Collections.ICollection AliasElements {
            get { return _shapes; }
        }


        /// <summary>
        /// Only the root holds the lock state, and setting it on any frame is forwarded up to the
        /// root. Setting true enters a Monitor on the root, so other threads block until it is
        /// released. Setting false calls Monitor.Exit, which must run on the same thread that
        /// entered, or it throws SynchronizationLockException.
        /// </summary>
        public bool Locked {
            get { return (_parent == null ? _locked : _parent.Locked); }
            set {
                if (_parent != null) {
                    _parent.Locked = value;
                } else if (value) {
                    Monitor.Enter(this);
                    _locked = true;
                } else {
                    Monitor.Exit(this);
                    _locked = false;
                }
            }
        }

        public bool Clip {
            get { return _clip; }
            set { _clip = value; }
        }

        public BorderMode BorderMode {
            get { return _borderMode; }
            set { _borderMode = value; }
        }

        /// <summary>
        /// Follows the parent chain up to the topmost frame.
        /// </summary>
        protected Frame Root {
            get { return (_parent != null ? _parent.Root : this); }
        }

        /// <summary>
        /// Null when the topmost frame does not implement IPage.
        /// </summary>
        public IPage Page {
            get { return Root as IPage; }
        }

        /// <summary>
        /// The frame first leaves the old parent's collection, then joins the new one; the Contains
        /// checks stop a frame from being added twice. Null detaches the frame. A value that is not
        /// a Frame throws InvalidCastException from the cast.
        /// </summary>
        public IFrame Parent {
            get { return _parent; }
            set {
                lock (this) {
                    if (_parent != null && _parent.Shapes.Contains(this)) {
                        lock (_parent.Shapes.SyncRoot) {
                            _parent.Shapes.Remove(this);
                        }
                    }
                    _parent = (Frame)value;
                    if (_parent != null && !_parent.Shapes.Contains(this)) {
                        lock (_parent.Shapes.SyncRoot) {
                            _parent.Shapes.Add(this);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// An invalid or clashing name is replaced by DefaultName. Because the parent collection is
        /// looked up by name, the frame is removed under its old name and re-added under the new
        /// one while holding the collection's SyncRoot. Changed fires only when the name actually
        /// changes.
        /// </summary>
        public string Name {
            get { return _name; }
            set {
                lock (this) {
                    if (value != _name) {
                        VerifyName(ref value);
                        if (_parent == null) {
                            _name = value;
                        } else {
                            IShapeCollection shps = _parent.Shapes;
                            lock (shps.SyncRoot) {
                                shps.Remove(this);
                                _name = value;
                                shps.Add(this);
                            }
                        }
                        FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
                    }
                }
            }
        }

        /// <summary>
        /// Built from the root down; a child Box under Main yields /Main/Box.
        /// </summary>
        public virtual string FullName {
            get {
                string name = "/" + Name;
                return (_parent != null ? _parent.FullName + name : name);
            }
        }


        [TypeConverter(typeof(ShapeCollConverter))]
        public IShapeCollection Shapes {
            get { return _shapes; }
        }

        public Spacing Spacing {
            get { return _spacing; }
        }

        public Padding Padding {
            get { return _padding; }
        }


        /// <summary>
        /// Each Raw value insets the frame edge by the matching Spacing side.
        /// </summary>
        private float RawLeft { get { return X + Spacing.Left; } }
        private float RawRight { get { return X + Width - Spacing.Right; } }
        private float RawTop { get { return Y + Spacing.Top; } }
        private float RawBottom { get { return Y + Height - Spacing.Bottom; } }

        /// <summary>
        /// Min and Max keep Left at or below Right when the spacing is larger than the size. With
        /// X=0, Width=10 and Spacing 8 left and 6 right, RawLeft is 8 and RawRight is 4, so Left is
        /// 4, Right is 8 and ClientWidth is 4.
        /// </summary>
        public float Left { get { return System.Math.Min(RawLeft, RawRight); } }
        public float Right { get { return System.Math.Max(RawLeft, RawRight); } }
        public float Top { get { return System.Math.Min(RawTop, RawBottom); } }
        public float Bottom { get { return System.Math.Max(RawTop, RawBottom); } }


        public RectangleF ClientRect {
            get { return new RectangleF(Left, Top, ClientWidth, ClientHeight); }
        }

        public SizeF ClientSize {
            get { return new SizeF(ClientWidth, ClientHeight); }
        }

        public float ClientWidth {
            get { return Right - Left; }
        }

        public float ClientHeight {
            get { return Bottom - Top; }
        }


        protected override string TypeName {
            get { return GetType().Name; }
        }


        public IFullAlignable Alignment {
            get { return _attrib; }
            set { _attrib.Set(value); }
        }


        /// <summary>
        /// Alignment recurses through every child shape, so the whole subtree snaps.
        /// </summary>
        public override void GridAlign(float gridSize, bool alignPos, bool alignSize) {
            base.GridAlign(gridSize, alignPos, alignSize);
            foreach (IShape shp in Shapes) {
                shp.GridAlign(gridSize, alignPos, alignSize);
            }
        }


        /// <summary>
        /// The root is captured before _parent is cleared, so the same root is unlocked at the end.
        /// While it is locked, Changed events from clearing the collection and leaving the parent
        /// are suppressed. Disposed is still raised, inside the lock. A second call only locks and
        /// unlocks. Unsubscribing with a new delegate works because delegates compare by target and
        /// method.
        /// </summary>
        public virtual void Dispose() {
            Frame root = Root;
            root.Locked = true;
            if (!_disposed) {
                _disposed = true;
                if (_shapes != null) {
                    _shapes.Clear();
                    _shapes.Changed -= new CollectionEvent(OnCollectionChanged);
                    _shapes = null;
                }
                if (_parent != null) {
                    _parent.Shapes.Remove(this);
                    _parent = null;
                }
                if (Disposed != null) {
                    Disposed(this, new FrameEventArgs(FrameEventOpCode.FrameDisposed, this));
                }
            }
            root.Locked = false;
        }


        /// <summary>
        /// A null or empty name silently becomes DefaultName; an invalid name or a sibling clash is
        /// logged before being replaced.
        /// </summary>
        private void VerifyName(ref string name) {
            if (name == null || name.Length < 1) {
                name = DefaultName;
            } else if (!FramePath.IsFrameNameValid(name)) {
                Services.Logger.LogError(this, "VerifyName", "Invalid Frame Name: '" + name + "'", null);
                name = DefaultName;
            } else if (_parent != null && _parent.Shapes.Contains(name)) {
                Services.Logger.LogError(this, "VerifyName", "Ambiguous Frame Name: '" + name + "'", null);
                name = DefaultName;
            }
        }

        private void OnCollectionChanged(object source, CollectionEventArgs args) {
            FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
        }

        /// <summary>
        /// Each frame's Locked reads the root's state, so the event either reaches this frame and
        /// every ancestor or none of them.
        /// </summary>
        protected void FireFrameChangedEvent(FrameEventOpCode tag, IFrame child) {
            if (!Locked) {
                if (Changed != null) {
                    Changed(this, new FrameEventArgs(tag, child));
                }
                if (_parent != null) {
                    _parent.FireFrameChangedEvent(tag, child);
                }
            }
        }


        /// <summary>
        /// Unlike FireFrameChangedEvent, this fires even while the tree is locked and does not
        /// bubble to the parents.
        /// </summary>
        public void Sync() {
            lock (this) {
                if (Changed != null) {
                    Changed(this, new FrameEventArgs(FrameEventOpCode.FrameSync, this));
                }
            }
        }

        /// <summary>
        /// An empty name returns this frame. A name with no slash is a direct child lookup. A/B
        /// finds child A and then searches it for B. /Main/A first requires Main to be this frame's
        /// name and then searches for A relative to it. A trailing slash, as in A/, resolves to A
        /// itself. Any step that does not match gives null.
        /// </summary>
        public virtual IFrame FindFrame(string name) {
            if (name == null) { return null; }
            if (name.Length < 1) { return this; }
            int idx = name.IndexOf('/');
            if (idx < 0) {
                return _shapes[name];
            }
            if (idx == 0) {
                name = name.Substring(1);
                idx = name.IndexOf('/');
                if (idx < 0 && name == Name) {
                    return this;
                }
                if (idx >= 0 && name.Substring(0, idx) == Name) {
                    return FindFrame(name.Substring(idx + 1));
                }
                return null;
            }
            IFrame frm = _shapes[name.Substring(0, idx)];
            if (frm == null) { return null; }
            return frm.FindFrame(name.Substring(idx + 1));
        }


        /// <summary>
        /// The parent converts first, then this frame rotates by Phi and subtracts Left and Top, so
        /// the result is relative to the client area. ToPageCoord applies the same steps in
        /// reverse.
        /// </summary>
        public void FromPageCoord(ref double x, ref double y) {
            if (_parent != null) {
                _parent.FromPageCoord(ref x, ref y);
            }
            double s = System.Math.Sin(Phi * Util.Math.DEG2RAD);
            double c = System.Math.Cos(Phi * Util.Math.DEG2RAD);
            double xx = x * c - y * s;
            double yy = x * s + y * c;
            x = xx;
            y = yy;
            x = x - Left;
            y = y - Top;
        }

        /// <summary>
        /// This is the inverse of FromPageCoord: add Left and Top, rotate by -Phi, then let the
        /// parent convert further.
        /// </summary>
        public void ToPageCoord(ref double x, ref double y) {
            x = x + Left;
            y = y + Top;
            double s = System.Math.Sin(Phi * Util.Math.DEG2RAD);
            double c = System.Math.Cos(Phi * Util.Math.DEG2RAD);
            double xx = x * c + y * s;
            double yy = -x * s + y * c;
            x = xx;
            y = yy;
            if (_parent != null) {
                _parent.ToPageCoord(ref x, ref y);
            }
        }


        /// <summary>
        /// mat saves the matrix after the frame transform but before the Spacing shift, so the
        /// border is stroked in frame space rather than client space. The clip is saved before
        /// ClipForeground and put back after the children are drawn. The border is drawn last so it
        /// lies on top of the children.
        /// </summary>
        public override void Draw(Graphics g, object context) {
            DrawContext C = context as DrawContext;
            // DRect.DrawBackground applies the frame transform itself, so it runs before Transform.
            DrawBackground(g, C);
            Matrix mat_old = Transform(g);
            Region clip = null;
            Matrix mat = g.Transform;
            bool isDesignMode = C != null && C.GetBool("Design.DesignMode");
            if (isDesignMode) {
                // Design mode shows the clip bounds and the frame's name at the frame origin.
                Pen P = C.GetPen("Design.ClipPen");
                RectangleF clb = ClipBounds;
                g.DrawRectangle(P, clb.X, clb.Y, clb.Width, clb.Height);
                Brush B = C.GetBrush("Design.TextBrush");
                Font F = FontInfo.ScaleFont(g, C.GetFont("Design.TextFont"));
                g.DrawString(AliasId, F, B, 0, 0);
            }
            float xrel = Spacing.Left;
            float yrel = Spacing.Top;
            g.TranslateTransform(xrel, yrel);
            if (_clip) {
                clip = g.Clip;
                // The origin has already been shifted by the spacing, so Client mode clips from
                // 0,0 and the other modes move back by -xrel and -yrel to cover the whole frame.
                if (BorderMode == BorderMode.Client) {
                    ClipForeground(g, 0, 0, ClientWidth, ClientHeight);
                } else {
                    ClipForeground(g, -xrel, -yrel, Width, Height);
                }
            }
            DrawForeground(g, C);
            _shapes.Draw(g, C);
            if (clip != null) {
                g.Clip = clip;
            }
            g.Transform = mat;
            DrawBorder(g, C);
            g.Transform = mat_old;
        }

        /// <summary>
        /// Client mode fills only the client area; every other mode fills the whole frame.
        /// </summary>
        protected override void DrawBackground(Graphics g, object context) {
            if (BorderMode != BorderMode.Client) {
                DrawBackground(g, context, 0, 0, Width, Height);
            } else {
                DrawBackground(g, context, Spacing.Left, Spacing.Top, ClientWidth, ClientHeight);
            }
        }

        /// <summary>
        /// Frame mode strokes only the outer edge, Client mode only the client edge, and any other
        /// mode strokes both.
        /// </summary>
        protected override void DrawBorder(Graphics g, object context) {
            if (BorderMode != BorderMode.Client) {
                DrawBorder(g, context, 0, 0, Width, Height);
            }
            if (BorderMode != BorderMode.Frame) {
                DrawBorder(g, context, Spacing.Left, Spacing.Top, ClientWidth, ClientHeight);
            }
        }


        public override string ToString() {
            return AliasId;
        }
    }
}
