/*
 * Builds a demo page of password text boxes that are bound through Get/Set lambdas to SecureString
 * properties, so the framework reads and writes the values on this object. Most boxes share
 * PassWord1, so typing into one changes what the others read, while the layout table uses
 * PassWord2 instead. The boxes in the disabled group bind only a getter. The last group mixes
 * password and plain text boxes in two table columns to compare alignment.
 */
using System.Security;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoPasswordTextBox : IComponentTest
    {
        /// <summary>
        /// Shared by the hidden, visible, toggled and disabled boxes; PassWord2 backs only the
        /// layout table, so edits there leave these boxes alone.
        /// </summary>
        private SecureString PassWord1 { get; set; } = SecureStringUtil.ToSecureString("MySecretPassword");
        private SecureString PassWord2 { get; set; } = SecureStringUtil.ToSecureString("MyPublicPassword");
        private bool IsPasswordVisible { get; set; }

        public void CollectControls(IGroup grp)
        {
            grp.AddLabel("The password in this field should be hidden:");
            grp.AddPasswordTextBox("Password")
                .Get(() => PassWord1)
                .Set(v => PassWord1 = v);

            grp.AddLabel("The password in this field should be visible:");
            grp.AddPasswordTextBox("Password", showPassword: true)
                .Get(() => PassWord1)
                .Set(v => PassWord1 = v);

            var out3 = grp.AddGroupBox("Toggle visibility state");
            out3.AddCheckBox("Show password")
                .Get(() => IsPasswordVisible)
                .Set(v => IsPasswordVisible = v)
                .IndentControlMargin();
            // IsPasswordVisible is passed as a plain value when this method runs, so this box
            // follows the checkbox only once the controls are collected again.
            out3.AddPasswordTextBox("Password", IsPasswordVisible)
                .Get(() => PassWord1)
                .Set(v => PassWord1 = v);

            var out1 = grp.AddGroupBox("Disabled password fields");
            out1.AddPasswordTextBox("Disabled hidden")
                .Get(() => PassWord1);
            out1.AddPasswordTextBox("Disabled visible", showPassword: true)
                .Get(() => PassWord1);

            var out2 = grp.AddGroupBox("Layout check");
            out2.AddLabel("Here's the password textbox with some other controls to check alignment and margins:");

            var layouttable = out2.AddTable();
            var col1 = layouttable.AddColumn();
            layouttable.AddSpacing();
            var col2 = layouttable.AddColumn();
            col1.AddPasswordTextBox("Password")
                .Get(() => PassWord2)
                .Set(v => PassWord2 = v);
            col1.AddPasswordTextBox("(NoLabel)", true)
                .Get(() => PassWord2)
                .ShowLabel(false)
                .IndentControlMargin();
            col1.AddTextBox("Normal text field")
                .Get(() => "Just some text");
            col2.AddTextBox(" ")
                .Get(() => "Another text field")
                .ShowLabel(false);
            col2.AddButton(@"Don't Click This Button", () => { });
        }
    }
}
