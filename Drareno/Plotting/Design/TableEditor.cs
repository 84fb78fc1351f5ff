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
	public class TableEditor : UITypeEditor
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
			TableDialog dialog = new TableDialog();
			dialog.Table = (Table)value;
			DialogResult result = dialog.ShowDialog();
			// Changes are applied only on OK; cancelling leaves the table as it was.
			if (result == DialogResult.OK) dialog.Apply();
			dialog.Dispose();

			// The same instance is returned; edits reach it through Apply.
			return value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
