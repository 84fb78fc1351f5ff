/*
 * Declares the viewer's callback signatures, a three-state change flag, and PageViewerProperties,
 * which holds viewer settings and their defaults as public fields that other viewer classes read
 * and write directly.
 */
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

    internal enum PagePropsChangeState {
        Unchanged         = 0,
        Changed           = 1,
        ChangeOnConfirm   = 2
    }

    public class PageViewerProperties: ViewProperties {
        
    	// fields

        public SourceLayoutProperties Layout = new SourceLayoutProperties();
        public XmlFormatOptions       Options = XmlFormatOptions.Default;
        public DrawContext            DrawContext = new DrawContext(true);
        public RulerInfo              RulerInfo = new RulerInfo();
        public Int32[]                ToolBarStatus = new Int32[0];
        public DockStyle              ToolBarDock = DockStyle.Top;

        public Boolean                AlwaysOnTop;

        public String                 PageDir;
        public String                 ExportDir;
        public Int32                  ExportFilter;
        public Int32                  OpenFilter;

        /// <summary>
        /// Remembered export size. ExportStrategy stores the chosen width here for portrait pages
        /// and the height for other pages, then passes it back in when the export dialog next
        /// opens.
        /// </summary>
        public Int32                  ImageSize = 1000;
        public Int32                  MruLength = 5;
        public Int32                  MenuLength = 25;
        /// <summary>
        /// Delay in milliseconds that each PvTabPage waits after a page change before it repaints.
        /// </summary>
        public Int32                  RepaintTimeout = 250;

        public String[]               RecentFiles = new String[0];
        public Size				      DialogSize;
    }
}
