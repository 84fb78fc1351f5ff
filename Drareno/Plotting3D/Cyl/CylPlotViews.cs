/*
 * Holds one ProjectView, MainAxisView, ExcenterView and BasisView for a cylinder plot area and
 * merges their change notifications into a single Changed event. Each view is attached through its
 * property setter, which sets the view's Views back-reference and subscribes OnViewChanged.
 * Changes from the views, from the auto-layout and from the plot collection all end in
 * FireChangedEvent. The shared styling properties report a value only when all four views agree,
 * and they write a new value to all four at once. During such a write, _changing holds back the
 * per-view events, and one event is raised at the end. Draw first lets the auto-layout size and
 * place the views, then draws each view that is present and shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Drareno.Alias;
using Drareno.Util;
using Drareno.Collections;

using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Plotting;

namespace Drareno.Plotting3D.Cyl
{
    /// <summary>
    /// Gibt die einzelnen CylPlotViews an und verwaltet sie.
    /// Stellt zudem Parameter für die einzelnen CylPlotViews ein,
    /// die auch angenommen werden, wenn diese noch nicht angegeben wurden.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CylPlotViews : System.Collections.ICollection, IAliasCollection
    {
        /// <summary>
        /// Mögliche Zustände einer Eigenschaft.
        /// </summary>
        public enum TriState {
            /// <summary>
            /// Falsch
            /// </summary>
            False,
            /// <summary>
            /// Wahr
            /// </summary>
            True,
            /// <summary>
            /// Nicht verfügbar
            /// </summary>
            Unknown
        }
        /// <summary>
        /// Backing store for AliasKey; it is only stored and returned here.
        /// </summary>
        private string            _key;

        private ProjectView       _projView;
        private MainAxisView      _axisView;
        private ExcenterView      _excView;
        private BasisView         _basisView;
        private CylAutoLayout     _autoLayout;

        /// <summary>
        /// Set only while the Spacing getter refreshes _spacing, so UpdateSpacing ignores any
        /// observer callback caused by that refresh instead of pushing the values back into the
        /// views.
        /// </summary>
        private bool              _updateFlag = false;
        private PlotCollection    _plots;
        private IParallelProjection _project;
        private Drawing.SpacingSubject _spacing;
        private bool              _centered;
        /// <summary>
        /// While true, FireChangedEvent does nothing. This lets a setter change all four views
        /// without one Changed event per view, then raise a single event itself.
        /// </summary>
        private bool              _changing;
		private CylPlotDrawAttributes _attribs;

        private EventHandler _changed;

        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public CylPlotViews() {
            Init();
        }

        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public CylPlotViews(PlotCollection plots) {
            // The plot collection is attached before the views are created, so Plots is already
            // available when Init builds them.
            SetPlots(plots);
            Init();
        }
        
        private void Init() {
            // Assigning through the properties rather than the fields gives each new view its
            // back-reference and its Changed subscription.
            ProjectView    = new ProjectView(this);
            MainAxisView   = new MainAxisView(this);
            ExcenterView   = new ExcenterView(this);
            BasisView      = new BasisView(this);
            _autoLayout    = new CylAutoLayout(this);
            // Layout changes are forwarded like view changes, so listeners only need Changed.
            _autoLayout.Changed += new EventHandler(OnViewChanged);
            _project       = new TriPar2Projection();
            // The observer routes edits made on the returned Spacing object to UpdateSpacing,
            // which copies them into all four views.
            _spacing       = new Drawing.SpacingSubject(
                             new Drawing.SpacingObserver(UpdateSpacing));
            _attribs       = new CylPlotDrawAttributes(this);
            // The attributes object is created with a reference to this instance and filled with
            // its defaults before first use.
            _attribs.SetDefaults();
            _centered      = true;
        }

        /// <summary>
        /// Tritt auf, wenn diese Ansichten geändert werden.
        /// </summary>
        public event EventHandler Changed {
            // Synchronized locks the instance while adding or removing handlers, so concurrent
            // subscriptions do not lose each other.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add    { _changed += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _changed -= value; }
        }

        /// <summary>
        /// Gibt die einzelnen CylPlotViews an und verwaltet sie.
        /// Ist der Index gültig, wird diese Ansicht zurückgeliefert.
        /// (indexer)
        /// </summary>
        public CylPlotView this[int index] {
            get {
                // The order 0 projection, 1 main axis, 2 excenter, 3 basis is shared by the
                // enumerator, CopyTo and AliasElements; any other index, including -1, yields
                // null.
                switch(index) {
                    case 0: return _projView;
                    case 1: return _axisView;
                    case 2: return _excView;
                    case 3: return _basisView;
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Die Projektionsmethode für die Darstellung.
        /// </summary>
        public IParallelProjection Projection {
            get { return _project; }
            // Unlike Attributes and Centered, replacing the projection raises no Changed event
            // here.
            set { _project = value; }
        }

        /// <summary>
        /// Zuweisbare Attribute, die zeichnungsrelevante Daten hält.
        /// </summary>
        public CylPlotDrawAttributes Attributes {
            get { return _attribs; }
            // The given attributes are copied into the existing object, so the instance returned
            // by the getter stays the same object.
            set { _attribs.Set(value); FireChangedEvent(this); }
        }

        /// <summary>
        /// Gibt den aktuellen Auflockerungzustand aller Diagrammflächen an.
        /// </summary>
        public CylAutoLayout AutoLayout {
            get { return _autoLayout; }
        }

        /// <summary>
        /// Gibt an, ob die Diagramme zentriert zu den Feldgrenzen dargestellt werden.
        /// </summary>
        public bool Centered {
            get { return _centered; }
            set {
                // The event fires only on an actual change; assigning the current value is silent.
                if (_centered != value) {
                    _centered = value;
                    FireChangedEvent(this);
                }
            }
        }

        /// <summary>
        /// Gibt alle in diesen Diagrammflächen aufzutragenden Diagrammdaten an.
        /// </summary>
        internal PlotCollection Plots {
            get { return _plots; }
        }

        #region User interface properties of views

        internal ProjectView ProjectView {
            get { return _projView; }
            set {
                // The previous view is detached and unsubscribed first, so a replaced view no
                // longer reports into this collection.
                if (_projView != null) {
                    _projView.Views = null;
                    _projView.Changed -= new EventHandler(OnViewChanged);
                }
                _projView = value;
                if (_projView != null) {
                    _projView.Views = this;
                    _projView.Changed += new EventHandler(OnViewChanged);
                }
            }
        }

        internal MainAxisView MainAxisView {
            get { return _axisView; }
            set {
                if (_axisView != null) {
                    _axisView.Views = null;
                    _axisView.Changed -= new EventHandler(OnViewChanged);
                }
                _axisView = value;
                if (_axisView != null) {
                    _axisView.Views = this;
                    _axisView.Changed += new EventHandler(OnViewChanged);
                }
            }
        }

        internal ExcenterView ExcenterView {
            get { return _excView; }
            set {
                if (_excView != null) {
                    _excView.Views = null;
                    _excView.Changed -= new EventHandler(OnViewChanged);
                }
                _excView = value;
                if (_excView != null) {
                    _excView.Views = this;
                    _excView.Changed += new EventHandler(OnViewChanged);
                }
            }
        }

        internal BasisView BasisView {
            get { return _basisView; }
            set {
                if (_basisView != null) {
                    _basisView.Views = null;
                    _basisView.Changed -= new EventHandler(OnViewChanged);
                }
                _basisView = value;
                if (_basisView != null) {
                    _basisView.Views = this;
                    _basisView.Changed += new EventHandler(OnViewChanged);
                }
            }
        }

        internal Pen Pen {
            get {
                // Pens are compared by reference, so two distinct Pen objects with equal settings
                // still count as different and the getter returns null.
                Pen p = _projView.Pen;
                return ((object)p != (object)_axisView.Pen
                     || (object)p != (object)_excView.Pen
                     || (object)p != (object)_basisView.Pen) ? null : p;
            }
            set {
                // The chained assignment writes the same value into all four views while their
                // change events are held back.
                _changing = true;
                _projView.Pen = _axisView.Pen = _excView.Pen = _basisView.Pen = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        internal BorderStyle BorderStyle {
            get {
                BorderStyle bs = _projView.BorderStyle;
                // Disagreeing views yield the enum value 0, the same result as when all four views
                // hold that value.
                return (bs != _axisView.BorderStyle
                     || bs != _excView.BorderStyle
                     || bs != _basisView.BorderStyle) ? 0 : bs;
            }
            set {
                _changing = true;
                _projView.BorderStyle = _axisView.BorderStyle = _excView.BorderStyle = _basisView.BorderStyle = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        internal float BorderRadius {
            get {
                float br = _projView.BorderRadius;
                // Returns 0 when the radii differ; for example radii 2, 2, 2 and 3 read as 0.
                return (br != _axisView.BorderRadius
                     || br != _excView.BorderRadius
                     || br != _basisView.BorderRadius) ? 0 : br;
            }
            set {
                _changing = true;
                _projView.BorderRadius = _axisView.BorderRadius = _excView.BorderRadius = _basisView.BorderRadius = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }
        
        internal Pen AxisPen {
            get {
                Pen ap = _projView.AxisPen;
                return ((object)ap != (object)_axisView.AxisPen
                     || (object)ap != (object)_excView.AxisPen
                     || (object)ap != (object)_basisView.AxisPen) ? null : ap;
            }
            set {
                _changing = true;
                _projView.AxisPen = _axisView.AxisPen = _excView.AxisPen = _basisView.AxisPen = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        /// <summary>
        /// Gibt an, ob der Diagrammbereich abgeschnitten wird, wenn die
        /// Darstellungen zum Teil außerhalb dargestellt werden.
        /// </summary>
        public TriState Clip {
            get {
                bool cp = _projView.Clip;
                // Unknown stands for views that disagree; when they all agree, the bool maps to
                // True or False.
                return (cp != _axisView.Clip
                     || cp != _excView.Clip
                     || cp != _basisView.Clip) ? TriState.Unknown
                     : (cp ? TriState.True : TriState.False);
            }
            set {
                // Assigning Unknown is ignored, so it can be written back from the getter without
                // changing any view.
                if (value != TriState.Unknown) {
                    _changing = true;
                    _projView.Clip = _axisView.Clip = _excView.Clip = _basisView.Clip = (value == TriState.True);
                    _changing = false;
                    FireChangedEvent(this);
                }
            }
        }

        internal Font Font {
            get {
                Font f = _projView.Font;
                return ((object)f != (object)_axisView.Font
                     || (object)f != (object)_excView.Font
                     || (object)f != (object)_basisView.Font) ? null : f;
            }
            set {
                _changing = true;
                _projView.Font = _axisView.Font = _excView.Font = _basisView.Font = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        internal Color TextColor {
            get {
                Color c = _projView.TextColor;
                // Color.Empty marks disagreeing text colors.
                return (c != _axisView.TextColor
                     || c != _excView.TextColor
                     || c != _basisView.TextColor) ? Color.Empty : c;
            }
            set {
                _changing = true;
                _projView.TextColor = _axisView.TextColor = _excView.TextColor = _basisView.TextColor = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        internal TextStyle TextStyle {
            get {
                TextStyle ts = _projView.TextStyle;
                return (ts != _axisView.TextStyle
                     || ts != _excView.TextStyle
                     || ts != _basisView.TextStyle) ? 0 : ts;
            }
            set {
                _changing = true;
                _projView.TextStyle = _axisView.TextStyle = _excView.TextStyle = _basisView.TextStyle = value;
                _changing = false;
                FireChangedEvent(this);
            }
        }

        /// <summary>
        /// Gibt den Rand zur Fläche des Diagramms innerhalb des Diagrammrahmens an.
        /// </summary>
        public Spacing Spacing {
            get {
                // Each side is checked on its own. With left 5 in every view and right 5, 5, 5 and
                // 8, the result has left 5 and right NaN.
                float l = _projView.Spacing.Left;
                if (l != _axisView.Spacing.Left
                 || l != _excView.Spacing.Left
                 || l != _basisView.Spacing.Left) l = float.NaN;

                float r = _projView.Spacing.Right;
                if (r != _axisView.Spacing.Right
                 || r != _excView.Spacing.Right
                 || r != _basisView.Spacing.Right) r = float.NaN;

                float t = _projView.Spacing.Top;
                if (t != _axisView.Spacing.Top
                 || t != _excView.Spacing.Top
                 || t != _basisView.Spacing.Top) t = float.NaN;

                float b = _projView.Spacing.Bottom;
                if (b != _axisView.Spacing.Bottom
                 || b != _excView.Spacing.Bottom
                 || b != _basisView.Spacing.Bottom) b = float.NaN;

                // The flag is raised around the refresh so that UpdateSpacing does not copy the
                // freshly read values, NaN included, back into the views.
                _updateFlag = true;
                _spacing.Set(l, r, t, b);
                _updateFlag = false;
                return _spacing;
            }
        }
        
        private void UpdateSpacing(float l, float r, float t, float b) {
            // Only edits made by callers on the returned Spacing reach this point with the flag
            // clear; they are written to all four views, followed by one Changed event.
            if (!_updateFlag) {
                _projView.Spacing.Set(l, r, t, b);
                _axisView.Spacing.Set(l, r, t, b);
                _excView.Spacing.Set(l, r, t, b);
                _basisView.Spacing.Set(l, r, t, b);
                FireChangedEvent(this);
            }
        }
        #endregion

        internal void SetPlots(PlotCollection plots) {
            // The handler moves from the old collection to the new one, so only the current
            // collection's changes are forwarded; null detaches without attaching.
            if (_plots != null)
                ((CollectionBase)_plots).Changed -= new CollectionEvent(OnPlotsChanged);
            _plots = plots;
            if (_plots != null)
                ((CollectionBase)_plots).Changed += new CollectionEvent(OnPlotsChanged);
        }

		/// <summary>
		/// Zeichnet dieses Plotting-Objekt.
		/// </summary>
		/// <param name="g">Das Grafikobjekt, auf dem gezeichnet werden soll.</param>
		/// <param name="context">Der Kontext (nur bedingt verwendet).</param>
		/// <param name="frameSize">Die Breite und Höhe des Ausschnitts.</param>
        /// <param name="pad">Innenabstand, der frei bleiben muss.</param>
		public void Draw(Graphics g, object context, SizeF frameSize, Padding pad) {
            // Layout must run first because it decides both the views' areas and which of the Show
            // flags are set.
            _autoLayout.DoLayout(frameSize, pad);
            if (_projView != null && _autoLayout.ShowProjectView) {
                _projView.Draw(g, context);
            }
            if (_axisView != null && _autoLayout.ShowMainAxisView) {
                _axisView.Draw(g, context);
            }
            if (_excView != null && _autoLayout.ShowExcenterView) {
                _excView.Draw(g, context);
            }
            if (_basisView != null && _autoLayout.ShowBasisView) {
                _basisView.Draw(g, context);
            }
		}

		/// <summary>
		/// Gibt zum Debuggen eine möglichst knappe Zeichenkette über das Objekt an.
		/// </summary>
		/// <returns>Die Zeichenkette mit Informationen über das Objekt.</returns>
		public override string ToString() {
			return "";
		}

        internal void FireChangedEvent(object source) {
            // The source is passed through unchanged, so listeners see the view, layout,
            // collection or this instance that caused the change.
            if (!_changing && _changed != null) _changed(source, EventArgs.Empty);
        }

        private void OnViewChanged(object source, EventArgs args) {
            FireChangedEvent(source);
        }
        
        private void OnPlotsChanged(object source, CollectionEventArgs args) {
            FireChangedEvent(source);
        }

        #region ICollection Implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            // Each call returns a fresh enumerator positioned before the first view.
            return new ViewEnumerator(this);
        }

        bool System.Collections.ICollection.IsSynchronized {
            get { return false; }
        }

        object System.Collections.ICollection.SyncRoot {
            get { return this; }
        }

        int System.Collections.ICollection.Count {
            // The count is fixed at four even when a view slot holds null.
            get { return 4; }
        }

        void System.Collections.ICollection.CopyTo(Array array, int index) {
            // Writes the four views to array positions index to index+3 in indexer order; the
            // array must have room for all four.
            array.SetValue(_projView, index++);
            array.SetValue(_axisView, index++);
            array.SetValue(_excView,  index++);
            array.SetValue(_basisView,index++);
        }
        #endregion

        #region IAliasCollection Members

        /// <summary>
        /// Gibt die Zeichenkette an, mit der in Alias-Tabellen das übergeordnete Objekt
        /// erscheint.
        /// </summary>
        public string AliasId {
            // The alias id is the runtime type name in brackets, for example "[CylPlotViews]".
            get { return '[' + this.GetType().Name + ']'; }
        }

        /// <summary>
        /// Gibt den lokalen Ersetzungswert an, der anstelle der Aliasbezeichnung verwendet
        /// wird.
        /// </summary>
        [ReadOnly(true)]
        public string AliasKey {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Gibt die Menge sämtlicher Alias-Objekte zurück, die diese Collection verwaltet.
        /// </summary>
        public System.Collections.ICollection AliasElements {
            get {
                // A new array is built on each call, in the same order as the indexer.
                IAlias[] values = new IAlias[4];
                values[0] = _projView;
                values[1] = _axisView;
                values[2] = _excView;
                values[3] = _basisView;
                return values;
            }
        }

        #endregion
    }

    /// <summary>
    /// Stellt einen Enumerator für den Zugriff auf die DrawingViews
    /// einer PlotCollection dar.
    /// </summary>
    internal class ViewEnumerator : System.Collections.IEnumerator
    {
        private CylPlotViews _views;
        private int          _index;
        
        /// <summary>
        /// Starts before the first element, as IEnumerator requires.
        /// </summary>
        internal ViewEnumerator(CylPlotViews views) {
            _views = views;
            Reset();
        }

        public object Current {
            // Before the first MoveNext or after the last, the index lies outside 0 to 3 and the
            // indexer returns null.
            get { return _views[_index]; }
        }
        
        public void Reset() {
            _index = -1;
        }
        
        public bool MoveNext() {
            // Increments first and then compares: the calls move to 0, 1, 2 and 3 and return true,
            // and the fifth call reaches 4 and returns false.
            return (_index = _index + 1) < 4;
        }
    }
}
