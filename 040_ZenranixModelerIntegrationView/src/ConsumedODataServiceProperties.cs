/*
 * Lays out the property grid for a consumed OData service, mostly as read-only text boxes grouped
 * under General, Authentication, Proxy configuration, HTTP Headers and Entities. Values are read
 * through Get lambdas against the document held by the base form, and these groups follow the base
 * form's own controls in a fixed order. Which rows appear depends on state at collection time: the
 * developer-mode setting, whether HTTP authentication is on, and the proxy type. The headers
 * microflow is the one setting here with a selector for picking a new value, which is written
 * through the undo manager.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class ConsumedODataServiceProperties : NamedDocumentPropertyGridForm<ConsumedODataService>
	{
		/// <summary>
		/// Checked during CollectControls to decide whether the developer-only rows are added.
		/// </summary>
		private readonly IDevSettingsProvider devSettingsProvider;

		public ConsumedODataServiceProperties(
			ConsumedODataService service,
			IDevSettingsProvider devSettingsProvider
		)
			: base(service)
		{
			this.devSettingsProvider = devSettingsProvider;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			base.CollectControls(grp, uiForm);

			var generalGroup = grp.AddGroupBox("General");
			// The null-conditional ToString returns null for an unset custom location instead of
			// throwing.
			generalGroup.AddTextBox("Service URL", isReadOnly: true).Get(() => document.HttpConfiguration.CustomLocation?.ToString());
			generalGroup.AddTextBox("Service name", isReadOnly: true).Get(() => document.ServiceName).Set(v => document.ServiceName = v);
			generalGroup.AddTextBox("Service version", isReadOnly: true).Get(() => document.Version).Set(v => document.Version = v);
			generalGroup.AddTextBox("Application ID", isReadOnly: true).Get(() => document.ApplicationId);
			generalGroup.AddTextBox("Endpoint ID", isReadOnly: true).Get(() => document.EndpointId);
			generalGroup.AddTextBox("Environment type", isReadOnly: true)
				.Get(() => Utility.EnumUtil.GetCaption(document.EnvironmentType));
			generalGroup.AddTextBox("Metadata", isReadOnly: true)
				.Get(() => document.Metadata)
				.SetEditorType(typeof (ReadOnlyStringEditor));
			generalGroup.AddTextBox("OData version", isReadOnly: true)
				.Get(() => Utility.EnumUtil.GetCaption(document.ODataVersion));
			// Metadata hash and service state rows are added only when developer mode is enabled
			// at collection time.
			if (devSettingsProvider.IsDevModeEnabled)
			{
				generalGroup.AddTextBox("Metadata hash", isReadOnly: true).Get(() => document.MetadataHash);
				// Shows the state's enum caption when the state is successful and its error
				// message otherwise.
				generalGroup.AddTextBox("Service state", isReadOnly: true)
					.Get(() => document.ServiceState.Successful
						? Utility.EnumUtil.GetCaption(document.ServiceState.Value)
						: document.ServiceState.ErrorMessage);
			}

			this.CollectAuthenticationSettings(grp);
			this.CollectProxySettings(grp);
			this.CollectHeaderSetting(grp);

			var entityGroup = grp.AddGroupBox("Entities");
			// For file imports this holds the file URI set by the metadata dialog, not an HTTP
			// address.
			entityGroup.AddTextBox("Metadata URL", isReadOnly: true).Get(() => document.MetadataUrl);
		}

		private void CollectAuthenticationSettings(IGroup grp)
		{
			var grpAuthentication = grp.AddGroupBox("Authentication");
			grpAuthentication.AddCheckBox("Use HTTP authentication")
				.Get(() => document.HttpConfiguration.UseAuthentication);

			// The user name and password rows exist only if authentication was on when the
			// controls were collected.
			if (document.HttpConfiguration.UseAuthentication)
			{
				grpAuthentication.AddTextBox("User name", isReadOnly: true).Get(() => document.HttpConfiguration.HttpAuthenticationUserName?.ToString());
				grpAuthentication.AddTextBox("Password", isReadOnly: true).Get(() => document.HttpConfiguration.AuthenticationPassword?.ToString());
			}
		}	

		private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
		{
			// Passes the current microflow, an empty parameter list and a list-of-HttpHeader data
			// type to the shared microflow selector.
			return CommonSelectors.SelectMicroflow(document, currentMicroflow,
				new System.Collections.Generic.List<NameAndType>(),
				DataType.List(SystemModule.HttpHeaderId)
				); 
		}

		private void SetHeadersMicroflow(MicroflowIdentifier microflowIdentifier)
		{
			// The assignment is made through UndoManager.PropDo under the label "set headers
			// microflow" rather than set directly.
			UndoManager.PropDo(document, "set headers microflow", delegate
			{
				document.ConfigurationMicroflowId = microflowIdentifier;
			});
		}

		private void CollectHeaderSetting(IGroup grp)
		{
			var grtHttpHeaders = grp.AddGroupBox("HTTP Headers");
			// The selector shows the current ConfigurationMicroflowId, takes candidates from
			// SelectMicroflow and hands a new choice to SetHeadersMicroflow.
			grtHttpHeaders.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(document, "Headers from microflow", SelectMicroflow)
				.Get(() => document.ConfigurationMicroflowId)
				.Set(this.SetHeadersMicroflow);

		}

		private void CollectProxySettings(IGroup grp)
		{
			var grpProxy = grp.AddGroupBox("Proxy configuration");
			// The proxy type is shown as its enum caption, and it also decides below whether the
			// custom proxy rows appear.
			grpProxy.AddTextBox("Proxy", isReadOnly: true).Get(() => Utility.EnumUtil.GetCaption(document.ProxyType));


			// The four custom proxy fields are shown only for an Override proxy type, and each unset
			// one shows "(none)".
			if (document.ProxyType == RequestProxyType.Override)
			{
				grpProxy.AddTextBox("Host", isReadOnly: true).Get(() => document.ProxyHostId?.ToString() ?? "(none)");
				grpProxy.AddTextBox("Port", isReadOnly: true).Get(() => document.ProxyPortId?.ToString() ?? "(none)");
				grpProxy.AddTextBox("Username", isReadOnly: true).Get(() => document.ProxyUsernameId?.ToString() ?? "(none)");
				grpProxy.AddTextBox("Password", isReadOnly: true).Get(() => document.ProxyPasswordId?.ToString() ?? "(none)");
			}
		}
	}
}
