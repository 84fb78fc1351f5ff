/*
 * Writes pages and images into zip archives and loads pages from page files, HPGL files and zip
 * entries named "archive@entry". PageArchive never edits a zip in place. Its constructor moves an
 * existing file to a numbered backup and new entries go to a fresh ZipOutputStream. Close then
 * copies each backup entry that was not rewritten and deletes the backup, so Close must run to
 * keep the old contents. PageUtil's multi-file Load hands every page to a LoaderInfo, which
 * supplies page numbers, the draw context and default options, optionally from a background
 * thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Xml;

namespace Drareno.Util {
    /// <summary>
    /// Each instance is one write session on one archive file; IsValid is false when the output
    /// stream could not be created.
    /// </summary>
    public class PageArchive {

        /// <summary>
        /// Works by opening a full PageArchive session and closing it, so a check rewrites the
        /// archive file through the backup and copy-back cycle; a missing file or one without the
        /// archive extension gives false.
        /// </summary>
        public static bool ContainsEntry(string file, string entry) {
            bool res = false;
            if (File.Exists(file) && FileUtil.HasArchiveExt(file)) {
                PageArchive pa = new PageArchive(file);
                if (pa.IsValid) {
                    res = pa.IsContained(entry);
                }
                // Close runs even when the archive was invalid; in that case it only returns
                // false.
                pa.Close();
            }
            return res;
        }

        /// <summary>
        /// Strips the directory and appends defaultExt only when the name has none: "dir/plot" with
        /// ".gif" gives "plot.gif", and "dir/plot.png" stays "plot.png".
        /// </summary>
        public static string ExtractFileName(string file, string defaultExt) {
            file = Path.GetFileName(file);
            if (defaultExt != null && !Path.HasExtension(file)) {
                file += defaultExt;
            }
            return file;
        }

        /// <summary>
        /// Uses compression level 5 on SharpZipLib's 0 to 9 scale.
        /// </summary>
        public PageArchive(string name) : this(name, 5) {
            // LEERER KONSTRUKTOR
        }

        public PageArchive(string name, int level) {
            _name = name;
            // Existing contents are kept by moving the file aside first; for "book.zip" the backup
            // is "book_0.zip", or "book_1.zip" if that exists, and so on.
            if (File.Exists(name)) {
                int cnt = 0;
                do {
                    // The backup name is placed in the same directory as the archive.
                    _origName = Path.Combine(Path.GetDirectoryName(name),
                        Path.GetFileNameWithoutExtension(name)
                        + "_" + cnt.ToString() + Path.GetExtension(name));
                    cnt++;
                } while (File.Exists(_origName));
                // An exception from File.Move is not caught here and reaches the caller.
                File.Move(name, _origName);
            }
            // If creating the stream fails, _stream stays null and the old contents remain only
            // under the backup name, which Close then never touches.
            try {
                _stream = new ZipOutputStream(new FileStream(name,
                    FileMode.Create, FileAccess.Write));
                _stream.SetLevel(level);
                _entries = new ArrayList();
            }
            catch (Exception exc) {
                Logger.LogError(this, "<ctor>", "Creation of Archive '" + name + "' failed", exc);
                _stream = null;
            }
        }

        public bool IsValid {
            get {
                return _stream != null;
            }
        }

        public bool IsContained(string file) {
            return IsContained(file, null);
        }

        /// <summary>
        /// Looks only in the backup, so entries written in this session are not counted, and an
        /// archive that did not exist before gives false.
        /// </summary>
        public bool IsContained(string file, string defaultExt) {
            file = ExtractFileName(file, defaultExt);
            try {
                if (_origName != null) {
                    ZipFile zfile = new ZipFile(new FileStream(_origName,
                        FileMode.Open, FileAccess.Read));
                    // GetEntry is given the bare file name from ExtractFileName, so entries stored
                    // under a folder path do not match.
                    bool res = zfile.GetEntry(file) != null;
                    zfile.Close();
                    return res;
                }
            }
            catch (Exception exc) {
                Logger.LogError(this, "IsContained", "Entry=" + file, exc);
            }
            return false;
        }

        /// <summary>
        /// Sets the page's File and Archive before formatting, renders the XML into memory, then
        /// copies it into a new zip entry in 32 KB chunks; any failure is logged and gives false.
        /// </summary>
        public bool Save(IPageRef pref, string file, XmlFormatOptions opts) {
            try {
                file = ExtractFileName(file, FileUtil.PAGE_EXT);
                pref.Page.File = file;
                pref.Page.Archive = _name;
                // Formatting into memory first means a formatting error is caught before any zip
                // entry is opened.
                MemoryStream stream = new MemoryStream(32 * 1024);
                XmlFacade.Format(pref, PageUtil.CreateAttributes(opts), stream);
                // Rewinding to 0 lets the copy loop read from the start; otherwise the entry would
                // be empty.
                stream.Position = 0;
                byte[] buffer = new byte[32 * 1024];
                ZipEntry z = new ZipEntry(file);
                // PutNextEntry closes any open entry, so each page lands in its own entry.
                _stream.PutNextEntry(z);
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    _stream.Write(buffer, 0, count);
                }
                if (_entries != null) {
                    // The name is recorded once written so Close will not copy an older entry of
                    // the same name over it.
                    _entries.Add(file);
                }
                stream.Close();
                return true;
            }
            catch (Exception exc) {
                Logger.LogError(this, "Save",
                    "Saving of Page '" + pref.Page.Name + "' to Archive '" + _name + "' failed",
                    exc);
            }
            return false;
        }

        /// <summary>
        /// Renders the page to an image through PageUtil.Export and stores it like Save does; the
        /// extension, ".gif" when none is given, picks the image format.
        /// </summary>
        public bool Export(IPageRef pref, string file, Size size, int angle) {
            try {
                file = ExtractFileName(file, ".gif");
                MemoryStream stream = new MemoryStream(32 * 1024);
                PageUtil.Export(pref.Page, file, stream, size, angle);
                stream.Position = 0;
                byte[] buffer = new byte[32 * 1024];
                ZipEntry z = new ZipEntry(file);
                _stream.PutNextEntry(z);
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    _stream.Write(buffer, 0, count);
                }
                if (_entries != null) {
                    _entries.Add(file);
                }
                stream.Close();
                return true;
            }
            catch (Exception exc) {
                Logger.LogError(this, "Export",
                    "Export of Page '" + pref.Page.Name + "' to Archive '" + _name + "' failed",
                    exc);
            }
            return false;
        }

        /// <summary>
        /// Same as the page export, but encodes a bitmap that already exists.
        /// </summary>
        public bool Export(Bitmap b, string file) {
            try {
                file = ExtractFileName(file, ".gif");
                MemoryStream stream = new MemoryStream(32 * 1024);
                PageUtil.Export(b, file, stream);
                stream.Position = 0;
                byte[] buffer = new byte[32 * 1024];
                ZipEntry z = new ZipEntry(file);
                _stream.PutNextEntry(z);
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    _stream.Write(buffer, 0, count);
                }
                if (_entries != null) {
                    _entries.Add(file);
                }
                stream.Close();
                return true;
            }
            catch (Exception exc) {
                Logger.LogError(this, "Export",
                    "Export of Bitmap '" + file + "' to Archive '" + _name + "' failed",
                    exc);
            }
            return false;
        }

        /// <summary>
        /// Finishes the session: backup entries whose names were not written in this session are
        /// copied across with their timestamps, the backup is deleted, and Finish writes the zip
        /// directory. Returns false if the archive was invalid or already closed.
        /// </summary>
        public bool Close() {
            if (_stream != null) {
                if (_origName != null && File.Exists(_origName)) {
                    ZipFile zfile = new ZipFile(new FileStream(_origName,
                        FileMode.Open, FileAccess.Read));
                    foreach (ZipEntry z in zfile) {
                        if (!_entries.Contains(z.Name)) {
                            Stream zis = zfile.GetInputStream(z);
                            // A fresh entry is built from only the name and time, so the copied
                            // data is compressed again at this session's level.
                            ZipEntry ze = new ZipEntry(z.Name);
                            ze.DateTime = z.DateTime;
                            _stream.PutNextEntry(ze);
                            byte[] buffer = new byte[32 * 1024];
                            int count;
                            while ((count = zis.Read(buffer, 0, buffer.Length)) > 0) {
                                _stream.Write(buffer, 0, count);
                            }
                        }
                    }
                    zfile.Close();
                    File.Delete(_origName);
                }
                _origName = null;
                _entries = null;
                // Without Finish the central directory is missing and the zip cannot be read.
                _stream.Finish();
                _stream.Close();
                // With _stream null, a later Close returns false, and later Save or Export calls
                // fail into their catch and return false.
                _stream = null;
                return true;
            }
            return false;
        }

        private ZipOutputStream _stream = null;
        private ArrayList _entries = null;
        private string _name = null;
        private string _origName = null;
    }

    /// <summary>
    /// Receiver for pages produced by PageUtil.Load and Copy; the base versions do nothing and
    /// number every page 0, so subclasses override what they need.
    /// </summary>
    public abstract class LoaderInfo {

        /// <summary>
        /// Holds the defaults Load applies to each page: opt when a file stores no readable
        /// options, and dc copied into each page's draw context.
        /// </summary>
        public LoaderInfo(XmlFormatOptions opt, DrawContext dc) {
            _options = opt;
            _drawContext = dc;
        }

        public DrawContext DrawContext {
            get {
                return _drawContext;
            }
        }
        public XmlFormatOptions Options {
            get {
                return _options;
            }
        }

        /// <summary>
        /// dirty is false for pages read from disk and true for copies made by PageUtil.Copy.
        /// </summary>
        public virtual void AddPage(IPageRef p, XmlFormatOptions opt, bool dirty) {}

        public virtual int CreatePageNumber() {
            return 0;
        }

        /// <summary>
        /// Called by LoadAsync once all files are processed, on the loader thread.
        /// </summary>
        public virtual void Terminate() {}

        private XmlFormatOptions _options;
        private DrawContext _drawContext;
    }

    public class PageUtil {

        /// <summary>
        /// Writes the image straight to the file; the extension picks the format.
        /// </summary>
        public static bool Export(IPage page, string file, Size r, int angle) {
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write)) {
                return Export(page, file, stream, r, angle);
            }
        }

        /// <summary>
        /// Renders the page into a bitmap of the requested size on a white background, rotates it
        /// by angle, then encodes it.
        /// </summary>
        public static bool Export(IPage page, string file, Stream stream, Size r, int angle) {
            using (Bitmap bitmap = new Bitmap(r.Width, r.Height)) {
                Graphics g = Graphics.FromImage(bitmap);
                // Scales so the page's width and height reach the last pixel column and row; for
                // example, 201 pixels wide over a page 100 units wide gives 2.
                float sx = (r.Width - 1) / page.Width;
                float sy = (r.Height - 1) / page.Height;
                g.ScaleTransform(sx, sy);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.Clear(Color.White);
                page.Draw(g, page.DrawContext);
                g.Dispose();
                // Only quarter turns count: 90 gives 1 and Rotate270, 180 gives 2, and 270 gives 3
                // and Rotate90. Angles of 0, 45, 360 and negative angles leave the bitmap
                // unrotated.
                angle /= 90;
                switch (angle) {
                    case 1:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case 2:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 3:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                }
                bool res = Export(bitmap, file, stream);
                g.Dispose();
                return res;
            }
        }

        public static bool Export(Bitmap b, string file) {
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write)) {
                return Export(b, file, stream);
            }
        }

        /// <summary>
        /// Picks the encoder from the file's extension, ignoring case; unknown or missing
        /// extensions fall back to GIF. Encoding errors are logged and give false.
        /// </summary>
        public static bool Export(Bitmap b, string file, Stream stream) {
            string ext = Path.GetExtension(file).ToLower();
            System.Drawing.Imaging.ImageFormat imageType = System.Drawing.Imaging.ImageFormat.Gif;
            switch (ext) {
                case ".bmp":
                case ".dib":
                case ".rle":
                    imageType = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
                case ".tif":
                case ".tiff":
                    imageType = System.Drawing.Imaging.ImageFormat.Tiff;
                    break;
                case ".jpg":
                case ".jpeg":
                case ".jfif":
                case ".jpe":
                    imageType = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
                case ".png":
                    imageType = System.Drawing.Imaging.ImageFormat.Png;
                    break;
            }
            bool res = false;
            try {
                b.Save(stream, imageType);
                res = true;
            }
            catch (Exception exc) {
                Logger.LogError(_inst, "Export", "Export of File '" + file + "' failed", exc);
            }
            return res;
        }

        /// <summary>
        /// Loads one page. "archive@entry" reads that entry's XML, a plain non-archive name is
        /// parsed as a page file, and an archive name without "@" is refused with a warning.
        /// Returns null on any failure, which is logged.
        /// </summary>
        public static IPageRef Load(string file) {
            IPageRef pref = null;
            try {
                int idx = file.IndexOf('@');
                if (idx >= 0) { // aus Archiv
                    string archName = file.Substring(0, idx);
                    string entry = file.Substring(idx + 1);
                    // The archive extension is appended only when the given name neither exists
                    // nor already has it.
                    if (!File.Exists(archName) && !FileUtil.HasArchiveExt(archName)) {
                        archName = archName + FileUtil.ARCHIVE_EXT;
                    }
                    if (!File.Exists(archName)) {
                        Logger.LogError(_inst, "Load", "Archive not found: " + archName, null);
                    }
                    else {
                        // The page keeps the entry's stored name and the archive path, which may
                        // include the appended extension.
                        ZipFile zfile = new ZipFile(new FileStream(archName,
                            FileMode.Open, FileAccess.Read));
                        ZipEntry ze = zfile.GetEntry(entry);
                        if (ze != null) {
                            IDictionary dict;
                            Stream zis = zfile.GetInputStream(ze);
                            // A parse result that is not an IPageRef leaves the result null
                            // without a log entry.
                            pref = XmlFacade.Parse(zis, out dict) as IPageRef;
                            if (pref != null) {
                                pref.Page.File = ze.Name;
                                pref.Page.Archive = archName;
                            }
                        }
                        else {
                            Logger.LogError(_inst, "Load", "Entry not found: " + file, null);
                        }
                        zfile.Close();
                    }
                }
                else if (!FileUtil.HasArchiveExt(file)) { // einzelne Datei
                    IDictionary dict;
                    pref = XmlFacade.Parse(file, out dict) as IPageRef;
                    if (pref != null) {
                        pref.Page.File = file;
                        // An empty Archive marks a page kept as its own file.
                        pref.Page.Archive = "";
                    }
                }
                else {
                    Logger.LogWarning(_inst, "Load", "Unable to load archive '" + file + "'");
                }
            }
            catch (Exception exc) {
                Logger.LogError(_inst, "Load", "Unable to load '" + file + "'", exc);
            }
            return pref;
        }

        /// <summary>
        /// Processes each file on its own: errors are logged per file and the loop carries on.
        /// Before AddPage, every page gets a number from CreatePageNumber and the context's draw
        /// settings. XML pages also get the options stored in the file if they parse, otherwise
        /// context.Options.
        /// </summary>
        public static void Load(string[] files, LoaderInfo context) {
            foreach (var file in files) {
                try {
                    var idx = file.IndexOf('@');
                    if (idx >= 0) { // aus Archiv
                        var archName = file.Substring(0, idx);
                        var entry = file.Substring(idx + 1);
                        // A missing archive throws here and is logged by the catch below.
                        var zfile = new ZipFile(new FileStream(archName,
                            FileMode.Open, FileAccess.Read));
                        var ze = zfile.GetEntry(entry);
                        // An entry that is not found is skipped without a log entry.
                        if (ze != null) {
                            var zis = zfile.GetInputStream(ze);
                            if (FileUtil.HasHpglExt(ze.Name)) {
                                // An HPGL entry can hold several pages; each is named from the
                                // entry stem and a counter starting at 1, so "plot.plt" with two
                                // pages gives "plot_1" and "plot_2" plus PAGE_EXT.
                                Pages.HpglPage[] pages = Pages.HpglPage.Split(zis);
                                if (pages != null) {
                                    int cnt = 1;
                                    foreach (Pages.HpglPage page in pages) {
                                        string pagename = Path.GetFileNameWithoutExtension(ze.Name) +
                                            "_" + cnt + FileUtil.PAGE_EXT;
                                        cnt++;
                                        page.PageNumber = context.CreatePageNumber();
                                        page.File = pagename;
                                        page.Archive = archName;
                                        page.DrawContext.Set(context.DrawContext);
                                        context.AddPage(page, context.Options, false);
                                    }
                                }
                            }
                            else {
                                var pref = XmlFacade.Parse(zis, out var dict) as IPageRef;
                                if (pref != null) {
                                    pref.Page.PageNumber = context.CreatePageNumber();
                                    pref.Page.File = ze.Name;
                                    pref.Page.Archive = archName;
                                    pref.Page.DrawContext.Set(context.DrawContext);
                                    context.AddPage(pref, ExtractAttribute(dict,
                                        context.Options), false);
                                }
                                else {
                                    Logger.LogWarning(_inst, "Load", "Unable to load '" + file + "'");
                                }
                            }
                        }
                        zfile.Close();
                    }
                    else {
                        // A plain HPGL file is read through a stream that the finally block closes
                        // even if splitting throws.
                        if (FileUtil.HasHpglExt(file)) {
                            Stream fis = null;
                            try {
                                fis = new FileStream(file, FileMode.Open, FileAccess.Read);
                                Pages.HpglPage[] pages = Pages.HpglPage.Split(fis);
                                if (pages != null) {
                                    int cnt = 1;
                                    foreach (Pages.HpglPage page in pages) {
                                        string pagename = Path.GetFileNameWithoutExtension(file) +
                                            "_" + cnt + FileUtil.PAGE_EXT;
                                        cnt++;
                                        page.PageNumber = context.CreatePageNumber();
                                        page.File = pagename;
                                        page.Archive = "";
                                        page.DrawContext.Set(context.DrawContext);
                                        context.AddPage(page, context.Options, false);
                                    }
                                }
                            }
                            finally {
                                if (fis != null) {
                                    fis.Close();
                                }
                            }
                        }
                        else if (!FileUtil.HasArchiveExt(file)) { // einzelne Datei
                            var pref = XmlFacade.Parse(file, out var dict) as IPageRef;
                            if (pref != null) {
                                pref.Page.PageNumber = context.CreatePageNumber();
                                pref.Page.File = file;
                                pref.Page.Archive = "";
                                pref.Page.DrawContext.Set(context.DrawContext);
                                context.AddPage(pref, ExtractAttribute(dict,
                                    context.Options), false);
                            }
                        }
                        else { // voll auspacken
                            // A bare archive name loads every entry; HPGL pages from it get an
                            // empty Archive, while XML pages record the archive file.
                            var zfile = new ZipFile(new FileStream(file,
                                FileMode.Open, FileAccess.Read));
                            foreach (ZipEntry ze in zfile) {
                                var zis = zfile.GetInputStream(ze);
                                if (FileUtil.HasHpglExt(ze.Name)) {
                                    Pages.HpglPage[] pages = Pages.HpglPage.Split(zis);
                                    if (pages != null) {
                                        int cnt = 1;
                                        foreach (Pages.HpglPage page in pages) {
                                            string pagename = Path.GetFileNameWithoutExtension(ze.Name) +
                                                "_" + cnt + FileUtil.PAGE_EXT;
                                            cnt++;
                                            page.PageNumber = context.CreatePageNumber();
                                            page.File = pagename;
                                            page.Archive = "";
                                            page.DrawContext.Set(context.DrawContext);
                                            context.AddPage(page, context.Options, false);
                                        }
                                    }
                                }
                                else {
                                    var pref = XmlFacade.Parse(zis, out var dict) as IPageRef;
                                    if (pref != null) {
                                        pref.Page.PageNumber = context.CreatePageNumber();
                                        pref.Page.File = ze.Name;
                                        pref.Page.Archive = file;
                                        pref.Page.DrawContext.Set(context.DrawContext);
                                        context.AddPage(pref, ExtractAttribute(dict,
                                            context.Options), false);
                                    }
                                }
                            }
                            zfile.Close();
                        }
                    }
                }
                catch (Exception exc) {
                    Logger.LogError(_inst, "LoadPages", "Unable to load file '" + file + "'", exc);
                }
            }
        }

        /// <summary>
        /// Returns at once; loading runs on a below-normal-priority thread, so AddPage,
        /// CreatePageNumber and Terminate are called from that thread and the context must cope
        /// with it.
        /// </summary>
        public static void LoadAsync(string[] files, LoaderInfo context) {
            new Loader(files, context);
        }

        private class Loader {

            /// <summary>
            /// The thread starts inside the constructor, and its delegate is what keeps this Loader
            /// referenced.
            /// </summary>
            internal Loader(string[] fileNames, LoaderInfo context) {
                _fileNames = fileNames;
                _context = context;
                var thread = new System.Threading.Thread(
                    new System.Threading.ThreadStart(LoadPages)) {
                    Priority = System.Threading.ThreadPriority.BelowNormal
                };
                thread.Start();
            }

            /// <summary>
            /// Load catches errors per file, so Terminate runs after the last file even when some
            /// files fail to load.
            /// </summary>
            private void LoadPages() {
                Load(_fileNames, _context);
                _fileNames = null;
                _context.Terminate();
                _context = null;
            }

            private string[] _fileNames;
            private LoaderInfo _context;
        }

        /// <summary>
        /// Deep-copies through XmlFacade with the version and options attributes, sets Name and
        /// File from the original, and adds the copy as dirty; failures are logged and give false.
        /// </summary>
        public static bool Copy(IPageRef orig, LoaderInfo context) {
            bool res = false;
            try {
                IPageRef pref = (IPageRef)XmlFacade.Copy(orig,
                    CreateAttributes(context.Options));
                pref.Page.PageNumber = context.CreatePageNumber();
                pref.Page.Name = orig.Page.Name;
                pref.Page.File = orig.Page.File;
                pref.Page.DrawContext.Set(context.DrawContext);
                context.AddPage(pref, context.Options, true);
                res = true;
            }
            catch (Exception exc) {
                Logger.LogError(_inst, "Copy", "Copying of Page '" + orig.Page.Name + "' failed",
                    exc);
            }
            return res;
        }

        /// <summary>
        /// Writes the page as a standalone XML file; PAGE_EXT is appended only when the name has no
        /// extension and pref is an IPage.
        /// </summary>
        public static bool Save(IPageRef pref, string file, XmlFormatOptions opts) {
            bool res = false;
            try {
                if (!Path.HasExtension(file) && pref is IPage) {
                    file += FileUtil.PAGE_EXT;
                }
                if (pref != null) {
                    pref.Page.File = file;
                    pref.Page.Archive = "";
                    XmlFacade.Format(pref, CreateAttributes(opts), file);
                    res = true;
                }
            }
            catch (Exception exc) {
                Logger.LogError(_inst, "Save",
                    "Saving of Page '" + pref.Page + "' to File '" + file + "' failed",
                    exc);
            }
            return res;
        }

        /// <summary>
        /// Expands each archive into "archive@entry" strings for entries with a known extension,
        /// which is the form Load splits at "@"; other names pass through unchanged. A failing
        /// archive is logged and keeps whatever entries were listed before the failure.
        /// </summary>
        public static string[] List(string[] files) {
            var result = new ArrayList();
            foreach (string file in files) {
                if (FileUtil.HasArchiveExt(file)) {
                    ZipFile zfile = null;
                    try {
                        zfile = new ZipFile(new FileStream(file, FileMode.Open, FileAccess.Read));
                        foreach (ZipEntry ze in zfile) {
                            if (FileUtil.HasKnownExt(ze.Name)) {
                                result.Add(file + "@" + ze.Name);
                            }
                        }
                    }
                    catch (Exception exc) {
                        Logger.LogError(_inst, "List", "File=" + file, exc);
                    }
                    finally {
                        if (zfile != null) {
                            zfile.Close();
                        }
                    }
                }
                else {
                    result.Add(file);
                }
            }
            // ToArray with typeof(string) yields a typed string[] so the cast succeeds.
            return (string[])result.ToArray(typeof(string));
        }

        /// <summary>
        /// Header attributes for formatting: the assembly version of IPage's assembly and the
        /// options, stored in a SortedList.
        /// </summary>
        public static IDictionary CreateAttributes(XmlFormatOptions opts) {
            IDictionary attrs = new SortedList();
            Version asmVersion = typeof(IPage).Assembly.GetName().Version;
            attrs.Add(XmlFormatUtil.VERSION, asmVersion);
            attrs.Add(XmlFormatUtil.OPTIONS, opts);
            return attrs;
        }

        /// <summary>
        /// Any failure, such as a missing key (Enum.Parse rejects null), a non-string value or an
        /// unknown name, falls back to def.
        /// </summary>
        private static XmlFormatOptions ExtractAttribute(IDictionary dict, XmlFormatOptions def) {
            if (dict != null) {
                try {
                    string opts = (string)dict[XmlFormatUtil.OPTIONS];
                    return (XmlFormatOptions)Enum.Parse(typeof(XmlFormatOptions), opts);
                }
                catch (Exception) { }
            }
            return def;
        }

        /// <summary>
        /// The private constructor makes the class static-only; _inst exists just as the source
        /// object passed to Logger.
        /// </summary>
        private PageUtil() {}

        private static PageUtil _inst = new PageUtil();

    }
}
