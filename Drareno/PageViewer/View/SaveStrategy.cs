/*
 * Plugs the page viewer into the SaveDialogStrategy workflow through three strategies.
 * SaveStrategy writes pages in the page format, ExportStrategy renders pages to images through
 * PageUtil or the archive, and SnapshotStrategy saves a bitmap taken from the image panel.
 * SaveStrategyBase supplies the view-bound parts: the selected tab for single saves, the tab
 * control's pages for multi saves, the dialog call and invalidation. _tabPage is the shared state:
 * it is set in OnInitSingle, cleared in OnInitMulti, reassigned for each page written, and read by
 * the confirm, recent-file and invalidate hooks.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.PageViewer.View {
    internal abstract class SaveStrategyBase: SaveDialogStrategy {

        #region Fields

        protected PvMainView _view;
        protected PageViewerProperties _props;
        protected PvTabPage _tabPage;

        #endregion

        #region Constructors

        public SaveStrategyBase(PvMainView view, PageViewerProperties props) {
            _view = view;
            _props = props;
        }
        
        #endregion

        #region Overridden

        protected override Serial.MessageBoxInfo CreateArchiveError {
            // The index selects an entry from the view's message box table; each strategy picks
            // its own entries for archive and file errors.
            get { return _view.MessageBoxes[5]; }
        }

        protected override IPageRef PageRef {
            get { return _tabPage; }
        }

        protected override ICollection PageRefs {
            get { return _view.Tab.TabPages; }
        }

        protected override void OnInitSingle() {
            // Single mode works on the currently selected tab and binds the dialog to its page.
            // Multi mode instead clears _tabPage and hands the dialog the whole tab control.
            _tabPage = _view.Selected;
            Dialog.Page = _tabPage.Page;
        }
        protected override void OnInitMulti() {
            _tabPage = null;
            Dialog.Tab = _view.Tab;
        }

        protected override DialogResult OnShowDialog() {
            return _view.ShowSaveDialog(Dialog);
        }
        protected override void OnConfirmMulti() {
        }

        protected override void OnInvalidate() {
            // Refreshes the view and schedules a debounced repaint of whichever tab _tabPage
            // currently holds.
            _view.UpdateSelectedPage();
            _tabPage.InvalidateView();
        }

        #endregion
    }
    
    internal class SaveStrategy: SaveStrategyBase {

        #region Fields
        
        private PageSaveDialog _dialog;

        #endregion

        #region Constructors
        
        public SaveStrategy(PageSaveDialog dg, PvMainView view, PageViewerProperties props) : base(view, props) {
            _dialog = dg;
        }
        #endregion

        #region Overridden

        // Properties

        protected override SaveDialog Dialog {
            get { return _dialog; }
        }

        protected override string FileExtension {
            get { return FileUtil.PAGE_EXT; }
        }

        protected override Serial.MessageBoxInfo SaveToArchiveError {
            get { return _view.MessageBoxes[3]; }
        }

        protected override Serial.MessageBoxInfo SaveToFileError {
            get { return _view.MessageBoxes[4]; }
        }

        // Methods
        protected override void OnInitSingle() {
            base.OnInitSingle();
            _dialog.DefaultDir = _view.PageDir;
            _dialog.DefaultOptions = _props.Options;
            // The dialog starts from the tab's own options, which OnConfirmSingle writes back, so
            // each tab keeps the format it was last saved with. The properties' options serve as
            // the defaults.
            _dialog.Options = _tabPage.FormatOptions;
        }

        protected override void OnInitMulti() {
            base.OnInitMulti();
            _dialog.DefaultDir = _view.PageDir;
            _dialog.DefaultOptions = _props.Options;
            // With several tabs there is no single tab to read from, so the stored defaults are
            // used for both values.
            _dialog.Options = _props.Options;
        }
        protected override void OnConfirmSingle() {
            _tabPage.FormatOptions = _dialog.Options;
            _view.PageDir = FileUtil.GetDirectoryName(_dialog.FileName);
        }
        protected override bool OnSaveToArchive(PageArchive archive, string fileName, IPageRef pref) {
            // Stores the tab being written, so OnAddRecentFile and OnInvalidate act on that tab
            // when they are called for it.
            _tabPage = pref as PvTabPage;
            return archive.Save(_tabPage.Page, fileName, _tabPage.FormatOptions);
        }

        protected override bool OnSaveToFile(string fileName, IPageRef pref) {
            _tabPage = pref as PvTabPage;
            return PageUtil.Save(_tabPage.Page, fileName, _tabPage.FormatOptions);
        }

        protected override void OnAddRecentFile(string fileName) {
            // Clearing Dirty strips the " *" from the tab caption.
            _tabPage.Dirty = false;
            _view.AddRecentFile(fileName);
        }
        #endregion
    }
    
    internal class ExportStrategy: SaveStrategyBase {

        #region Fields

        protected ImageSaveDialog _dialog;
               
        #endregion

        #region Constructors
        
        public ExportStrategy(ImageSaveDialog dg, PvMainView view, PageViewerProperties props) : base(view, props) {
            _dialog = dg;
        }
        
        #endregion

        #region Overridden

        // ExportStrategy implementation

        protected override SaveDialog Dialog {
            get { return _dialog; }
        }
        
        protected override string FileExtension {
            // Follows the image type chosen in the dialog rather than a fixed extension.
            get { return _dialog.FileExtension; }
        }

        protected override Serial.MessageBoxInfo SaveToArchiveError {
            get { return _view.MessageBoxes[8]; }
        }

        protected override Serial.MessageBoxInfo SaveToFileError {
            get { return _view.MessageBoxes[7]; }
        }
        
        protected override void OnInitSingle() {
            base.OnInitSingle();
            _dialog.DefaultDir = _view.ExportDir;
            _dialog.Page = _tabPage.Page;
            _dialog.FilterIndex = _props.ExportFilter;
            // Seeds the dialog's size from the remembered ImageSize, which OnConfirmSingle
            // updates.
            _dialog.InitImageSize(_tabPage.Page, _props.ImageSize);
        }
        protected override void OnConfirmSingle() {
            Size r = _dialog.ScaleDialog.Resolution;
            IPage p = _tabPage.Page;
            // Record the target size
            if (p.PaperInfo.Portrait) {
                _props.ImageSize = r.Width;
            } else {
                _props.ImageSize = r.Height;
            }
            _view.ExportDir = FileUtil.GetDirectoryName(_dialog.FileName);
            _props.ExportFilter = _dialog.FilterIndex;
        }
        protected override bool OnSaveToArchive(PageArchive archive, string fileName, IPageRef pref) {
            _tabPage = pref as PvTabPage;
            Size r = _dialog.ScaleDialog.Resolution;
            // Passes the image panel's Rotation along with the chosen resolution.
            return archive.Export(_tabPage.Page, fileName, r, _tabPage.ImagePanel.Rotation);
        }

        protected override bool OnSaveToFile(string fileName, IPageRef pref) {
            _tabPage = pref as PvTabPage;
            Size r = _dialog.ScaleDialog.Resolution;
            return PageUtil.Export(_tabPage.Page, fileName, r, _tabPage.ImagePanel.Rotation);
        }
        
        /// <summary>
        /// Exported images are not added to recent files and leave the tab's dirty mark unchanged.
        /// </summary>
        protected override void OnAddRecentFile(string fileName) {
            // do nothing
        }

        #endregion
    }
    
    /// <summary>
    /// Saves the image panel's own rendering at a chosen resolution instead of exporting the page
    /// itself.
    /// </summary>
    internal class SnapshotStrategy: ExportStrategy {

        public SnapshotStrategy(ImageSaveDialog dg, PvMainView view, PageViewerProperties props) : base(dg, view, props) {
        }

        protected override void OnInitSingle() {
            base.OnInitSingle();
            _dialog.DefaultDir = _view.ExportDir;
            _dialog.Page = _tabPage.Page;
            _dialog.FilterIndex = _props.ExportFilter;
            // After the export defaults are set, the resolution is replaced by the panel's current
            // image size, so a snapshot starts at the size shown.
            _dialog.ScaleDialog.Resolution = _tabPage.ImagePanel.ImageSize;
        }

        /// <summary>
        /// Unlike ExportStrategy, this does not record ImageSize, so snapshots leave the remembered
        /// export size untouched.
        /// </summary>
        protected override void OnConfirmSingle() {
            _view.ExportDir = FileUtil.GetDirectoryName(_dialog.FileName);
            _props.ExportFilter = _dialog.FilterIndex;
        }

        private Bitmap CreateBitmap() {
            return _tabPage.ImagePanel.Export(_dialog.ScaleDialog.Resolution);
        }
        protected override bool OnSaveToArchive(PageArchive archive, string fileName, IPageRef pref) {
            _tabPage = pref as PvTabPage;
            // The using block disposes the bitmap once it is written, including when Export
            // throws.
            using(Bitmap b = CreateBitmap()) {
                return archive.Export(b, fileName);
            }
        }

        protected override bool OnSaveToFile(string fileName, IPageRef pref) {
            _tabPage = pref as PvTabPage;
            using(Bitmap b = CreateBitmap()) {
                return PageUtil.Export(b, fileName);
            }
        }
    }
}
