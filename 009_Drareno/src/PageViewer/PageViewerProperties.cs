using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Controls;
using Drareno.Drawing;

namespace Drareno.PageViewer {
    internal delegate void VoidDelegate();
    internal delegate void ZoomDelegate(double factor);
    internal delegate void PageDelegate(IPage p);
    internal delegate void MousePosDelegate(double x, double y);
}

namespace Drareno.PageViewer.View {

    /// <summary>
    /// Whether a change to page properties is applied at once, or only once the change is
    /// confirmed.
    /// </summary>
    internal enum PagePropsChangeState {
        Unchanged         = 0,
        Changed           = 1,
        ChangeOnConfirm   = 2
    }

    public class PageViewerProperties: ViewProperties {
        
    	// fields

        public SourceLayoutProperties Layout;
        public XmlFormatOptions       Options;
        public DrawContext            DrawContext;
        public RulerInfo              RulerInfo;
        public Int32[]                ToolBarStatus;
        public DockStyle              ToolBarDock;

        public Boolean                AlwaysOnTop;

        public String                 PageDir;
        public String                 ExportDir;
        /// <summary>
        /// Filter index of the export dialog, restored the next time it opens.
        /// </summary>
        public Int32                  ExportFilter;
        public Int32                  OpenFilter;

        /// <summary>
        /// Width or height in pixels of the last export, depending on paper orientation.
        /// </summary>
        public Int32                  ImageSize;
        public Int32                  MruLength;
        public Int32                  MenuLength;
        /// <summary>
        /// Delay before a repaint after a page change, passed as the timer's due time in
        /// milliseconds; later changes within it restart the wait.
        /// </summary>
        public Int32                  RepaintTimeout;

        public String[]               RecentFiles;
        public Size				      DialogSize;
    }
}
