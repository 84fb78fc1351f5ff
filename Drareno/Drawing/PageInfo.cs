using System;
using System.Globalization;
using System.IO;
using System.ComponentModel;

using Drareno.Util;
using Drareno.Services;

namespace Drareno.Drawing {
	/// <summary>
	/// Specifies a <see cref="IPage"/> source info.
	/// </summary>
	/// 
	[TypeConverter (typeof (ExpandableObjectConverter))]
	public class PageInfo {

		/// <summary>
		/// Constructs a new page info with default values: file name,
		/// current user, machine and date/time.
		/// </summary>
		/// 
		public PageInfo () { Set (null); }
		
		/// <summary>
		/// Creates a page info from the specifed info.
		/// </summary>
		/// <param name="user">The author's user name.</param>
		/// <param name="mach">The machine that created the PDL file.</param>
		/// <param name="date">The creation date.</param>
		/// <param name="vers">The DRARENO version number.</param>
		/// <param name="desc">The page description.</param>
		/// 
		public PageInfo (string user, string mach, string date, string vers, string desc) {
			// Defaults are applied first so the file name and archive are initialized; the other
			// fields are then overwritten.
			Set (null);
			// Null arguments become empty strings, so these fields are never null after this
			// constructor.
			_user    = (user != null ? user : "");
			_machine = (mach != null ? mach : "");
			_date    = (date != null ? date : "");
			_version = (vers != null ? vers : "");
			_desc    = (desc != null ? desc : "");
		}

		/// <summary>
		/// Constructs a page info from another page info.
		/// </summary>
		/// 
		public PageInfo (PageInfo copy) { Set (copy); }

		/// <summary>
		/// Gets or sets a file name.
		/// </summary>
		/// 
		[ReadOnly (true)]
		public string FileName {
			get { return _file; }
			set { _file = value; } 
		}

		/// <summary>
		/// Gets or sets an archive name.
		/// </summary>
		/// 
		[ReadOnly (true)]
		public string ArchiveName {
			get { return _archive.Name; }
			set {
				// A new archive object is created only when the name actually changes, keeping the
				// existing instance otherwise.
				if (_archive.Name != value) _archive = FileArchive.Create(value);
			} 
		}

		/// <summary>
		/// Gets the short name of this page info.
		/// </summary>
		/// 
		public string ShortName {
			get {
				string pageName = Path.GetFileNameWithoutExtension (_file);
				string archName = Path.GetFileName (ArchiveName);
				// In an archive the short name has the form "archive@page", both without
				// directories; otherwise it is just the page name.
				return archName.Length > 0 ? archName + "@" + pageName : pageName;
			}
		}

		/// <summary>
		/// Determines if the file is archived in a PDA.
		/// </summary>
		/// 
		public bool InArchive { get { return _archive != null && _archive.Name.Length > 0; } }

		/// <summary>
		/// Gets the name of the file (includes the archive file name if in a PDA).
		/// </summary>
		/// 
		public string Name { get { return InArchive ? _archive.Name + "@" + _file : _file; } }

		/// <summary>
		/// Returns the directory part of the file path.
		/// </summary>
		/// 
		public string Directory {
			get {
				string file = InArchive ? _archive.Name : _file;
				try {
					return Path.GetDirectoryName (file);
				} catch (Exception e) { Logger.LogError (this, "Directory.Get", "file=" + file, e); }
				return "<unknown>";
			}
		}
		
		/// <summary>
		/// Gets or sets the user name of the author.
		/// </summary>
		///		
		public string UserName {
			get { return _user; }
			set { _user = value; }
		}

		/// <summary>
		/// Gets or sets the machine name of the author.
		/// </summary>
		///		
		public string MachineName {
			get { return _machine; }
			set { _machine = value; }
		}
		
		/// <summary>
		/// Gets or sets the date of creation.
		/// </summary>
		///		
		public string CreationTime {
			get { return _date; }
			set { _date = value; }
		}

		/// <summary>
		/// Gets or sets the version ID.
		/// </summary>
		///		
		public string Version {
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Gets or sets the page description.
		/// </summary>
		///		
		public string Description {
			get { return _desc; }
			set { _desc = value; }
		}

		/// <summary>
		/// Returns the file name of this page using a default base path, and a page number.
		/// Also checks for the right extension.
		/// </summary>
		/// <param name="path">The default path.</param>
		/// <param name="pageNr">The page number part of a default file name.</param>
		/// <returns>Returns the full file name.</returns>
		///
		public string GetFileName (string path, int pageNr) {
			string archive = _archive.Name;
			string name = _file;

			// Without a file name the page number is used, for example 3 with path "C:\pages"
			// gives "C:\pages\3" before the extension.
			if (name == null || name.Length < 1) {
				name = pageNr.ToString();
				// The default path is applied only outside an archive, since archived names are
				// relative to the archive.
				if (!InArchive && path != null && path.Length > 0) 
					name = path + Path.DirectorySeparatorChar + name;
			}

			// Any existing extension is replaced, so the result always ends with the page
			// extension. This is done before the archive is put in front, so a dot in the
			// archive name is not taken for the page's extension.
			if (!Path.HasExtension (name))
				name += FileUtil.PAGE_EXT;
			else
				name = Path.ChangeExtension (name, FileUtil.PAGE_EXT);

			// Archived names take the form "archive@name", matching Name.
			if (InArchive) name = archive + "@" + name;

			return name;
		}
		
		/// <summary>
		/// Sets the page info from other page info.
		/// </summary>
		/// <param name="info">The page info source.</param>
		/// 
		public void Set (PageInfo info) {
			if (info != null) {
				_file    = info._file;
				// The archive reference is shared with the source rather than recreated.
				_archive = info._archive;
				_user    = info._user;
				_machine = info._machine;
				_date    = info._date;
				_version = info._version;
				_desc    = info._desc;
			} else {
				_file    = "";
				_archive = FileArchive.Create ("");

				_user    = Environment.UserName;
				_machine = Environment.MachineName;
				// The creation time uses the invariant culture so the stored text does not depend
				// on the user's locale.
				_date    = DateTime.Now.ToString (CultureInfo.InvariantCulture);
				_version = "1.0";
				_desc    = "";

			}
		}
		
		/// <summary>
		/// Gets the string representation of this page info.
		/// </summary>
		///
		public override string ToString () { return "\"" + (_archive.Name.Length > 0 ? _archive.Name + "@" + _file : _file) + "\""; }

		private FileArchive _archive;
		private string _file;
		private string _user;
		private string _machine;
		private string _date;
		private string _version;
		private string _desc;
	}
}
