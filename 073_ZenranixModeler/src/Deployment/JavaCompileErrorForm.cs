/*
 * Defines a small warning dialog saying that Java action compilation failed. A two-column table
 * puts a warning icon beside a message and a link, and the dialog's one button closes it. The
 * compile error text passed to the constructor is held unread until the link is clicked. It is
 * then handed to a separate modal form, which is disposed as soon as it closes.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Deployment
{
    public class JavaCompileErrorForm : DefaultFormSpec
    {
        private readonly string compileErrors;
        public override string Title => "Warning";
        public override int Width => 300;

        public JavaCompileErrorForm(string compileErrors)
        {
            this.compileErrors = compileErrors;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var table = grp.AddTable(0);
            var colMessage = table.AddColumn(40, true);
            colMessage.AddUserControl<IconControl>(
                () => new IconControl(SystemIcons.Warning)
                {
                    Size = new Size(32, 32),
                });

            var colError = table.AddColumn(60, false);
            colError.AddLabel("Compilation of Java actions failed.");
            // Clicking the link runs ShowCompileErrorsForm below, which blocks until the details
            // form is closed.
            colError.AddLinkLabel("View error details.", ShowCompileErrorsForm);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CancelButton("Close");
        }

        private void ShowCompileErrorsForm()
        {
            using (var errorsForm = new ShowCompileErrorsForm(compileErrors))
            {
                errorsForm.ShowDialog();
            }
        }
    }
}
