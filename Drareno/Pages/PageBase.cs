/*
 * Represents a page as the root frame, always named Main. Its geometry and spacing follow its
 * PaperInfo through the Changed event. The page cannot rotate, and it can resize only for
 * user-defined paper. In design mode Draw shows only a cross. Otherwise a top-level page draws its
 * page background and foreground around the normal frame drawing. FindFrame also accepts paths
 * that begin with the page name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Drareno.Util;
using Drareno.Collections;
using Drareno.Drawing;

namespace Drareno.Pages {

    public abstract class PageBase : Frame, IPage {

        public static readonly string PageName = "Main";

        /// <summary>
        /// Any page that is not a PageBase counts as not resizable.
        /// </summary>
        internal static bool IsResizable(IPage page) {
            PageBase P = page as PageBase;
            if (P == null) { return false; }
            return P.CanResize;
        }


        protected PaperInfo _paper;
        protected PageInfo _info;
        protected DrawContext _context;

        private int _pageNr;
        private bool _design = false;

        public PageBase() : base(PageName) {
            Init(0, new PaperInfo("A4,P"));
        }

        public PageBase(int pnr) : base(PageName) {
            Init(pnr, new PaperInfo("A4,P"));
        }

        public PageBase(int pageNr, PaperInfo paper) : base(PageName) {
            Init(pageNr, paper);
        }


        /// <summary>
        /// Init runs after the Frame constructor. It subscribes to paper changes and calls the
        /// handler once so the bounds and spacing match the paper from the start.
        /// </summary>
        private void Init(int pnr, PaperInfo pi) {
            _context = new FrameDrawContext(null, this);

            _pageNr = pnr;
            _info = new PageInfo();
            _paper = pi;
            _design = false;
            _paper.Changed += new EventHandler(OnPaperInfoChanged);

            // initialize page geometry
            OnPaperInfoChanged(null, null);
        }


        public PaperInfo PaperInfo {
            get { return _paper; }
            // Copies into the existing PaperInfo instead of replacing it, so the Changed
            // subscription made in Init stays attached.
            set { _paper.Set(value); }
        }

        public int PageNumber {
            get { return _pageNr; }
            // Negative page numbers are stored as 0.
            set { _pageNr = System.Math.Max(value, 0); }
        }

        public PageInfo PageInfo {
            get { return _info; }
        }


        public string DefaultFileName {
            get { return _info.GetFileName(null, _pageNr); }
        }

        public string File {
            get { return _info.FileName; }
            set { _info.FileName = value; }
        }

        public string Archive {
            get { return _info.ArchiveName; }
            set { _info.ArchiveName = value; }
        }

        public DrawContext DrawContext {
            get { return _context; }
        }


        protected override bool CanRotate {
            get { return false; }
        }

        protected override bool CanResize {
            get { return (PaperInfo.PaperFormat == PaperFormat.Userdef); }
        }


        internal bool Design {
            set { _design = value; }
        }


        private void OnPaperInfoChanged(object source, EventArgs args) {
            OnPaperInfoChanged();
        }

        /// <summary>
        /// The frame bounds come from the paper's outer bounds, and the spacing from the paper,
        /// which also sets the client area.
        /// </summary>
        protected virtual void OnPaperInfoChanged() {
            Set(_paper.OuterBounds);
            Spacing.Set(_paper);
        }


        internal void SetPageInfo(PageInfo info) { _info.Set(info); }


        /// <summary>
        /// Main alone returns this page. A name that starts with Main but does not continue with a
        /// slash right after it, such as MainX or MainX/A, returns null. A path like Main/A, or one
        /// that does not start with Main, is passed unchanged to the base search.
        /// </summary>
        public override IFrame FindFrame(string name) {
            if (name != null && name.StartsWith(PageName)) {
                int idx = name.IndexOf('/');
                if (idx < 0 && name.Length == PageName.Length) { return this; }
                if (idx != PageName.Length) { return null; }
            }
            return base.FindFrame(name);
        }


        /// <summary>
        /// In design mode only a cross the size of the page is drawn, and nothing else. The page
        /// background and foreground are added only for a top-level page with a DrawContext.
        /// </summary>
        public override void Draw(Graphics g, object context) {
            if (_design) {
                FrameDrawUtil.DrawCross(g, Width, Height);
                return;
            }
            DrawContext C = context as DrawContext;
            if (Parent == null && C != null) {
                FrameDrawUtil.DrawPageBackground(g, C, this);
            }
            base.Draw(g, context);
            if (Parent == null && C != null) {
                FrameDrawUtil.DrawPageForeground(g, C, this);
            }
        }


        /// <summary>
        /// Shows the type name and paper instead of the frame's name used by Frame.ToString.
        /// </summary>
        public override string ToString() {
            return "[" + TypeName + "] " + PaperInfo;
        }
    }
}
