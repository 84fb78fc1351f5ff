/*
 * Builds a tree of nodes that mirrors an IAlias hierarchy. Assigning a collection alias expands
 * its elements into child nodes recursively, and children that fail the Valid test are dropped.
 * NodeList holds the children and can find one by its AliasId.
 */
using System.Collections;
using System.ComponentModel;

namespace Drareno.Alias
{
	/// <summary>
	/// Summary description for AliasNode.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AliasNode
	{
		private IAlias	 _alias;
		private NodeList _nodes;
		private bool	 _design;

		/// <summary>
		/// Returns null instead of an empty root, so callers get no tree when nothing under the
		/// alias qualifies outside design mode.
		/// </summary>
		public static AliasNode CreateAliasTree(IAlias alias, bool design)
		{
			AliasNode root = new AliasNode(alias, design);
			return root.Valid ? root : null;
		}

		public AliasNode() : this(false)
		{
		}

		private AliasNode(bool design)
		{
			_nodes  = new NodeList();
			_alias  = null;
			_design = design;
		}
		private AliasNode(IAlias alias, bool design)
		{
			_nodes  = new NodeList();
			_alias  = alias;
			_design = design;
			Init();
		}

		public NodeList Nodes
		{
			get { return _nodes; }
		}

		public IAlias Alias
		{
			get { return _alias; }
			set
			{
				_alias = value;
				Init();
			}
		}

		public bool Valid
		{
			get 
			{ 
				IAliasLeaf leaf = _alias as IAliasLeaf;
				// Design mode keeps every node. Otherwise a node survives only if it kept children
				// or is a leaf with a non-empty key, so a collection whose leaves all have empty
				// keys is itself dropped.
				return _design ||
					_nodes.Count > 0 ||
					(leaf != null && 
					 leaf.AliasKey != null && 
					 leaf.AliasKey.Length > 0);
			}
		}

		protected virtual void Init()
		{
			// create children if _alias is a IAliasCollection
			IAliasCollection collection = _alias as IAliasCollection;
			if(collection != null)
			{
				_nodes.Clear();
				foreach(IAlias child in collection.AliasElements)
				{
					AliasNode node = new AliasNode(_design);
					// The setter runs Init on the child, so its whole subtree is built and pruned
					// before the Valid check below.
					node.Alias = child;
					if(node.Valid) 
						_nodes.Add(node);
				}
			}
		}

		public override string ToString()
		{
			if(_alias == null) return "<null>";
			return _alias.ToString();
		}
	}

	public class NodeList : ArrayList
	{
		internal NodeList() : base()
		{
		}

		public new AliasNode this[int index]
		{
			get 
			{ 
				return base[index] as AliasNode;
			}
			set
			{
				base[index] = value;
			}
		}

		public AliasNode this[string name]
		{
			get
			{
				// Linear scan that returns the first node whose alias id equals name, or null if
				// none matches.
				foreach(AliasNode node in this)
				{
					if(node.Alias != null && 
						node.Alias.AliasId == name)
					{
						return node;
					}
				}
				return null;
			}
		}
	}
}
