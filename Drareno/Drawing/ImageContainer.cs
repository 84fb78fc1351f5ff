/*
 * Caches named images in memory and locates image files on disk through a SearchPath, with a
 * shared instance reached through Instance. Get serves cached images or loads a file found by the
 * search path and caches it under the requested name. CreateDefaultProfile builds the path from a
 * fixed extension list and an optional registry install folder, then seeds the built-in images.
 * Only the search path is exported to and imported from XML; cached images are not saved.
 */
using System;
using System.Drawing;
using System.IO;

using Drareno.Services.Drawing;
using Drareno.Services.Serial;
using Drareno.Services;

using Drareno.Icons;
using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Drawing {
    public class ImageContainer : ContainerBase, IImageService {
        public class Data : ContainerData { 
            public SearchPath Path;
        }

        private static ImageContainer _instance;
        public static IImageService Instance {
            get {
                lock (typeof (ImageContainer)) {
                    if (_instance == null) { new ImageContainer (); }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// The bitmap is at least 32 by 32, but drawing uses w and h as given, so smaller sizes get
        /// the white box and cross only in the top-left w by h area.
        /// </summary>
        public static Bitmap CreateNotFoundImage (int w, int h) {
            Bitmap bmp = new Bitmap (System.Math.Max (w, 32), System.Math.Max (h, 32));
            Pen pen = PenContainer.Instance["P306"];
            Graphics gr = Graphics.FromImage (bmp);
            gr.FillRectangle (Brushes.White, 0, 0, w, h);
            gr.DrawRectangle (pen, 0, 0, w - 1, h - 1);
            gr.DrawLine (pen, 0, 0, w, h);
            gr.DrawLine (pen, 0, h, w, 0);
            return bmp;
        }

        private ImageContainer () {
            if (_instance == null) {
                _instance = this;
                Init ();
            }
        }

        public Image this[string name] {
            get { return Get (name); }
            set { Set (name, value); }
        }

        public Image Default { get { return Get ("Default"); } }
        public Image Empty { get { return Get ("Empty"); } }
        public Image CompanyLogo { get { return Get ("CompanyLogo"); } }
        public Image BadPicture { get { return Get ("BadPicture"); } }
        public Image NotFound { get { return Get ("NotFound"); } }

        public SearchPath SearchPath { get { return _path; } }

        /// <summary>
        /// Rebuilds the search path and resets the five built-in entries, but other images already
        /// cached stay in the table.
        /// </summary>
        public void Clear () {
            CreateDefaultProfile ();
        }

        public bool AddShortcut (string name, string file) {
            bool created = _path.AddShortcut (name, file);
            // Drops any cached image under that name, so the next Get resolves it again through
            // the new shortcut.
            if (created && _list.Contains (name)) { _list.Remove (name); }
            return created;
        }        

        private SearchPath _path;

        protected override void CreateDefaultProfile () {
            _path = new SearchPath ();
            _path.Extensions.Add (".gif");
            _path.Extensions.Add (".jpg");
            _path.Extensions.Add (".jpeg");
            _path.Extensions.Add (".jfif");
            _path.Extensions.Add (".tif");
            _path.Extensions.Add (".tiff");
            _path.Extensions.Add (".png");
            _path.Extensions.Add (".ico");
            _path.Extensions.Add (".bmp");
            _path.Extensions.Add (".dib");
            _path.Extensions.Add (".rle");

            IServiceRegistry reg = ServiceRegistry.GetInstance ();
            Drareno.Services.Persistence.IRegistryServiceFactory factory = null;
            Drareno.Services.Persistence.IRegistryService rsi = null;
            string instdir = null;
            // Each step runs only if the previous one produced a value, so a missing registry
            // service or "InstDir" value leaves only the extensions configured.
            if (reg != null) { factory = reg.GetService (typeof (Drareno.Services.Persistence.IRegistryServiceFactory)) as Drareno.Services.Persistence.IRegistryServiceFactory; }
            if (factory != null) { rsi = factory.CreateRegistryService (Drareno.Services.Persistence.BaseKey.LocalMachine); }
            if (rsi != null) { instdir = rsi.GetString ("", "InstDir"); }
            if (instdir != null) {
                string logossrc = @"Common" + System.IO.Path.DirectorySeparatorChar + "Logos";
                _path.Folders.Add (instdir + logossrc);
            }

            Set ("Default", IconLoader.LoadImage ("Company.gif"));           
            Set ("CompanyLogo", IconLoader.LoadImage ("Company.gif"));           
            Set ("BadPicture", IconLoader.LoadImage ("BadPict.gif"));           
            Set ("NotFound", CreateNotFoundImage (64, 64));
            Set ("Empty", new Bitmap (1, 1));
        }

        public override void ExportToXml (Stream stream) {
            Data d = new Data ();
            d.Path = _path;
            XmlFacade.Format (d, stream);
        }

        public override void ImportFromXml (Stream stream) {
            Data d = (Data)XmlFacade.Parse (stream);
            // Replaces the search path; images already cached are kept.
            _path = d.Path;
        }

        public string ToName (Image im) {
            // Returns the key of the first cached entry, in sorted key order, whose value matches
            // im; an image cached under several keys reports only one of them.
            int i = _list.IndexOfValue (im);
            if (i >= 0) {
                return _list.GetKey (i) as string;
            }
            return null;
        }

        public string ToFullName (Image im) {
            string name = ToName (im);
            if (name != null) {
                return _path.Lookup (name);
            }
            return null;
        }

        /// <summary>
        /// Reads only the cache and never loads from disk, unlike Get.
        /// </summary>
        public Image FromName (string name) {
            if (_list.Contains (name)) {
                return (Image)_list[name];
            }
            return null;
        }

        public Image Get (string name) {
            Image im = null;
            if (_list.Contains (name)) {
                im = (Image)_list[name];
            }
            else {
                // On a cache miss, the name is resolved to a file through the search path. A load
                // failure or a missing file is logged and null is returned without caching, so the
                // next call tries again.
                string file = _path.Lookup (name);
                if (StringNotEmpty (file)) {
                    if (File.Exists (file)) {
                        try {
                            im = new Bitmap (file);
                            _list.Add (name, im);
                        }
                        catch (Exception e) {
                            Logger.LogError (this, "Get", "Unable to load image: name=" + name + ", file=" + file, e);
                            ; // ignore
                        }
                    }
                    else {
                        Logger.LogError (this, "Get", "File not found: name=" + name + ", file=" + file, null);
                    }
                }
            }
            return im;
        }

        public void Set (string name, string file) {
            // Get caches the loaded image under the file key as well, so the same image then sits
            // under both keys.
            Set (name, Get (file));
        }

        /// <summary>
        /// A null image removes the entry; an empty or null name is ignored.
        /// </summary>
        public void Set (string name, Image image) {
            if (name != null && name.Length > 0) {
                if (_list.Contains (name)) { _list.Remove (name); }
                if (image != null) { _list.Add (name, image); }
            }
        }
    }
}
