using System;
using System.Collections;

using Drareno.Services;

namespace Drareno.Alias
{
	/// <summary>
	/// Summary description for AliasUtil.
	/// </summary>
	public class AliasUtil
	{
		/// <summary>
		/// Acts as the logging source for the static methods.
		/// </summary>
		private static AliasUtil _instance = new AliasUtil();

		/// <summary>
		/// Collects all alias leaf elements into an <see cref="AliasEntry">AliasEntry</see> list.
		/// </summary>
		/// <param name="root"><see cref="AliasNode">AliasNode</see></param>
		/// <returns>
		/// A list of <see cref="AliasEntry">AliasEntry</see> entries.
		/// </returns>
		public static AliasEntry[] ConvertNodeToEntries(AliasNode root)
        {
			AliasEntry[] entries = null;
			if(root != null)
			{
				ArrayList list = new ArrayList();
				AppendEntries(root, list, "");
				if(list.Count > 0) 
					entries = (AliasEntry[]) list.ToArray(typeof(AliasEntry)); 
			}
			return entries;
		}

		private static void AppendEntries(AliasNode node, ArrayList list, string prefix)
		{
			// The path prefix is built up but never used in the entries; each root node must have
			// a non-null Alias.
			prefix += "/" + node.Alias.AliasId; // path
			IAliasLeaf leaf = node.Alias as IAliasLeaf;
			if(leaf != null)
			{
				// Only the leaf key is recorded, so leaves with the same key give duplicate
				// entries.
				AliasEntry entry = new AliasEntry(leaf.AliasKey, leaf.AliasValue);
				list.Add(entry);
			}
			foreach(AliasNode child in node.Nodes)
			{
				AppendEntries(child, list, prefix);
			}
		}

		/// <summary>
		/// Looks up node by key.
		/// </summary>
		/// <param name="alias">Root <see cref="IAlias"/> entry.</param>
		/// <param name="key">key value.</param>
		/// <returns><see cref="IAlias"/></returns>
		public static IAlias LookupKey(IAlias alias, string key)
		{
			if(alias != null)
			{
				if(alias.AliasKey == key) 
					return alias;
				IAliasCollection c = alias as IAliasCollection;
				if(c != null)
				{
					foreach(IAlias child in c.AliasElements)
					{
						IAlias element = LookupKey(child, key);
						if(element != null) 
							return element;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Assign values to leaf elements.
		/// </summary>
		/// <param name="alias"></param>
		/// <param name="entries"></param>
		public static void MergeAliasEntries(IAlias alias, AliasEntry[] entries)
		{
			if(entries != null)
			{
				foreach(AliasEntry entry in entries)
				{
					IAliasLeaf leaf = LookupKey(alias, entry.AliasKey) as IAliasLeaf;
					if(leaf != null)
					{
						try
						{
							leaf.AliasValue = entry.AliasValue;
						}
						catch(Exception e)
						{
							Logger.LogWarning(_instance, "MergeAlias", 
								"Unable to assign value '" + entry.AliasValue + "' to item '" + leaf + "' (caught: " + e.Message + ")"
								);
						}
					}
					else
					{
						Logger.LogWarning(_instance, "MergeAlias", 
							"Unable to resolve key '" + entry.AliasKey + "'"
							);
					}
				}
			}
		}

		private AliasUtil()
		{
		}
	}
}
