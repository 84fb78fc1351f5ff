using System;
using System.Drawing.Design;
using System.ComponentModel;
using Drareno.Controls.Design;
using Drareno.Collections;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// edits tables in property window
	/// </summary>
	public class PlotCollectionEditor : UITypeEditor
	{
		/// <summary>providing an ellipsis button in property window</summary>
		/// <summary>context informations</summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>show dialog</summary>
		/// <summary>context informations</summary>
		/// <summary>used service provider</summary>
		/// <summary>the type instance to be cross-instected</summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			PlotCollectionDialog dialog = new PlotCollectionDialog();
			// The dialog edits the same collection instance, so changes apply even though the
			// dialog result is ignored.
			dialog.PlotCollection = (PlotCollection)value;
			dialog.ShowDialog();
			dialog.Dispose();

			// The same reference is returned, so the grid sees no new value object.
			return value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
