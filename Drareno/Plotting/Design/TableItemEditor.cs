using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Controls.Design;
using Drareno.Collections;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// edits tables in property window
	/// </summary>
	public class TableItemEditor : UITypeEditor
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
			TableItemDialog dialog = new TableItemDialog();
			dialog.Elements = (ITableElementList)value;
			DialogResult result = dialog.ShowDialog();
			// Apply runs only on OK, editing the element list in place.
			if (result == DialogResult.OK) dialog.Apply();
			dialog.Dispose();

			// The same list is returned, so the property keeps its reference.
			return value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
