/*
 * Reads and edits the version history and language list under Root in a resource XML document, and
 * turns such a document into a TreeView tree. ParseNode walks elements recursively, choosing an
 * image index per kind of node, putting the editable XmlNode in each TreeNode's Tag and colouring
 * nodes by their Status attribute. The selection helpers step through that tree depth-first,
 * forward and back.
 */
namespace Drareno.Resources
{ 
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms;

	partial class RscUtil
	{
		/// <summary>
		/// Parses the last History child's name: for 'v2.3', idx=2, major 2, minor 3+1, giving
		/// 'v2.4'. If the name does not parse, the result is 'v&lt;history entry count&gt;.0'.
		/// </summary>
		public static string GetNextVersion(XmlDocument doc)
		{
			if (doc != null)
			{
				XmlElement root = doc["Root"];
				if (root != null)
				{
					XmlElement hist = root["History"];
					if (hist != null)
					{
						string vers = hist.LastChild.Name;
						try
						{
							int idx = vers.IndexOf('.');
							int maj = Int32.Parse(vers.Substring(1, idx-1));
							int min = Int32.Parse(vers.Substring(idx+1)) + 1;
							return "v" + maj.ToString() + "." + min.ToString();
						}
						catch (Exception)
						{
						}
						return "v" + hist.ChildNodes.Count + ".0";
					}
				}
			}
			return "v1.0";
		}

		public static string GetCurrentVersion(XmlDocument doc)
		{
			if (doc != null)
			{
				XmlElement root = doc["Root"];
				if (root != null)
				{
					XmlElement hist = root["History"];
					if (hist != null)
					{
						return hist.LastChild.Name;
					}
				}
			}
			return "v1.0";
		}

		/// <summary>
		/// An existing element with the same version name is updated in place, so inserting a
		/// version twice leaves a single entry.
		/// </summary>
		public static void InsertVersion(XmlDocument doc, string version, string date, string comment)
		{
			if (doc != null)
			{
				XmlElement root = doc["Root"];
				if (root != null)
				{
					XmlElement hist = root["History"];
					if (hist != null)
					{
						XmlElement vers = hist[version];
						if (vers == null)
						{
							vers = doc.CreateElement(version);
							hist.AppendChild(vers);
						}
						vers.SetAttribute("Date", date);
						vers.SetAttribute("Text", comment);
						vers.SetAttribute("Author", Environment.UserName);
					}
				}
			}
		}

		/// <summary>
		/// Clears Languages and adds one empty element per code, named by the code.
		/// </summary>
		public static void SetLanguages(XmlDocument doc, string[] codes)
		{
			if (doc != null && codes != null)
			{
				XmlElement root = doc["Root"];
				if (root != null)
				{
					XmlElement lang = root["Languages"];
					if (lang != null)
					{
						lang.RemoveAll();
						foreach(string code in codes)
						{
							XmlElement code2letter = doc.CreateElement(code);
							lang.AppendChild(code2letter);
						}
						
					}
				}
			}
		}

		/// <summary>
		/// Falls back to just 'en' when the document, Root or Languages is missing.
		/// </summary>
		public static string[] GetLanguages(XmlDocument doc)
		{
			string[] arr = {"en"};
			if (doc != null)
			{
				XmlElement root = doc["Root"];
				XmlElement lang = (root != null) ? root["Languages"] : null;
				if (lang != null)
				{
					arr = new string[lang.ChildNodes.Count];
					int idx = 0;
					foreach(XmlNode l in lang.ChildNodes)
					{
						arr[idx++] = l.Name;
					}
				}
			}
			return arr;
		}

		public static TreeNode ParseNode(XmlNode root)
		{
			if (root == null)
				return new TreeNode("<null>");

			// Image indices: 0 plain, 1 carries a Text, 2 menu, 3 item, 4 resources, 5 single
			// resource, 6 message box.
			int imgIndex = 0;
			if (root.Name == "Menu" || root.Name == "ContextMenu")
				imgIndex = 2;
			else if (root.Name == "Item")
				imgIndex = 3;
			else if (root.Name == "Resources")
				imgIndex = 4;
			else if (root.Name == "MessageBoxes")
				imgIndex = 6;

			TreeNode node = CreateTreeNode(root, root.Name, imgIndex, null);
			
			if (root.Name == "StatusBar")
			{
				XmlNode text = root["Text"];
				if (text != null)
				{
					node.Tag = text;
					// Only plain nodes switch to the text image; typed nodes keep theirs.
					if (node.ImageIndex == 0)
						node.SelectedImageIndex = node.ImageIndex = 1;
				}
				XmlNode panels = root["Panels"];
				if (panels != null)
				{
					foreach(XmlNode child in panels)
					{
						TreeNode sub = CreateTreeNode(child, "Panel", 1, child);
						node.Nodes.Add(sub);
					}
				}
			}
			else if (root.Name == "ColumnHeader")
			{
				foreach(XmlNode child in root.ChildNodes)
				{
					TreeNode sub = CreateTreeNode(child, "Column", 1, child);
					node.Nodes.Add(sub);
				}
			}
			else
			{
				foreach(XmlNode child in root.ChildNodes)
				{
					if (child is XmlElement)
					{
						string name = child.Name;
						if (name == "Text")
						{
							node.Tag = child;
							if (node.ImageIndex == 0)
								node.SelectedImageIndex = node.ImageIndex = 1;
						}
						else if (node.ImageIndex == 4)
						{
							TreeNode sub = ParseResource(child);
							node.Nodes.Add(sub);
						}
						else if (node.ImageIndex == 6)
						{
							TreeNode sub = ParseMsgBox(child);
							node.Nodes.Add(sub);
						}
						else if (name != "History" && name != "Languages")
						{
							TreeNode sub = ParseNode(child);
							node.Nodes.Add(sub);
						}
					}
				}
			}
			return node;
		}

