/*
 * Property-grid editor that opens a modal dialog to show a string value and returns the dialog's
 * text when it closes with a positive result.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public class ReadOnlyStringEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object text)
		{
			var result = (string)text;
			// Without a property descriptor there is no title for the dialog, so the value is
			// returned unchanged.
			if (context?.PropertyDescriptor == null)
			{
				return result;
			}

			var editor = new ReadOnlyStringEditorForm(context.PropertyDescriptor.DisplayName, result);
			if (DialogUtils.ShowDialog(editor))
			{
				result = editor.Text;
			}

			return result;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
