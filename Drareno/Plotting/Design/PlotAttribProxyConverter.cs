/*
 * Expands a PlotFrame2D's plot attribute table in a property grid. Properties are offered only
 * when the context instance is a PlotFrame2D. GetProperties then builds one read-only
 * PlotAttribDescriptor for each entry of the frame's PlotAttribProxy, named after the entry's
 * integer key.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Pages;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// implements property provision for plotting table elements
	/// </summary>
	public class PlotAttribProxyConverter : ExpandableObjectConverter
	{
		public PlotAttribProxyConverter()
		{ }

		/// <summary>forwarding to proxy</summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return (context.Instance is PlotFrame2D);
		}

		/// <summary>generate properties from table element</summary>
		/// <summary>context of table element</summary>
		/// <summary>actual instance</summary>
		/// <summary>attributes to querry</summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object val, Attribute[] attributes)
		{
			PropertyDescriptor[] pd = null;
			PlotFrame2D p = context.Instance as PlotFrame2D;
			if (p != null)
			{
				PlotAttribProxy a = p.PlotAttribs;
				if (a != null)
				{
					// The array is sized from Elements.Count and filled in enumeration order; keys
					// are cast to int and values to PlotAttrib, so Elements must hold exactly
					// those types.
					pd = new PropertyDescriptor[a.Elements.Count];
					int i = 0;
					foreach (System.Collections.DictionaryEntry entry in a.Elements)
					{
						int key = (int)entry.Key;
						pd[i++] = new PlotAttribDescriptor(a, key, (PlotAttrib)entry.Value);
					}
				}
			}
			// Covers both a non-frame instance and a frame without a proxy.
			if (pd == null) pd = new PropertyDescriptor[0];
			return new PropertyDescriptorCollection(pd);
		}
	}
}
