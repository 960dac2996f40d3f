/*
 * Builds the HTTP tab of a call-web-service action's form and binds its controls to one
 * HttpConfiguration: a location group, an authentication group and a grid of custom headers.
 * Expression fields are edited in modal expression dialogs, and the result is written back through
 * the configuration's properties. Grid adds, edits and deletes go through the undo manager or a
 * transaction. BeforeCommit clears settings whose checkbox is off.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.MicroFlows
{
	internal class HttpConfigurationFormPart
	{
		private readonly HttpConfiguration httpConfiguration;
		private CallWebServiceAction Action { get { return httpConfiguration.Container; } }

		public HttpConfigurationFormPart(HttpConfiguration httpConfiguration)
		{
			this.httpConfiguration = httpConfiguration;
		}

		public void CollectHttpAuthenticationProperties(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("HTTP");
			GroupBoxSpec locationGroup = tabPage.AddGroupBox("Location");
			locationGroup.AddCheckBox("Override location")
				.Get(() => httpConfiguration.OverrideLocation)
				.Set(v =>
				{
					// CustomLocation is seeded before OverrideLocation turns on. While override is
					// still off, GetLocation returns the operation's own location, so the user
					// starts from that. Setting the flag first would make GetLocation return the
					// null custom value.
					if (v && httpConfiguration.CustomLocation == null)
						httpConfiguration.CustomLocation = GetLocation();
					httpConfiguration.OverrideLocation = v;
				});
			// Shows the effective location, which is the derived one when not overriding;
			// string.Concat turns a null expression into an empty string before compacting.
			locationGroup.AddTextBoxAndButton("Location", "Edit...", EditCustomLocation, httpConfiguration.OverrideLocation)
				.Get(() => StringUtil.Compactify(string.Concat(GetLocation())))
				.Indent(32);
			GroupBoxSpec authenticationGroup = tabPage.AddGroupBox("Authentication");
			authenticationGroup.AddCheckBox("Use HTTP authentication")
				.Get(() => httpConfiguration.UseAuthentication)
				.Set(v => httpConfiguration.UseAuthentication = v);
			authenticationGroup.AddTextBoxAndButton("User name", "Edit...", EditUserName, httpConfiguration.UseAuthentication)
				.Get(() => StringUtil.Compactify(string.Concat(httpConfiguration.HttpAuthenticationUserName)))
				.Indent(32);
			authenticationGroup.AddTextBoxAndButton("Password", "Edit...", EditPassword, httpConfiguration.UseAuthentication)
				.Get(() => StringUtil.Compactify(string.Concat(httpConfiguration.AuthenticationPassword)))
				.Indent(32);
			tabPage.AddGroupBox("Custom HTTP Headers").AddGrid("Custom HTTP Headers", () => httpConfiguration.HeaderEntries, InitGrid, 200)
				.ShowLabel(false);
		}

		/// <summary>
		/// The per-row button opens the value in the expression editor with the entry's context.
		/// The edit tool runs its dialog in a transaction on the configuration, and deletion is one
		/// undoable step.
		/// </summary>
		private void InitGrid(GridConfig<HttpHeaderEntry> config)
		{
			config.AddTextColumn("Key", 50, e => e.Key);
			config.AddTextColumn("Value", 50, e => e.Value.Apply(v => v.ToString()));
			config.AddToolNewButton(AddEntry);
			config.AddButtonColumn("", 30, e => "Edit expression",
				e => Zenranix.Modeler.Common.GroupBaseUtil.EditExpression("Value", PointerUtil.New(() => e.Value, v => e.Value = v), () => e.Context));
			config.AddToolEditButton(e => new HttpHeaderEntryForm(e)
                .ShowDialogInTransaction(httpConfiguration, "edit custom HTTP header", "Edit Custom HTTP Header"));
			config.AddToolDeleteButton(e => UndoManager.Do(httpConfiguration, "delete custom HTTP header",
				() => httpConfiguration.HeaderEntries.Remove(e)));
		}

		/// <summary>
		/// The new entry joins the list only when the dialog is confirmed, inside an undoable step.
		/// On cancel the method returns null and the list is unchanged.
		/// </summary>
		private HttpHeaderEntry AddEntry()
		{
			HttpHeaderEntry element = new HttpHeaderEntry(httpConfiguration);
            if (new HttpHeaderEntryForm(element).ShowDialog("New Custom HTTP Header"))
            {
                UndoManager.Do(httpConfiguration, "add custom HTTP header",
                    () => httpConfiguration.HeaderEntries.Add(element));
                return element;
            }
            return null;
		}

		private MicroFlowExpression GetLocation()
		{
			return httpConfiguration.GetLocation(Action.FindOperation());
		}

		/// <summary>
		/// Opens on the effective location, so the first edit starts from the derived value; only
		/// OK writes the result into CustomLocation.
		/// </summary>
		private void EditCustomLocation()
		{
			using (EditExpressionForm form = new EditExpressionForm("Location", Action.GetMicroFlowExpressionContext(), GetLocation()))
			{
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					httpConfiguration.CustomLocation = form.Expression;
			}
		}

		private void EditUserName()
		{
			using (EditExpressionForm form = new EditExpressionForm("HTTP Authentication User Name", Action.GetMicroFlowExpressionContext(), httpConfiguration.HttpAuthenticationUserName))
			{
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					httpConfiguration.HttpAuthenticationUserName = form.Expression;
			}
		}

		private void EditPassword()
		{
			using (EditExpressionForm form = new EditExpressionForm("HTTP Authentication Password", Action.GetMicroFlowExpressionContext(), httpConfiguration.AuthenticationPassword))
			{
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					httpConfiguration.AuthenticationPassword = form.Expression;
			}
		}

        /// <summary>
        /// Discards the custom location when override is off and both credentials when
        /// authentication is off, so unchecked values are not kept. Each assignment goes through
        /// the property setters.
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
