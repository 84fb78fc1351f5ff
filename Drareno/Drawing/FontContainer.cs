/*
 * Keeps a process-wide table that maps alias names to font family and style pairs, plus one
 * separate default Font object, reached through Instance. Descriptions use the form
 * "Family&Style&Style", for example "Arial&Bold&Italic". FromName parses them, ToName builds them,
 * and Get parses a name and caches the result under that same key. Export and import carry both
 * the table and the default font.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing.Design;
using System.Drawing;
using Drareno.Services;
using Drareno.Services.Serial;
using Drareno.Services.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing {
    public class FontContainer : ContainerBase, IFontService  {
        public class Data : ContainerData {
            public SortedList List;
            public Font DefaultFont;
        }

#region Static

        public static IFontService Instance {
            get {
                lock (typeof (FontContainer)) {
                    if (_instance == null) { new FontContainer (); }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Pieces are parsed case-insensitively and OR-ed together, so "bold&amp;italic" gives Bold
        /// | Italic. Unknown or empty pieces are skipped, so "" stays Regular.
        /// </summary>
        private static FontStyle ParseFontStyle (string styles) {
            FontStyle val = FontStyle.Regular;

            string[] bits = styles.Split ('&');
            foreach (string bit in bits) {
                try {
                    val |= (FontStyle)Enum.Parse (typeof (FontStyle), bit, true);
                }
                catch (ArgumentException) {
                    ; // silently ignore unknown style
                }
            }

            return val;
        }

        private static FontContainer _instance = null;
#endregion

        private FontContainer () {
            if (_instance == null) {
                _instance = this;
                Init ();
            }
        }

        public FontInfo this[string name] {
            get { return Get (name); }
            set { Set (name, value); }
        }


        public Font DefaultFont { get { return _defaultFont; } }
        private Font _defaultFont;

        public FontInfo Default { get { return Get ("Default"); } }
        public FontInfo A { get { return Get ("A"); } }
        public FontInfo B { get { return Get ("B"); } }
        public FontInfo T { get { return Get ("T"); } }

        protected override void CreateDefaultProfile () {
            Set ("A", "Arial");
            Set ("B", "Courier New");
            Set ("T", "Times New Roman");

            Set ("Default", "Courier New");
            
            // A separate Font object kept outside the alias table, with a size of 3 pixels.
            _defaultFont = new Font ("Courier New", 3, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public override void ExportToXml (Stream stream) {
            Data d = new Data ();
            d.List = _list;
            d.DefaultFont = _defaultFont;
            XmlFacade.Format (d, stream);
        }

        public override void ImportFromXml (Stream stream) {
            Data d = (Data)XmlFacade.Parse (stream);
            _list = d.List;
            // Replaces both the table and the default font instead of merging.
            _defaultFont = d.DefaultFont;
        }

        /// <summary>
        /// Returns the stored entry when the name is an alias; otherwise it parses the text without
        /// storing it, so any non-empty name yields a FontInfo, even for an unknown family.
        /// </summary>
        public FontInfo FromName (string name) {
            FontInfo info = null;
            if (StringNotEmpty (name)) {
                info = (FontInfo)_list[name];
                if (info == null) {
                    int pos = name.IndexOf ('&');
                    string name2 = (pos >= 0 ? name.Substring (0, pos) : name);
                    string styles = (pos >= 0 ? name.Substring (pos + 1) : "");
                    info = new FontInfo (name2, ParseFontStyle (styles));
                }
            }
            return info;
        }

        public string ToName (FontInfo info) {
            if (info != null) {
                // Entries are scanned in sorted key order and the first with the same family and
                // style wins. In the default profile, B and Default both hold Courier New regular,
                // and B is returned.
                foreach (DictionaryEntry de in _list) {
                    string name = de.Key as string;
                    FontInfo value = de.Value as FontInfo;
                    if (value.Name == info.Name && value.Style == info.Style) {
                        return name;
                    }
                }

                if (info.Style != FontStyle.Regular) {
                    // FontStyle.ToString joins flags as "Bold, Italic", which is rewritten to
                    // "Bold&Italic" so that FromName can parse it back.
                    return info.Name + "&" + info.Style.ToString().Replace (", ", "&");
                }
                else {
                    return info.Name;
                }
            }
            return null;
        }

        public string ToName (Font font) {
            if (font == null) { return null; }
            return ToName (new FontInfo (font.Name, font.Style));
        }

        /// <summary>
        /// Unlike a plain lookup, this stores the parsed result under the name, so
        /// Get("Arial&amp;Bold") adds an "Arial&amp;Bold" entry.
        /// </summary>
        public FontInfo Get (string name) {
            FontInfo font = null;
            if (StringNotEmpty (name)) {
                font = FromName (name);
                if (_list[name] != null) { _list.Remove (name); }
                if (font != null) { _list.Add (name, font); }
            }
            return font;
        }

        public void Set (string name, string desc) {
            // A null or empty desc gives a null FontInfo, which leaves any existing entry
            // untouched.
            Set (name, FromName (desc));
        }

        public void Set (string name, Font font) {
            if (font != null) {
                Set (name, font.Name, font.Style);
            }
        }

        public void Set (string name, FontInfo info) {
            if (info != null) {
                Set (name, info.Name, info.Style);
            }
        }

        /// <summary>
        /// The entry is always removed first, so a null family deletes the alias and does not
        /// replace it.
        /// </summary>
        public void Set (string name, string family, FontStyle style) {
            if (StringNotEmpty (name)) {
                if (_list.Contains (name)) { _list.Remove (name); }
                if (family != null) {
                    FontInfo info = new FontInfo (family, style);
                    _list.Add (name, info);
                }
            }
        }

        public override String ToString () {
            return "[FontContainer] " + base.ToString ();
        }

    }
}
