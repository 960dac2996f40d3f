using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Serves as a TypeEditor for readonly strings, which ware needed because the UITypeEditor does not handle null values.
	/// </summary>
	public class ReadOnlyStringEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object text)
		{
			string editText = (string)text;
			// Without a property descriptor there is no title for the dialog, so the value is
			// returned without showing it.
			if (context?.PropertyDescriptor == null)
				return editText;

			var stringEditor = new ReadOnlyStringEditorForm(context.PropertyDescriptor.DisplayName, editText);
			// Only an accepted dialog changes the result; a cancel returns the original text,
			// which may be null.
			if (DialogUtils.ShowDialog(stringEditor))
				editText = stringEditor.Text;

			return editText;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}

	/// <summary>
	/// Serves as a TypeEditor for strings, which ware needed because the UITypeEditor does not handle null values.
	/// </summary>
	public class StringEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object text)
		{
			string editText = (string)text;
			// Without a property descriptor there is no title for the dialog, so the value is
			// returned as given.
			if (context?.PropertyDescriptor == null)
				return editText;

			var stringEditor = new StringEditorForm(context.PropertyDescriptor.DisplayName, editText);
			// On cancel the original text is returned, null included.
			if (DialogUtils.ShowDialog(stringEditor))
				editText = stringEditor.Text;

			return editText;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
