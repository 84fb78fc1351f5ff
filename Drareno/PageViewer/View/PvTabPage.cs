/*
 * Hosts one page in a tab and shows either a rendered image panel with rulers or an XML source
 * box, never both. Page change events go through InvalidateView, which debounces them: each call
 * bumps _repaintToken and starts a one-shot timer, and only the timer carrying the latest token
 * marshals Repaint onto the UI thread. Dirty marks unsaved changes in the tab caption. Dispose
 * unhooks the page event and releases the child controls and the timer.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Drawing;
using Timer = System.Threading.Timer;

namespace Drareno.PageViewer.View {
    internal class PvTabPage : TabPage, IPageRef {

        #region Fields
        
        private PvImagePanel _imPanel;
        private Panel _pagePanel;
        private XmlTextBox _sourceBox;
        private IPage _page;
        private Rulers _rulers;

        private Timer _repainter;
        private int _repaintToken;
        private int _repaintTimeout;

        private bool _dirty;
        private int _selected;

        #endregion

        #region Constructors

        public PvTabPage(PvMainView view, IPage page, PageViewerProperties props) {
            _page = page;
            // Dispose removes this handler, so the page stops calling into the tab once the tab is
            // gone.
            _page.Changed += new FrameEventHandler(OnFrameChanged);
            _dirty = false;
            _repaintToken = 0;
            _repaintTimeout = props.RepaintTimeout;
            _sourceBox = new XmlTextBox();
            _pagePanel = new Panel();
            SuspendLayout();
            _sourceBox.Visible = false;
            _sourceBox.Properties = props.Layout;
            _sourceBox.ContextMenu = view.MainMenu.SourceMenu;
            _sourceBox.FormatOptions = XmlFormatOptions.Content|XmlFormatOptions.NumericCharRef;
            Controls.Add(_sourceBox);
            _pagePanel.Dock = DockStyle.Fill;
            _pagePanel.Visible = true;
            Controls.Add(_pagePanel);
            _rulers = new Rulers(_pagePanel, props.RulerInfo, 25);
            _imPanel = new PvImagePanel(view, _pagePanel, page, _rulers);
            DockPadding.All = 2;
            Text = page.PageNumber.ToString();
            ContextMenu = view.MainMenu.PageMenu;
            BackColor = SystemColors.ControlDark;
            ResumeLayout(false);
        }

        #endregion

        #region Properties

        internal int SelectedIndex {
            get { return _selected; }
            set { _selected = value; }
        }
        
        internal bool Dirty {
            get { return _dirty; }
            set {
                // The caption changes only when the flag actually flips, so repeated sets never
                // stack markers; e.g. caption "3" becomes "3 *" and then back to "3".
                if (_dirty != value) {
                    _dirty = value;
                    if (_dirty && !Text.EndsWith(" *")) {
                        Text += " *";
                    } else if (!_dirty && Text.EndsWith(" *")) {
                        Text = Text.Substring(0, Text.Length - 2);
                    }
                }
            }
        }
        
        public IPage Page {
            get { return _page; }
        }

        internal XmlFormatOptions FormatOptions {
            get { return (XmlFormatOptions)_sourceBox.FormatOptions; }
            set { _sourceBox.FormatOptions = value; }
        }
        
        internal PvImagePanel ImagePanel {
            get { return _imPanel; }
        }

        internal RichTextBox SourceBox {
            get { return _sourceBox; }
        }
        
        internal bool ShowSource {
            get { return _sourceBox.Visible; }
            set {
                if (_sourceBox.Visible != value) {
                    // Keeps the two views mutually exclusive. UpdateSourceLayout then gives the
                    // source box the page only while the box is shown, so a hidden box holds no
                    // layout object.
                    _pagePanel.Visible = !value;
                    _sourceBox.Visible = value;
                    UpdateSourceLayout();
                }
            }
        }
        
        #endregion

        #region Methods

        internal void UpdateRulers() {
            _rulers.Update();
        }

        internal void UpdateSourceLayout() {
            _sourceBox.LayoutObject = _sourceBox.Visible? _page: null;
        }

        private void OnFrameChanged(object source, FrameEventArgs args) {
            InvalidateView();
        }
        
        public void InvalidateView() {
            // Each change gets a fresh token and a timer with period -1, so it fires once after
            // _repaintTimeout ms. E.g. three changes within 100 ms at the default 250 create
            // tokens 1, 2 and 3, and only the third timer finds its token current.
            _repaintToken++;
            _repainter = new Timer(new TimerCallback(OnTimeout), _repaintToken, _repaintTimeout, -1);
        }

        private void OnTimeout(object state) {
            // Runs on a thread-pool thread. The token check drops superseded timers, and the
            // handle check prevents Invoke on a control with no window. Invoke runs Repaint on the
            // UI thread and blocks until it returns.
            if ((int)state == _repaintToken && IsHandleCreated) {
                try {
                    Invoke(new EmptyCallback(Repaint));
                } catch(ObjectDisposedException) {
                    // ignore: this may happen if the handle is disposed
                    // while Invoke is blocked, f.e. while showing a MessageBox
                }
                if (_repainter != null) {
                    _repainter.Dispose();
                    _repainter = null;
                }
            }
        }
        
        private void Repaint() {
            if (_imPanel.Visible) {
                _imPanel.Invalidate();
            } else {
                // When the image panel is hidden, the source view is refreshed instead by handing
                // the page to the source box again.
                _sourceBox.LayoutObject = _page;
            }
            // Advancing the token after the repaint means no timer created before this point can
            // trigger another repaint.
            _repaintToken++;
        }
        
        protected override void Dispose(bool d) {
            if (_imPanel != null) {
                _imPanel.Dispose();
                _imPanel = null;
            }
            if (_sourceBox != null) {
                _sourceBox.Dispose();
                _sourceBox = null;
            }
            if (_page != null) {
                _page.Changed -= new FrameEventHandler(OnFrameChanged);
                _page = null;
            }
            if (_repainter != null) {
                _repainter.Dispose();
                _repainter = null;
            }
            base.Dispose(d);
        }
        
        #endregion

        #region Nested Types

        private delegate void EmptyCallback();

        #endregion
    }
}
