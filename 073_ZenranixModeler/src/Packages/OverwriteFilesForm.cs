/*
 * Warning dialog that lists the files in the app directory that a package would overwrite,
 * offering OK and Cancel. Show builds the form and returns the boolean from
 * FormSpecUtil.ShowDialog.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    internal class OverwriteFilesForm : FormObject
    {
        private readonly IEnumerable<string> filePaths;

        private OverwriteFilesForm(IEnumerable<string> filePaths)
        {
            this.filePaths = filePaths;
        }
        
        public override void CollectControls(FormSpec form)
        {
            form.AddLabel("The following files in the app directory will be overwritten by those in the package:");
            // Joins the paths one per line; the text box is bound to this string through a getter
            // only.
            string fileText = filePaths.NewlineSeparated();
            form.AddMultilineTextBox("Text", 20).Get(() => fileText).ShowLabel(false).Resizable();
        }

        public override IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config)
        {
            yield return new OkButton("OK");
            yield return new CancelButton("Cancel");
        }

        public static bool Show(IEnumerable<string> filePaths)
        {
            return FormSpecUtil.ShowDialog(new OverwriteFilesForm(filePaths), "Warning", width: 800);
        }
    }
}
