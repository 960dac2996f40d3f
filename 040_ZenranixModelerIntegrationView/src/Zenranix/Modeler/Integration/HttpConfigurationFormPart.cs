/*
 * Adds an HTTP tab to a web service call action's dialog for editing one HttpConfiguration. The
 * tab covers an optional overriding location, optional HTTP authentication with user name and
 * password expressions, and a grid of custom header entries. Expressions are edited in modal
 * dialogs that use the owning action's microflow expression context. Header additions and
 * deletions go through UndoManager. BeforeCommit clears the location or credentials whose switch
 * is off, so values entered while a switch was on are kept only if the switch is still on at
 * commit.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    internal class HttpConfigurationFormPart
    {
        private readonly HttpConfiguration httpConfiguration;

        /// <summary>
        /// The owning action, used to find the called operation for the location and to supply the
        /// expression context.
        /// </summary>
        WebServiceCallAction Action { get { return httpConfiguration.Container; } }

        public HttpConfigurationFormPart(HttpConfiguration httpConfiguration)
        {
            this.httpConfiguration = httpConfiguration;
        }

        public void CollectHttpAuthenticationProperties(TabControlSpec tabControl)
        {
            var tab = tabControl.AddTabPage("HTTP");

            {
                var group = tab.AddGroupBox("Location");
                group.AddCheckBox("Override location")
                    .Get(() => httpConfiguration.OverrideLocation)
                    .Set(v =>
                        {
                            // Turning the override on seeds CustomLocation with whatever
                            // GetLocation returns at that moment when none is set yet. Turning it
                            // off leaves the custom value in place until BeforeCommit.
                            if (v && httpConfiguration.CustomLocation == null)
                                httpConfiguration.CustomLocation = GetLocation();
                            httpConfiguration.OverrideLocation = v;
                        });
                // Concatenating with "" turns a null expression into an empty string before it is
                // compacted for display.
                group.AddTextBoxAndButton("Location", "Edit...", () => EditCustomLocation(), httpConfiguration.OverrideLocation)
                    .Get(() => StringUtil.Compactify("" + GetLocation()))
                    .Indent();
            }

            {
                var group = tab.AddGroupBox("Authentication");
                group.AddCheckBox("Use HTTP authentication")
                    .Get(() => httpConfiguration.UseAuthentication)
                    .Set(v => httpConfiguration.UseAuthentication = v);
                group.AddTextBoxAndButton("User name", "Edit...", () => EditUserName(), httpConfiguration.UseAuthentication)
                    .Get(() => StringUtil.Compactify("" + httpConfiguration.HttpAuthenticationUserName))
                    .Indent();
                group.AddTextBoxAndButton("Password", "Edit...", () => EditPassword(), httpConfiguration.UseAuthentication)
                    .Get(() => StringUtil.Compactify("" + httpConfiguration.AuthenticationPassword))
                    .Indent();

                // The grid reads HeaderEntries through a delegate, so it sees the live list each
                // time it asks. InitGrid defines its columns and buttons.
                tab.AddGroupBox("Custom HTTP Headers").AddGrid("Custom HTTP Headers", () => httpConfiguration.HeaderEntries, InitGrid).ShowLabel(false);
            }
        }

        private void InitGrid(GridConfig<HttpHeaderEntry> config)
        {
            config.AddTextColumn("Key", 50, x => x.Key);
            // A header without a value expression shows as an empty cell instead of failing on
            // ToString.
            config.AddTextColumn("Value", 50, x => (x.Value == null) ? string.Empty : x.Value.ToString());

            config.AddToolNewButton(() => AddEntry());
            // The button column edits a row's value expression in place, through a pointer over
            // its getter and setter and in the entry's own context.
            config.AddButtonColumn("", 30, x => "Edit expression", x =>
                GroupBaseUtil.EditExpression("Value", PointerUtil.New(() => x.Value, v => x.Value = v), () => x.Context));

            // Editing runs the header dialog inside a transaction on the configuration, labelled
            // for undo.
            config.AddToolEditButton((e) =>
                                     FormSpecUtil.ShowDialogInTransaction(new HttpHeaderEntryForm(e), httpConfiguration, "edit custom HTTP header", "Edit Custom HTTP Header"));

            config.AddToolDeleteButton((x) =>
                                       UndoManager.Do(httpConfiguration, "delete custom HTTP header", () => httpConfiguration.HeaderEntries.Remove(x)));
        }

        /// <summary>
        /// Returns the new entry only when the dialog is accepted, and the add is recorded as an
        /// undoable step. A cancelled dialog leaves HeaderEntries unchanged and returns null.
        /// </summary>
        private HttpHeaderEntry AddEntry()
        {
            var newEntry = new HttpHeaderEntry(httpConfiguration);
            if (FormSpecUtil.ShowDialog(new HttpHeaderEntryForm(newEntry), "New Custom HTTP Header"))
            {
                UndoManager.Do(httpConfiguration, "add custom HTTP header", () => httpConfiguration.HeaderEntries.Add(newEntry));
                return newEntry;
            }
            else
                return null;
        }

        private MicroflowExpression GetLocation()
        {
            return httpConfiguration.GetLocation(Action.FindOperation());
        }

        private void EditCustomLocation()
        {
            // Opens with the current location, which may be the seeded custom one. The result is
            // written only on OK, and the using block disposes the form either way.
            using (var form = new EditExpressionForm("Location", Action.GetMicroflowExpressionContext(), GetLocation()))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                    httpConfiguration.CustomLocation = form.Expression;
            }
        }

        private void EditUserName()
        {
            using (var form = new EditExpressionForm("HTTP Authentication User Name", Action.GetMicroflowExpressionContext(), httpConfiguration.HttpAuthenticationUserName))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    httpConfiguration.HttpAuthenticationUserName = form.Expression;
            }
        }

        private void EditPassword()
        {
            using (var form = new EditExpressionForm("HTTP Authentication Password", Action.GetMicroflowExpressionContext(), httpConfiguration.AuthenticationPassword))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    httpConfiguration.AuthenticationPassword = form.Expression;
            }
        }

        /// <summary>
        /// Because the values are dropped here rather than in the checkbox setters, a switch can be
        /// turned off and on again during one dialog session without losing what was entered.
        /// </summary>
        public void BeforeCommit()
        {
            if (!httpConfiguration.OverrideLocation)
                httpConfiguration.CustomLocation = null;
            if (!httpConfiguration.UseAuthentication)
            {
                httpConfiguration.HttpAuthenticationUserName = null;
                httpConfiguration.AuthenticationPassword = null;
            }
        }
    }
}
