/*
 * Modal property-grid editors that open a dialog preloaded with the current pen or brush. When the
 * user confirms with OK they return the dialog's edited value; any other result keeps the original
 * value. Subclasses supply the dialog and read the result back from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Drareno.Controls.Design;


namespace Drareno.Drawing.Design
{

	/// <summary>
	/// Summary description for ContainerEditor.
	/// </summary>
	public abstract class ContainerEditor : UITypeEditor
	{
		protected abstract Form GetDialog(object value);
		protected abstract object GetResult();

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{ 
			return UITypeEditorEditStyle.Modal; 
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			Form dlg = GetDialog(value);
			DialogResult dr = dlg.ShowDialog();
			if( dr == DialogResult.OK )
			{
				value = GetResult();
			}
			return value;
		}
	}


	public class PenEditor : ContainerEditor
	{
		private PenDialog _dialog;

		protected override Form GetDialog(object value)
		{
			// The dialog is created once per editor and reused, so its Pen is reset from the
			// edited value on each call before it is shown.
			if(_dialog == null) _dialog = new PenDialog();
			_dialog.Pen = (Pen)value;
			return _dialog;
		}

		protected override object GetResult()
		{
			return (_dialog == null) ? null : _dialog.Pen;
		}

	}


	public class BrushEditor : ContainerEditor
	{
		private BrushDialog _dialog;

		protected override Form GetDialog(object value)
		{
			if(_dialog == null) _dialog = new BrushDialog();
			// Same reuse as PenEditor, with the brush cast from the edited value.
			_dialog.Brush = (Brush)value;
			return _dialog;
		}

		protected override object GetResult()
		{
			return (_dialog == null) ? null : _dialog.Brush;
		}

	}
}
