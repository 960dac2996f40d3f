/*
 * A property-grid type editor that opens a modal Markdown dialog for a string property. The dialog
 * manager is resolved through the service locator. The edited text is returned only when the
 * dialog is confirmed; otherwise the incoming value comes back.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
    public class MarkdownEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object text)
        {
            string str = (string) text;
            // Without a property descriptor there is no display name for the dialog title, so the
            // value is returned unchanged.
            if (context?.PropertyDescriptor == null)
            {
                return str;
            }

            var dialogManager = ServiceLocator.Resolve<IDialogManager>();
            var form = new MarkdownEditorForm(context.PropertyDescriptor.DisplayName, str);
            if (dialogManager.ShowEtoDialog(form))
            {
                str = form.Text;
            }
            return str;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
