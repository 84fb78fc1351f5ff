/*
 * Contract for a collection of formatters, found by type or by element name, added singly or from
 * every formatter type in an assembly.
 */
using System;
using System.Reflection;

namespace Drareno.Services.Xml
{
	/// <summary>
	/// Description of IXmlFormatterRegistry.
	/// </summary>
	public interface IXmlFormatterRegistry
	{
		#region FormatterRegistry
		IXmlFormatter Lookup(Type t);
		IXmlFormatter Lookup(String n);
		
		void Add(IXmlFormatter f);
		void Remove(IXmlFormatter f);
		
		void AddFromAssembly(Assembly ass);
		void RemoveFromAssembly(Assembly ass);
		#endregion
	}
}
