/*
 * Shows the full text of a debugger value in a dialog that has only a Close button, inside a
 * read-only, resizable multiline box; the box reads the private Value property through its Get
 * binding.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DockControls
{
    partial class VariablesControl
    {
        private class ShowValueForm : FormObject
        {
            public ShowValueForm(string value)
            {
                Value = value;
            }

            public void ShowDialog()
            {
                new FormSpecFromFormObjectAndConfig(this, "Value", new PropertiesFormConfig { ShowOKButton = false, CancelCaption = "Close" }, 800).ShowDialog();
            }

            private string Value { get; set; }

            public override void CollectControls(FormSpec form)
            {
                form.ControlMargin = 64;
                form
                    .AddMultilineTextBox("Value", 20, readOnly: true)
                    .Get(() => Value)
                    .Resizable(true);
            }
        }
    }
}
