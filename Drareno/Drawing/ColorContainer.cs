/*
 * Keeps a process-wide table of named colors, reached through Instance, in which a name can be a
 * stored alias, a digit string selecting one of the indexed colors, a #RRGGBB or #AARRGGBB hex
 * code, or a known color name. Reads go through Get, which checks the table and on a miss falls
 * back to FromName. FromName parses the description and may write the result back into the table,
 * so plain reads can add entries. ToName turns a color back into a name, and the table is written
 * to and read from XML through the Data wrapper.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Globalization;

using Drareno.Services;
using Drareno.Services.Serial;
using Drareno.Services.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing {
    [TypeConverter (typeof (ExpandableObjectConverter))]
    public class ColorContainer : ContainerBase , IColorService  {
        /// <summary>
        /// XML payload for export and import; only the name-to-Color table is carried.
        /// </summary>
        public class Data : ContainerData {
            public SortedList List;
        }

#region Static

        /// <summary>
        /// Lazily creates the shared instance under a lock on the type; the constructor stores
        /// itself into _instance, so the object created here is not assigned directly.
        /// </summary>
        public static IColorService Instance {
            get {
                lock (typeof (ColorContainer)) {
                    if (_instance == null) { new ColorContainer (); }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Any fully transparent color counts as empty, whatever its RGB, so Color.Empty and
        /// Color.Transparent both qualify.
        /// </summary>
        public static bool IsEmpty (Color c) { return c.A == 0; }

        /// <summary>
        /// Compares only the four channels, so a color made from a name and one made from the same
        /// ARGB value compare equal here.
        /// </summary>
        public static bool Equals (Color a, Color b) {
            return a.A == b.A && a.R == b.R && a.G == b.G && a.B == b.B;
        }

        /// <summary>
        /// Maps a digit string onto the indexed palette by wrapping: "13" gives 3, which is "Red".
        /// Text that fails to parse, such as "3x", falls back to 1, which is "Black".
        /// </summary>
        static private int ParseDec (string s) {
            try {
                int n = int.Parse (s, NumberStyles.Integer, null);
                return Math.Abs (n) % INDEXED_COLORS.Length;
            } catch (Exception) {
                return 1;
            }
        }

        /// <summary>
        /// A failed parse yields 0, which is transparent black and is therefore treated as empty by
        /// IsEmpty.
        /// </summary>
        static private int ParseHex (string s) {
            try {
                return int.Parse (s, NumberStyles.HexNumber, null);
            } catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// Palette for digit names and the int indexer; entries 1 and 2 are both Black, and entry 1
        /// is also the fallback in ParseDec.
        /// </summary>
        static private readonly string[] INDEXED_COLORS = new string[] {
			"Orchid",
			"Black",
			"Black",
			"Red",
			"Green",
			"Blue",
			"Yellow",
			"Orange",
			"GreenYellow",
			"Cyan"
		};

        static private ColorContainer _instance = null;
        
#endregion

        /// <summary>
        /// Only the first instance constructed registers itself and runs Init; any later instance
        /// keeps its unset state.
        /// </summary>
        public ColorContainer () {
            if (_instance == null) {
                _instance = this;
                Init ();
            }
        }

        public Color this[string name] {
            get { return Get (name); }
            set { Set (name, value); }
        }

        /// <summary>
        /// An index outside 0..9 gives a null name, so the getter returns Color.Empty and the
        /// setter does nothing.
        /// </summary>
        public Color this[int index] {
            get { return Get (GetByIndex (index)); }
            set { Set (GetByIndex (index), value); }
        }

        public Color Default { get { return Get ("Default"); } }
        public Color Empty { get { return Get ("Empty"); } }
        public Color Orchid { get { return Get (INDEXED_COLORS[0]); } }
        public Color White { get { return Get ("White"); } }
        public Color Black { get { return Get (INDEXED_COLORS[2]); } }
        public Color Red { get { return Get (INDEXED_COLORS[3]); } }
        public Color Green { get { return Get (INDEXED_COLORS[4]); } }
        public Color Blue { get { return Get (INDEXED_COLORS[5]); } }
        public Color Yellow { get { return Get (INDEXED_COLORS[6]); } }
        public Color Orange { get { return Get (INDEXED_COLORS[7]); } }
        public Color GreenYellow { get { return Get (INDEXED_COLORS[8]); } }
        public Color Cyan { get { return Get (INDEXED_COLORS[9]); } }

        public int IndexCount { get { return INDEXED_COLORS.Length; } }
        public IEnumerable IndexedColors { get { return INDEXED_COLORS; } }

        protected override void CreateDefaultProfile () {
            // Each Get misses the table and goes through FromName, which caches the parsed color
            // under its own name, so this fills the ten palette names and then the keys "0" to
            // "9".
            foreach (string s in INDEXED_COLORS) Get (s);
            for (int i = 0; i < IndexCount; i++) Get (i.ToString ());
            
            Set ("Default", Color.Black);
            // Color.Empty has alpha 0, so Set only removes any existing "Empty" entry;
            // Get("Empty") later falls through FromName and still returns Color.Empty.
            Set ("Empty", Color.Empty);
        }

        public override void ExportToXml (Stream stream) {
            Data d = new Data ();
            d.List = _list;
            XmlFacade.Format (d, stream);
        }

        public override void ImportFromXml (Stream stream) {
            Data d = (Data)XmlFacade.Parse (stream);
            // Replaces the whole table with the imported one rather than merging into it.
            _list = d.List;
        }

        public string GetByIndex (int index) {
            if (index >= 0 && index < INDEXED_COLORS.Length) {
                return INDEXED_COLORS[index];
            }
            return null;
        }

        /// <summary>
        /// Looks up the first non-system known color with identical ARGB, for example opaque
        /// 255,0,0 gives "Red". Any alpha-0 color gives "Empty", and anything else gives an
        /// eight-digit hex such as "#80FF0000", which FromName parses back. Aliases stored in the
        /// table are not consulted.
        /// </summary>
        public string ToName (Color color) {
            bool found = false;
            string found_name = "Empty";

            if (!IsEmpty (color)) {
                foreach (KnownColor kc in Enum.GetValues (typeof (KnownColor))) {
                    Color kk = Color.FromKnownColor (kc);
                    if (!kk.IsSystemColor) {
                        if (Equals (color, kk)) {
                            found = true;
                            found_name = kc.ToString ();
                            break;
                        }
                    }
                }
            }
            else {
                found = true;
            }

            if (!found) {
                found_name = "#" + color.ToArgb ().ToString ("X8");
            }

            return found_name;
        }

        public Color FromName (string name) {
            Color color = Color.Empty;

            if (StringNotEmpty (name)) {
                string newName = null;

                // "Accent := #00ff00" defines the alias Accent as opaque green and returns it; the
                // check i > 0 means a leading ":=" is not treated as an alias definition.
                int i = name.IndexOf (":=");
                if (i  > 0) {
                    newName = name.Substring (0, i).Trim ();
                    name = name.Substring (i + 2).Trim ();
                }
                
                if (StringNotEmpty (name)) {
                    char firstchar = name[0];
                    if (Char.IsDigit (firstchar)) {
                        color = Color.FromName (INDEXED_COLORS[ParseDec (name)]);
                    }
                    else if (firstchar == '#') {
                        string arg = name.Substring (1);
                        // Six digits get an opaque alpha prefix, so "#ff0000" becomes ffff0000;
                        // other lengths are parsed as given, so "#f00" has alpha 0 and is empty.
                        if (arg.Length == 6) { arg = "ff" + arg; }
                        color = Color.FromArgb (ParseHex (arg));
                    }
                    else {
                        color = Color.FromName (name);
                        if (!color.IsKnownColor) {
                            color = Color.Empty;
                        }
                    }
                }

                // An explicit alias is always written, and an empty color therefore deletes it.
                // Otherwise a non-empty result is cached under the description itself, for example
                // under the key "#ff0000".
                if (StringNotEmpty (newName)) {
                    Set (newName, color);
                }
                else if (!IsEmpty (color) && StringNotEmpty (name) && !_list.Contains (name)) {
                    Set (name, color);
                }
            }

            return color;            
        }

        public override object GetValue (object val) {
            // A value that is not a string becomes null and yields Color.Empty.
            return Get (val as string);
        }

        public Color Get (string name) {
            Color color = Color.Empty;

            if (StringNotEmpty (name)) {
                object ko = _list[name];
                if (ko != null) {
                    color = (Color)ko;
                }
                else {
                    color = FromName (name);
                }
            }

            return color;
        }

        public Color Get (int index) {
            return Get (GetByIndex (index));
        }

        public void Set (string name, string desc) {
            if (StringNotEmpty (desc)) {
                Set (name, FromName (desc));
            }
        }

        /// <summary>
        /// Setting an empty color removes the entry instead of storing it, which is why "Empty" is
        /// never kept in the table.
        /// </summary>
        public void Set (string name, Color alias) {
            if (StringNotEmpty (name)) {
                if (_list.ContainsKey (name)) {
                    _list.Remove (name);
                }
                if (!IsEmpty (alias)) {
                    _list.Add (name, alias);
                }
            }
        }

        public override String ToString () {
            return "[ColorContainer] " + base.ToString ();
        }

    }
}
