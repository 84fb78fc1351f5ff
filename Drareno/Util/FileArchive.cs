using System;
using System.Collections;
using Drareno.Xml;


namespace Drareno.Util
{
  [XmlFormatter(typeof(Drareno.Util.Xml.FileArchiveFormatter))]
    public class FileArchive : System.IComparable
    {
        /// <summary>
        /// erzeugt eine neue Instanz
        /// </summary>
        public static FileArchive Create(string name)
        {
          if (name == null)
            return null;
          FileArchive fa = new FileArchive(name);
          // The SortedList is indexed by key using CompareTo, so a temporary instance is enough to
          // find an existing one.
          FileArchive f = _archives[fa] as FileArchive;
          if (f == null)
          {
            _archives.Add(fa, fa);
            f = fa;
          }
          return f;
        }

        public static bool Rename(string oldName, string newName)
        {
            if ((oldName == null) || (newName == null))
                return false;
            // A change of case only counts as success and leaves the stored name unchanged.
            if (oldName.ToLower() == newName.ToLower())
                return true;
            FileArchive oldF = _archives[new FileArchive(oldName)] as FileArchive;
            FileArchive newF = _archives[new FileArchive(newName)] as FileArchive;
            // Renaming fails if the new name is already registered. The entry is removed and added
            // again because the sort key changes.
            if ((oldF != null) && (newF == null))
            {
                _archives.Remove(oldF);
                oldF.Name = newName;
                _archives.Add(oldF, oldF);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The registry is shared by the whole process and has no locking.
        /// </summary>
        private static SortedList _archives = new SortedList(10);

        private string _name;

        /// <summary>
        /// versteckter Konstruktor
        /// </summary>
        private FileArchive(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Property: Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Rückgabe einer Stringrepräsentation des Objektes.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        // Section: System.IComparable

        /// <summary>
        /// Compares this instance with a specified object and indicates whether 
        /// this instance precedes, follows, or occurs in the same position in 
        /// the sort order as the specified object.
        /// </summary>
        /// <param name="obj">
        /// An object to compare with this instance.
        /// </param>
        /// <returns>
        /// An integer indicating the relative position of this instance and value in the sort order:
        /// - This instance precedes value in the sort order: negative integer
        /// - This instance has the same position as value in the sort order: zero
        /// - This instance follows value in the sort order: positive integer
        /// </returns>
        public int CompareTo(object obj)
        {
            FileArchive fa = obj as FileArchive;
            if (fa == null)
                throw new ArgumentException(
                    "Can't compare against null or different type");
            
            // Names are compared case-insensitively, so "A" and "a" are the same archive.
            return Name.ToLower().CompareTo(fa.Name.ToLower());
        }
    }
}
