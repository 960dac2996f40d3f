/*
 * Builds the property editor for a consumed OData service document, plus a Data Hub view model
 * that starts the contract update flow for such a service. ConsumedODataServiceSpec lays out a
 * header with a Data Hub summary, an optional catalog link and Update/Switch actions, then a
 * Connection tab and a Metadata tab. Editable controls read from the service and write back
 * through UndoManager.PropDo. The spec keeps mutable state between control collections:
 * authentication credentials removed while authentication is off are held in fields and put back
 * when it is turned on. Proxy selectors appear only for the Override proxy type, and SetProxyType
 * clears their references whenever it changes the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Each CollectControls call adds controls for the current service state, so branches such as
    /// the authentication and proxy sections reflect the values present at that moment.
    /// </summary>
    public class ConsumedODataServiceSpec: DefaultControlSpec
    {
        private readonly ConsumedODataService service;
        private readonly IDialogs dialogs;
        private readonly DataHub.DataHubServiceSummaryViewModel dataHubServiceSummaryViewModel;
        /// <summary>
        /// Holds the user name taken out of the configuration when authentication was off; null
        /// means nothing is waiting to be restored.
        /// </summary>
        private MicroflowExpression previousHttpAuthenticationUserName;
        /// <summary>
        /// Holds the password taken out of the configuration when authentication was off; null
        /// means nothing is waiting to be restored.
        /// </summary>
        private MicroflowExpression previousAuthenticationPassword;
        /// <summary>
        /// Invoked by the Edit button of the Metadata tab; the metadata text box itself has only a
        /// getter.
        /// </summary>
        private Action EditMetadata { get; }
        /// <summary>
        /// Settable so the microflow picker used for the headers microflow can be replaced; by
        /// default it forwards all four arguments to CommonSelectors.SelectMicroflow.
        /// </summary>
        public Func<IDocumentObject, IMicroflow, IEnumerable<NameAndType>, DataType, SelectorResult<IMicroflow>> SelectMicroflow { get; set; } =
            (context, initialMicroflow, parameters, returnType) => CommonSelectors.SelectMicroflow(context, initialMicroflow, parameters, returnType);

        public ConsumedODataServiceSpec(ConsumedODataService service, IDialogs dialogs, IIconManager iconManager,
            Controls.Popups.IPopupManager popupManager, Action editMetadata)
        {
            this.service = service;
            this.dialogs = dialogs;
            EditMetadata = editMetadata;
            // The summary model is filled once from the service here; the header's update callback
            // later refreshes only the name and version on the view model.
            var dataHubServiceSummaryModel = new DataHubServiceSummaryModel(service.ServiceName, service.Version, service.ApplicationId, 
                iconManager.GetIcon(service), service.EnvironmentType);
            dataHubServiceSummaryViewModel = new DataHub.DataHubServiceSummaryViewModel(popupManager, dataHubServiceSummaryModel, true);

            // Sets OverrideLocation to true when it is false, through UndoManager.JustDo rather
            // than the PropDo calls the property setters use; a service that already has it set is
            // left untouched.
            if (!service.HttpConfiguration.OverrideLocation)
                UndoManager.JustDo(service.HttpConfiguration, () => service.HttpConfiguration.OverrideLocation = true);
        }

        /// <summary>
        /// The header is added above the tabs, and control.RebuildContents is passed only to the
        /// Connection tab, where the headers grid receives it.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            CollectODataServiceHeader(grp);
            var tabs = grp.AddTabControl();
            CollectConnectionControls(tabs.AddTabPage("Connection"), control.RebuildContents);
            CollectEntitiesControls(tabs.AddTabPage("Metadata"));
        }

        private void CollectODataServiceHeader(IGroup grp)
        {
            var container = grp.AddPanel().BackColor(ColorScheme.Background.Light).Margin(6).AddTable();

            // The summary takes the expanding column; its update callback copies the current
            // service name and version into the view model and invalidates the control so it
            // redraws with them.
            container.AddColumn(ColumnWidth.AutoExpand)
                .AddPanel()
                .BackColor(ColorScheme.Background.Light)
                .BorderWidth(0)
                .Padding(0)
                .AddUserControl(() => new DataHub.DataHubServiceSummary(dataHubServiceSummaryViewModel, "DataHubServiceSummaryStyle"),
                    control =>
                    {
                        dataHubServiceSummaryViewModel.Name = service.ServiceName;
                        dataHubServiceSummaryViewModel.Version = service.Version;
                        control.Invalidate();
                    });

            // The catalog link is added only when CatalogUrl parses as an absolute URI; a relative
            // path, an empty string or null produces no link column.
            if (Uri.TryCreate(service.CatalogUrl, UriKind.Absolute, out var uri))
            {
                container.AddColumn(ColumnWidth.SizeToContent)
                    .AddPanel()
                    .BackColor(ColorScheme.Background.Light)
                    .BorderWidth(0)
                    .Padding(9, 0, 0, 0)
                    .Margin(0)
                    .AddLink("View in Data Hub Catalog", uri);
            }

            var buttonTable = container.AddColumn(ColumnWidth.SizeToContent)
                .AddPanel()
                .BackColor(ColorScheme.Background.Light)
                .BorderWidth(0)
                .Padding(5, 0, 0, 0)
                .Margin(0)
                .AddTable();
            buttonTable.AddSpacing();
            // The button's own action opens the contract dialog in Update mode, and its single
            // menu item opens the same dialog in Switch mode.
            buttonTable.AddColumn(ColumnWidth.SizeToContent)
                .AddButton("Update", () => ShowSwitchDialog(ContractSwitchType.Update), 23)
                .WithMenuItems(new Controls.Menus.MenuItemModel[]
                {
                    new Controls.Menus.ActionMenuItemModel("Switch", () => ShowSwitchDialog(ContractSwitchType.Switch))
                });
        }

        private void ShowSwitchDialog(ContractSwitchType contractSwitchType)
        {
            RestServiceViews.ShowConsumedODataVersionSwitchSpec(service, contractSwitchType);
        }

        /// <summary>
        /// MetadataUrl is bound with Get only, so changes to it go through the EditMetadata action
        /// rather than through the text box.
        /// </summary>
        private void CollectEntitiesControls(IGroup grp)
        {
            grp.AddGroupBox("Metadata")
                .AddTextBoxAndButton("&Metadata", "E&dit...", EditMetadata, true, false).ShowLabel(false)
                .Get(() => service.MetadataUrl);
        }

        /// <summary>
        /// The order of these calls is the order of the group boxes on the Connection tab.
        /// </summary>
        private void CollectConnectionControls(IGroup grp, Action rebuildContents)
        {
            CollectConnectionSettings(grp);
            CollectTimeOutSettings(grp);
            CollectProxySettings(grp);
            CollectAuthenticationSettings(grp);
            CollectHeaderSettings(grp, rebuildContents);
        }

        private void CollectConnectionSettings(IGroup form)
        {
            var connection = form.AddGroupBox("Connection");
            //For some reason generic arguments inference fails if the following parameters are passed directly, assigning them to a variable fixes it
            var selectorFunc = new Func<Constant, SelectorResult<Constant>>(v => SelectConstant(v, "Location"));

            // The chosen constant is stored as LocationConstant through PropDo; the picker
            // suggests a constant named after the service with the suffix Location.
            connection.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "&Service URL", selectorFunc)
                .Get(() => service.LocationConstant)
                .Set(v => UndoManager.PropDo(service, "service url", () => service.LocationConstant = v));
        }

        private void CollectAuthenticationSettings(IGroup grp)
        {
            var auth = grp.AddGroupBox("Authentication");

            // Toggling the checkbox changes only UseAuthentication; moving the user name and
            // password in and out of the saved fields happens in the branch below when controls
            // are collected again.
            auth.AddCheckBox("&Use HTTP authentication")
                .Get(() => service.HttpConfiguration.UseAuthentication)
                .Set(v => UndoManager.PropDo(service.HttpConfiguration, "use HTTP authentication",
                    () => service.HttpConfiguration.UseAuthentication = v))
                .IndentControlMargin();

            // Example: authentication is on with user name U; the user unchecks it, the else
            // branch moves U into previousHttpAuthenticationUserName and nulls the configuration;
            // checking it again restores U and clears the field before the editors are built.
            if (service.HttpConfiguration.UseAuthentication)
            {
                // Restoring happens before the editors are added so they read the restored values.
                if (previousHttpAuthenticationUserName != null)
                {
                    UndoManager.JustDo(service.HttpConfiguration, () =>
                        service.HttpConfiguration.HttpAuthenticationUserName = previousHttpAuthenticationUserName);
                    previousHttpAuthenticationUserName = null;
                }

                if (previousAuthenticationPassword != null)
                {
                    UndoManager.JustDo(service.HttpConfiguration, 
                        () => service.HttpConfiguration.AuthenticationPassword = previousAuthenticationPassword);
                    previousAuthenticationPassword = null;
                }

                // Both editors evaluate their expressions in the HTTP configuration's own context.
                auth.AddExpressionEditor("User name", PointerUtil.New(
                    () => service.HttpConfiguration.HttpAuthenticationUserName,
                    v => UndoManager.PropDo(service.HttpConfiguration, "user name",
                        () => service.HttpConfiguration.HttpAuthenticationUserName = v)),
                    () => service.HttpConfiguration.Context);

                auth.AddExpressionEditor("Password", PointerUtil.New(
                    () => service.HttpConfiguration.AuthenticationPassword,
                    v => UndoManager.PropDo(service.HttpConfiguration, "password",
                        () => service.HttpConfiguration.AuthenticationPassword = v)),
                    () => service.HttpConfiguration.Context);
            }
            else
            {
                // Saving happens only for a non-null value, so a null in the configuration leaves
                // an earlier saved value in place.
                if (service.HttpConfiguration.HttpAuthenticationUserName != null)
                {
                    previousHttpAuthenticationUserName = service.HttpConfiguration.HttpAuthenticationUserName;
                    UndoManager.JustDo(service.HttpConfiguration, () =>
                        service.HttpConfiguration.HttpAuthenticationUserName = null);
                }

                if (service.HttpConfiguration.AuthenticationPassword != null)
                {
                    previousAuthenticationPassword = service.HttpConfiguration.AuthenticationPassword;
                    UndoManager.JustDo(service.HttpConfiguration, () =>
                            service.HttpConfiguration.AuthenticationPassword = null);
                }
            }
        }

        private void SetHeadersMicroflow(MicroflowIdentifier microflowIdentifier)
        {
            UndoManager.PropDo(service, "set headers microflow", () =>
                service.ConfigurationMicroflowId = microflowIdentifier);
        }

        /// <summary>
        /// Offers microflows that take one parameter named httpResponse of the system HTTP response
        /// type and return a list of the system HttpHeader entity, using the SelectMicroflow
        /// delegate.
        /// </summary>
        private SelectorResult<IMicroflow> SelectHeadersMicroflow(IMicroflow currentMicroflow)
        {
            return SelectMicroflow(service, currentMicroflow,
                new List<NameAndType>
                {
                    new NameAndType("httpResponse", SystemModuleDataTypes.HttpResponseType)
                },
                DataType.List(Projects.SystemModule.HttpHeaderId));
        }

        private void CollectTimeOutSettings(IGroup form)
        {
            var timeout = form.AddGroupBox("Timeout");
            // The timeout expression is edited in a context owned by the service, with no
            // variables and an expected Integer result.
            timeout.AddExpressionEditor("Timeout (s)",
                PointerUtil.New(
                    () => service.TimeoutExpression,
                    v => UndoManager.PropDo(service, "timeout", () => service.TimeoutExpression = v)),
                () => new MicroflowExpressionContext(service, Enumerable.Empty<Variable>(), DataType.Integer));
        }

        private void CollectProxySettings(IGroup grp)
        {
            var proxyConfig = grp.AddGroupBox("Proxy configuration");
            // The radio buttons cover the RequestProxyType values, and a selection goes through
            // SetProxyType instead of a direct assignment.
            proxyConfig.AddRadioButtonsEnum<RequestProxyType>(" ")
                .Get(() => service.ProxyType)
                .Set(SetProxyType);

            // Host, port, username and password selectors exist only for the Override proxy type.
            // Other types rely on SetProxyType having cleared these references.
            if (service.ProxyType == RequestProxyType.Override)
            {
                //For some reason generic arguments inference fails if the following parameters are passed directly, assigning them to a variable fixes it
                var proxyHostSelectorFunc = new Func<Constant, SelectorResult<Constant>>(v => SelectConstant(v, "ProxyHost"));

                // Each proxy selector binds one constant reference on the service and suggests a
                // constant named after the service plus a suffix such as ProxyHost.
                proxyConfig.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "&Host", proxyHostSelectorFunc)
                    .Get(() => service.ProxyHostId)
                    .Set(v => UndoManager.PropDo(service, "proxy host", () => service.ProxyHostId = v));

                //For some reason generic arguments inference fails if the following parameters are passed directly, assigning them to a variable fixes it
                var proxyPortSelectorFunc = new Func<Constant, SelectorResult<Constant>>(v => SelectConstant(v, "ProxyPort"));

                proxyConfig.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "&Port", proxyPortSelectorFunc)
                    .Get(() => service.ProxyPortId)
                    .Set(v => UndoManager.PropDo(service, "proxy port", () => service.ProxyPortId = v));


                //For some reason generic arguments inference fails if the following parameters are passed directly, assigning them to a variable fixes it
                var proxyUsernameSelectorFunc = new Func<Constant, SelectorResult<Constant>>(v => SelectConstant(v, "ProxyUsername"));

                proxyConfig.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "&Username", proxyUsernameSelectorFunc)
                    .Get(() => service.ProxyUsernameId)
                    .Set(v => UndoManager.PropDo(service, "proxy username", () => service.ProxyUsernameId = v));

                //For some reason generic arguments inference fails if the following parameters are passed directly, assigning them to a variable fixes it
                var proxyPasswordSelectorFunc = new Func<Constant, SelectorResult<Constant>>(v => SelectConstant(v, "ProxyPassword"));

                proxyConfig.AddIdentifierSelector<ConstantIdentifier, Constant>(service, "Pass&word", proxyPasswordSelectorFunc)
                    .Get(() => service.ProxyPasswordId)
                    .Set(v => UndoManager.PropDo(service, "proxy password", () => service.ProxyPasswordId = v));
            }
        }

        private void CollectHeaderSettings(IGroup grp, Action rebuildContents)
        {
            var headers = grp.AddGroupBox("HTTP Headers");

            // The grid edits the configuration's header entries and is given rebuildContents so it
            // can trigger a fresh collection of the tab's controls.
            var headerGrid = new HttpHeadersGrid(service.HttpConfiguration, rebuildContents);

            headers.AddGrid(
                    "Custom HTTP Headers",
                    () => service.HttpConfiguration.HeaderEntries,
                    headerGrid.Init,
                    200)
                .ShowLabel(false);

            // The chosen microflow is stored as ConfigurationMicroflowId through
            // SetHeadersMicroflow, so the change is undoable.
            headers.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(service, "Headers from microflow", SelectHeadersMicroflow)
                .Get(() => service.ConfigurationMicroflowId)
                .Set(SetHeadersMicroflow);
        }

        /// <summary>
        /// A confirmation is asked only when the new type is not Override and at least one of the
        /// four proxy references is set; answering no returns without changing the type or the
        /// references.
        /// </summary>
        private void SetProxyType(RequestProxyType value)
        {
            if(value != RequestProxyType.Override && 
               (service.ProxyHostId != null || 
                service.ProxyPortId != null || 
                service.ProxyUsernameId != null || 
                service.ProxyPasswordId != null))
            {
                if (!dialogs.AskQuestion("Would you like to clear the rest of the proxy configuration?"))
                    return;
            }

            // Type and the four references change in one PropDo step, so a single undo restores
            // them together; this step runs for every type that gets this far, Override included.
            UndoManager.PropDo(service, "proxy configuration", () =>
            {
                service.ProxyType = value;
                service.ProxyHostId = null;
                service.ProxyPortId = null;
                service.ProxyUsernameId = null;
                service.ProxyPasswordId = null;
            });
        }

        /// <summary>
        /// Example: for a service named Orders and the name Location, the suggested constant name
        /// is Orders_Location.
        /// </summary>
        private SelectorResult<Constant> SelectConstant(Constant currentValue, string name)
        {
            var suggestedName = service.Name + "_" + name;
            return CommonSelectors.SelectDocument(service, currentValue, true, suggestedName, null);
        }
    }

    /// <summary>
    /// Adds only an override of the update action to the Data Hub service view model; all
    /// constructor arguments go to the base unchanged.
    /// </summary>
    public class ConsumedODataServiceViewModel: DataHub.DataHubServiceViewModel<ConsumedODataService>
    {
        public ConsumedODataServiceViewModel(Core.IProject project,
            Modeler.DataHub.Catalog.IDataHubDataManager dataHubDataManager, IIconManager iconManager,
            Controls.Popups.IPopupManager popupManager, IUrlOpener urlOpener,
            IEnumerable<Modeler.DataHub.Catalog.IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers,
            IModelerVersionProvider modelerVersionProvider, Utility.Settings.IMarketRestrictions marketRestrictions,
            Modeler.DataHub.Catalog.DataHubServiceData serviceData, string showAllCaption,
            bool initiallyExpandEntityNodes, bool initiallySortAttributes,
            bool visualizeExcludedAttributes, bool initiallySortAssociations, bool useLocalNames) :
            base(project, dataHubDataManager, iconManager, popupManager, urlOpener, entitySourceServiceHandlers,
                modelerVersionProvider, marketRestrictions, serviceData, showAllCaption, initiallyExpandEntityNodes,
                initiallySortAttributes, visualizeExcludedAttributes, initiallySortAssociations, useLocalNames)
        {
        }

        protected override void UpdateConsumedService()
        {
            // Takes the first entry of ConsumedServiceDocuments; First throws on an empty
            // sequence, and the cast gives null if that entry is not a ConsumedODataService.
            var consumedService =
                (ConsumedServiceDocuments.First() as ConsumedODataService)!;
            // Calls DocumentUtil.Edit on the document first, then shows the contract dialog in
            // Update mode, the same dialog the spec's Update button opens.
            DocumentUtil.Edit(consumedService);
            RestServiceViews.ShowConsumedODataVersionSwitchSpec(consumedService, ContractSwitchType.Update);
        }
    }
}
