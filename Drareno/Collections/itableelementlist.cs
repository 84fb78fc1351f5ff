/*
 * Non-generic list whose indexer is retyped to IScaledDrawable, edited in the designer through
 * TableItemEditor attached as its UITypeEditor.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

using Drareno.Drawing;
using Drareno.Plotting.Design;

namespace Drareno.Collections 
{
	[Editor(typeof(TableItemEditor), typeof(UITypeEditor))]
	public interface ITableElementList : IList
	{
		new IScaledDrawable this[int index] { get; set; }
	}
}