		/// <summary>
		/// Status 'Obsolete' shows red, 'Unknown' gray, 'Inserted' blue; anything else keeps the
		/// default colour.
		/// </summary>
		private static TreeNode CreateTreeNode(XmlNode node, string name, int imageIndex, XmlNode tag)
		{
			TreeNode n = new TreeNode(name, imageIndex, imageIndex);
			n.Tag = tag;

			XmlElement elem = node as XmlElement;
			if (elem != null)
			{
				string status = elem.GetAttribute("Status");
				if (status == "Obsolete")
					n.ForeColor = Color.Red;
				else if (status == "Unknown")
					n.ForeColor = Color.Gray;
				else if (status == "Inserted")
					n.ForeColor = Color.Blue;
			}
			return n;
		}

		private static TreeNode ParseResource(XmlNode node)
		{
			return CreateTreeNode(node, node.Name, 5, node);
		}

		private static TreeNode ParseMsgBox(XmlNode node)
		{
			TreeNode n = CreateTreeNode(node, node.Name, 6, null);
			// A missing Caption or Text still yields a child node, with no Tag and the default
			// colour.
			XmlNode cap = node["Caption"];
			TreeNode c = CreateTreeNode(cap, "Caption", 1, cap);
			n.Nodes.Add(c);
			cap = node["Text"];
			c = CreateTreeNode(cap, "Text", 1, cap);
			n.Nodes.Add(c);
			return n;
		}

		/// <summary>
		/// Leaves out 'Controls' levels: Form1 &gt; Controls &gt; button1 gives 'Form1 / button1'.
		/// </summary>
		public static string GetElementName(TreeNode node)
		{
			if (node == null)
				return "";
			else if (node.Parent == null)
				return node.Text;
			else if (node.Text == "Controls")
				return GetElementName(node.Parent);
			else
				return GetElementName(node.Parent) + " / " + node.Text;
		}

		/// <summary>
		/// Steps forward in pre-order: first child, else next sibling, else the next sibling of the
		/// nearest ancestor that has one; at the end, the selection stays.
		/// </summary>
		public static void SelectNextTreeNode(TreeView treeView)
		{
			TreeNode selected = treeView.SelectedNode;
			if (selected != null)
			{
				if (selected.Nodes.Count > 0)
				{
					treeView.SelectedNode = selected.FirstNode;
				}
				else
				{
					TreeNode brother = GetRightBrother(selected);
					if (brother != null)
						treeView.SelectedNode = brother;
				}
			}
			else if (treeView.Nodes.Count > 0)
			{
				treeView.SelectedNode = treeView.Nodes[0];

			}		
		}	
		
		/// <summary>
		/// Steps back: the deepest last descendant of the previous sibling, else the parent; with
		/// nothing selected, it jumps to the last leaf under the first top node.
		/// </summary>
		public static void SelectPrevTreeNode(TreeView treeView)
		{
			TreeNode selected = treeView.SelectedNode;
			if (selected != null)
			{
				TreeNode brother = GetLeftBrother(selected);
				if (brother != null)
					treeView.SelectedNode = brother;
			}
			else if (treeView.Nodes.Count > 0)
				treeView.SelectedNode = GetRightLeaf(treeView.Nodes[0]);
		}	
		
		/// <summary>
		/// Top-level nodes have no parent, so stepping never moves between top-level nodes.
		/// </summary>
		private static TreeNode GetLeftBrother(TreeNode n)
		{
			if (n == null || n.Parent == null)
				return null;

			TreeNode p = n.Parent;
			int index = p.Nodes.IndexOf(n) - 1;
			if (index >= 0)
				return GetRightLeaf(p.Nodes[index]);
			else
				return n.Parent;
		}

		private static TreeNode GetRightBrother(TreeNode n)
		{
			if (n == null || n.Parent == null)
				return null;

			TreeNode p = n.Parent;
			int index = p.Nodes.IndexOf(n) + 1;
			if (index < p.Nodes.Count)
				return p.Nodes[index];
			else
				return GetRightBrother(n.Parent);
		}

		private static TreeNode GetRightLeaf(TreeNode n)
		{
			if (n != null && n.Nodes.Count > 0)
				return GetRightLeaf(n.LastNode);
			else
				return n;
		}
	}
}
