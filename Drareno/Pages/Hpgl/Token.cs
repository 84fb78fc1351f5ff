/*
 * Base for HP/GL command handlers, each identified by a two-letter id. The static constructor
 * scans this assembly once for concrete Token subclasses with a public parameterless constructor,
 * creates one instance of each, and registers it under its Id. Lookup therefore hands out that
 * shared instance, so tokens should hold no per-parse state. Subclasses override Split, Format or
 * Draw for the pass they take part in.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Drawing;

using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Pages.Hpgl
{
	/// <summary>
	/// HP/GL/3.0 command base
	/// </summary>
	internal abstract class Token
	{
		private static SortedList _tokens = new SortedList();

		static Token()
		{
			Assembly assm = typeof(Token).Assembly;
			foreach (Type type in assm.GetTypes())
			{
				if (typeof(Token).IsAssignableFrom(type) && ! type.IsAbstract)
				{
					ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
					if (ci != null && ci.IsPublic)
					{
						Token token = ci.Invoke(Type.EmptyTypes) as Token;
						// SortedList.Add throws on a duplicate key, so every concrete token class
						// needs a distinct Id or the type initializer fails.
						if (token != null)
							_tokens.Add(token.Id, token);
					}
				}
			}
		}

		public static Token Lookup(string id)
		{
			if (id == null)
				return null;
			// An unknown id yields null from the non-generic SortedList indexer.
			return _tokens[id] as Token;
		}

		private string _id;
		private string _name;

		protected Token(string id, string name)
		{
			_id = id;
			_name = name;
		}

		public string Id
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
		}

		public override string ToString()
		{
			return "<" + _id + "> \"" + _name + "\"";
		}

		/// <summary>called whenever sequnece is found in input</summary>
		public virtual bool Split(Parser parser)
		{
			// Returns false by default, for tokens that take no part in splitting.
			return false;
		}

		/// <summary>called in 1st pass to build layout</summary>
		public virtual void Format(Parser parser, PaperInfo info)
		{}

		/// <summary>called in 2nd pass to draw into page</summary>
		public virtual void Draw(Parser parser, Graphics g)
		{}
	}
}
