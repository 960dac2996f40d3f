/*
 * Builds the HTTP headers and client certificate controls for editing an HttpConfiguration, and
 * clears dependent settings before commit. The constructor derives the certificate mode from
 * whether a certificate expression exists. CollectClientCertificateControls shows the expression
 * editor only in Override mode, and switching away from Override nulls the certificate. The
 * authentication user name and password are edited through modal expression dialogs. BeforeCommit
 * drops them, together with a custom location, when the flags that enable them are off.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
	internal class HttpConfigurationFormPart
	{
		private readonly HttpConfiguration httpConfiguration;
		private readonly HttpHeadersGrid grid;
		/// <summary>
		/// Kept here rather than read from the configuration, because Default is represented only
		/// by a null certificate; the chosen mode must persist while Override is selected and no
		/// expression has been entered yet.
		/// </summary>
		private ClientCertificateType clientCertificateType;
		public HttpConfigurationFormPart(HttpConfiguration httpConfiguration, Action rebuildContents)
		{
			this.httpConfiguration = httpConfiguration;
			grid = new HttpHeadersGrid(httpConfiguration, rebuildContents);
			clientCertificateType = httpConfiguration.ClientCertificate == null ? ClientCertificateType.Default : ClientCertificateType.Override;
		}

		public void CollectControls(TabControlSpec tabControl)
		{
			var tabPage = tabControl.AddTabPage("HTTP Headers", false);

			var authGroup = tabPage.AddGroupBox("Authentication");
			authGroup.AddCheckBox("Use HTTP authentication").Get(() => httpConfiguration.UseAuthentication).Set(v => httpConfiguration.UseAuthentication = v);
			// A missing expression displays as an empty string. The value changes only through
			// EditUserName, never by typing into the box.
			authGroup.AddTextBoxAndButton("User name", "Edit...", EditUserName, httpConfiguration.UseAuthentication, false).Get(() => (httpConfiguration.HttpAuthenticationUserName?.ToString() ?? "").Compactify()).Indent(32);
			authGroup.AddTextBoxAndButton("Password", "Edit...", EditPassword, httpConfiguration.UseAuthentication, false).Get(() => (httpConfiguration.AuthenticationPassword?.ToString() ?? "").Compactify()).Indent(32);

			var headersGroup = tabPage.AddGroupBox("Custom HTTP Headers");
			headersGroup.AddGrid("Custom HTTP Headers", () => httpConfiguration.HeaderEntries, grid.Init, 200).ShowLabel(false);
		}

		public void CollectClientCertificateControls(IGroup form)
		{
			var clientCertificateGroup = form.AddGroupBox("Client certificate");
			clientCertificateGroup.AddRadioButtonsEnum<ClientCertificateType>(" ").Get(() => clientCertificateType)
				.Set(v =>
				{
					clientCertificateType = v;
					if (v != ClientCertificateType.Override)
						httpConfiguration.ClientCertificate = null;
				});
			// Checked when the controls are collected, so after a mode change the editor appears
			// or disappears only once the controls are collected again.
			if (clientCertificateType == ClientCertificateType.Override)
			{
				clientCertificateGroup.AddExpressionEditor("Client certificate identifier", PointerUtil.New(() => httpConfiguration.ClientCertificate, v => httpConfiguration.ClientCertificate = v),
					() => httpConfiguration.CreateExpressionContext(DataType.String));
			}
		}

		private void EditUserName()
		{
			using var dlg = new EditExpressionForm("HTTP Authentication User Name", httpConfiguration.Context, httpConfiguration.HttpAuthenticationUserName);
			// Only OK applies the edited expression; cancelling leaves the stored user name
			// unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)
				httpConfiguration.HttpAuthenticationUserName = dlg.Expression;
		}

		private void EditPassword()
		{
			using var dlg = new EditExpressionForm("HTTP Authentication Password", httpConfiguration.Context, httpConfiguration.AuthenticationPassword);
			if (dlg.ShowDialog() == DialogResult.OK)
				httpConfiguration.AuthenticationPassword = dlg.Expression;
		}

		/// <summary>
		/// Clears values that disabled options would otherwise leave stored: the custom location
		/// when the location is not overridden, and both credentials when authentication is off.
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
