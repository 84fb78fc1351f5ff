/*
 * Resolves short names to file paths using three lists: shortcuts mapping an id to a file, folders
 * to search, and extensions to try on bare names. AddShortcut fills the shortcut table after
 * checking that the file exists, Lookup resolves a name through the table or the folders, and
 * GetFullList gathers the names known from both. The lists are saved and loaded as Files, Folders
 * and Extensions sections under an element named after the runtime type, so export and import
 * round-trip.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using Drareno.Collections;
using Drareno.Services;
using Drareno.Services.Serial;

namespace Drareno.Util
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SearchPath : IXmlSerializable
	{
		/// <summary>
		/// The table is keyed by shortcut id, so keys enumerate sorted and adding an id already
		/// present throws.
		/// </summary>
		private SortedList _files = new SortedList();
		private StringCollection _folders = new StringCollection();
		/// <summary>
		/// Extensions are appended to a base name as they are, so each needs its leading dot, e.g.
		/// "logo" + ".png".
		/// </summary>
		private StringCollection _extensions = new StringCollection(true);

		#region creating

		public SearchPath() {}
		public SearchPath(string fileName) {
			ImportFromXml(fileName);
		}

		#endregion
		#region reading properties

		/// <summary>
		/// These properties hand out the live collections, so changes made through them affect
		/// later searches.
		/// </summary>
		public StringCollection Folders
		{
			get { return _folders; }
		}
		public StringCollection Extensions
		{
			get { return _extensions; }
		}
		public SortedList Files
		{
			get { return _files; }
		}

		#endregion
		#region methods

		public void Clear()
		{
			_files.Clear();
			_folders.Clear();
			_extensions.Clear();
		}

		#endregion
		#region XmlReader

		public void ImportFromXml(string fileName)
		{
			using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{ ImportFromXml(stream); }
		}
		public void ImportFromXml(Stream stream)
		{
			// Clearing first makes a stream import replace the lists, whereas the XmlElement
			// overload appends to them.
			Clear();
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			// Only a document element named after the runtime type is read; any other root leaves
			// the lists empty.
			XmlElement root = doc[GetType().Name];
			if (root != null) 
				ImportFromXml(root);
		}
		public void ImportFromXml(XmlElement root)
		{
			XmlElement child = root["Files"];
			if (child != null)
			{
				// The cast in each loop requires every child node of a section to be an element.
				foreach (XmlElement item in child.ChildNodes)
				{
					string key = item.GetAttribute("Key");
					string val = item.GetAttribute("Value");
					// A missing attribute gives an empty string, and a repeated Key throws from
					// SortedList.Add.
					_files.Add(key, val);
				}
			}
			child = root["Folders"];
			if (child != null)
			{
				foreach (XmlElement item in child.ChildNodes)
				{
					_folders.Add(item.InnerText);
				}
			}
			child = root["Extensions"];
			if (child != null)
			{
				foreach (XmlElement item in child.ChildNodes)
				{
					_extensions.Add(item.InnerText);
				}
			}
		}

		#endregion

		#region XmlWriter

		public void ExportToXml(string fileName)
		{
			using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{ ExportToXml(stream); }
		}
		public void ExportToXml(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(GetType().Name);
			doc.AppendChild(root);
			ExportToXml(root);
			doc.Save(stream);
		}
		/// <summary>
		/// All three sections are written even when empty, and entries with empty text are skipped,
		/// so an empty imported key is not saved back.
		/// </summary>
		public void ExportToXml(XmlElement root)
		{
			XmlDocument doc = root.OwnerDocument;
			XmlElement child = doc.CreateElement("Files");
			root.AppendChild(child);
			foreach (string key in _files.Keys)
			{
				if (key.Length > 0)
				{
					XmlElement item = doc.CreateElement("Item");
					item.SetAttribute("Key", key);
					item.SetAttribute("Value", (string)_files[key]);
					child.AppendChild(item);
				}
			}
			child = doc.CreateElement("Folders");
			root.AppendChild(child);
			foreach (string key in _folders)
			{
				if (key.Length > 0)
				{
					XmlElement item = doc.CreateElement("Item");
					item.InnerText = key;
					child.AppendChild(item);
				}
			}
			child = doc.CreateElement("Extensions");
			root.AppendChild(child);
			foreach (string key in _extensions)
			{
				if (key.Length > 0)
				{
					XmlElement item = doc.CreateElement("Item");
					item.InnerText = key;
					child.AppendChild(item);
				}
			}
		}
		#endregion
		#region searching

		/// <summary>
		/// Add a new file-reference for later lookup
		/// </summary>
		/// <param name="id">name of reference</param>
		/// <param name="file">real file name</param>
		/// <returns>true, if reference added</returns>
		public bool AddShortcut(string id, string file)
		{
			if ((id == null) || (id.Length < 1))
			{
				Logger.LogWarning(this, "AddShortCut", "Invalid ShortCut '" + id + "'");
				return false;
			}
			if (!File.Exists(file))
			{
				// Only a name without an extension is retried: each extension is appended in list
				// order and the first existing file wins, e.g. "logo" tries "logo.png" before
				// "logo.gif". Folders are not searched here.
				if (!Path.HasExtension(file))
				{
					foreach (string ext in _extensions)
					{
						string str = file + ext;
						if (File.Exists(str))
						{
							file = str;
							break;
						}
					}
				}
			}
			if (!File.Exists(file))
			{
				Logger.LogWarning(this, "AddShortCut", "Can\'t add ShortCut '" + id
					+ "' - File not found: " + file);
				return false;
			}
			// Removing first lets a new file replace an existing shortcut instead of Add throwing.
			if (_files.Contains(id))
				_files.Remove(id);
			_files.Add(id, file);
			return true;
		}
		/// <summary>
		/// Search for file with shortcut 'name'.
		/// <para>If not found search in local folders at root (w/o path)
		///  with extension from list. </para>
		/// </summary>
		/// <param name="id">local name or file name or shortcut</param>
		/// <returns>file name; null, if not found</returns>
		public string Lookup(string id)
		{
			if (File.Exists(id))
				return id;
			string file = (string)_files[id];
			// A known shortcut whose file no longer exists gives null without falling back to the
			// folders.
			if (file != null)
			{
				if (File.Exists(file))
					return file;
			}
			else
			{
				string str = LookupDefault(id);
				if (str != null)
					return str;
				// After the bare id fails, each extension is appended in turn, e.g. "logo" then
				// "logo.png".
				foreach (string ext in _extensions)
				{
					string name = id + ext;
					str = LookupDefault(name);
					if (str != null)
						return str;
				}
			}
			return null;
		}
		/// <summary>
		/// Search in local folders
		/// </summary>
		private string LookupDefault(string file)
		{
			// Each folder is joined to the name with a backslash, in list order, so "img" and
			// "logo.png" give "img\logo.png", and the first existing path wins.
			foreach (string folder in _folders)
			{
				string str = folder + "\\" + file;
				if (File.Exists(str))
					return str;
			}
			return null;
		}
		public IList GetFullList()
		{
			ArrayList list = new ArrayList();
			// Shortcut keys come first in sorted order, then base names of files directly inside
			// each existing folder; names are not de-duplicated, so one present in two folders
			// appears twice.
			foreach (string key in _files.Keys)
			{
				list.Add(key);
			}
			foreach (string dir in _folders)
			{
				if (Directory.Exists(dir))
				{
					string[] files = Directory.GetFiles(dir);
					foreach (string file in files)
					{
						string ext = Path.GetExtension(file);
						if (_extensions.ContainsIgnoreCase(ext))
							list.Add(Path.GetFileNameWithoutExtension(file));
					}
				}
			}
			return list;
		}
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			str.Append("[SearchPath]\n files: ");
			bool flag = true;
			foreach (string key in _files.Keys)
			{
				if (! flag) str.Append(", ");
				flag = false;
				str.Append("('");
				str.Append(key);
				str.Append("' => '");
				str.Append(_files[key]);
				str.Append("')");
			}
			str.Append("'\n folders: ");
			flag = true;
			foreach (string key in _folders)
			{
				if (! flag) str.Append(", ");
				flag = false;
				str.Append('\'');
				str.Append(key);
				str.Append('\'');
			}
			str.Append("\n extensions: ");
			flag = true;
			foreach (string key in _extensions)
			{
				if (! flag) str.Append(", ");
				flag = false;
				str.Append('\'');
				str.Append(key);
				str.Append('\'');
			}
			str.Append('\n');
			return str.ToString();
		}
		#endregion
	}
}
