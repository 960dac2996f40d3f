/*
 * Builds the controls of the "Operation" tab for a web service call action and ties each control
 * to the action's data. The operation, location and proxy settings are written straight to the
 * action or its configuration objects through control setters. The timeout and validation settings
 * are instead copied into fields by the constructor, edited there, and written back only when
 * BeforeCommit runs. Whether the timeout editor appears, and which proxy editors appear, depends
 * on the state at the moment CollectControls builds the tab.
 */
using System;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DataType = Zenranix.Modeler.Common.DataType;

namespace Zenranix.Modeler.Integration.View
{
    internal class WebServiceCallOperationPart
    {
        private readonly WebServiceCallAction action;
        private readonly WebServiceCallActionForm container;

        /// <summary>
        /// The HTTP configuration is taken from the action as is, and location edits modify it
        /// directly.
        /// </summary>
        private readonly HttpConfiguration httpConfiguration;
        /// <summary>
        /// Holds a proxy configuration even when the action has none, so the Override branch always
        /// has an instance to attach to the action.
        /// </summary>
        private readonly ProxyConfiguration proxyConfiguration;

        /// <summary>
        /// These three fields buffer edits and reach the action only through BeforeCommit; if it is
        /// never called, changes made here are lost.
        /// </summary>
        private bool useRequestTimeout;

        private MicroflowExpression timeOutExpression;
        private bool isValidationRequired;

        public WebServiceCallOperationPart(WebServiceCallActionForm container)
        {
            this.container = container;
            this.action = container.Element;

            this.httpConfiguration = this.action.HttpConfiguration;
            this.proxyConfiguration = this.action.ProxyConfiguration                         
                                      ?? new ProxyConfiguration(this.action);

            this.useRequestTimeout = this.action.UseRequestTimeOut;
            this.timeOutExpression = this.action.TimeOutExpression;
            this.isValidationRequired = this.action.IsValidationRequired;
        }
        
        /// <summary>
        /// Groups are added in this order, which fixes their order on the tab.
        /// </summary>
        public TabPageSpec CollectControls(TabControlSpec tabControl)
        {
            TabPageSpec operationTab = tabControl.AddTabPage("Operation");
            CollectOperationProperties(operationTab);
            CollectLocationProperties(operationTab);
            CollectTimeoutControls(operationTab);
            CollectValidationControls(operationTab);
            CollectProxySettingsGroup(operationTab);
            return operationTab;
        }

        private void CollectOperationProperties(IGroup operationGroup)
        {
            GroupBoxSpec operationGroupBox = operationGroup.AddGroupBox("Operation");
            // The getter never yields null: when the action's operation cannot be found, an empty
            // ImportedOperationInfo stands in so the selector still has a value.
            operationGroupBox.AddSelector<ImportedOperationInfo>("Operation", SelectOperation)
                .Get(
                    () =>
                    {
                        IOperationInfo info = action.FindOperation();
                        if (info != null)
                        {
                            return new ImportedOperationInfo(info);
                        }
                        return new ImportedOperationInfo();
                    })
                .Set(v =>
                {
                    // All three identifiers are replaced together, and the container's
                    // ResetHandling is then called after the new operation is stored.
                    action.ImportedWebServiceId = v.ImportedWebServiceId;
                    action.ServiceName = v.ServiceName;
                    action.OperationName = v.OperationName;
                    container.ResetHandling();
                })
                .Focused();
        }

        /// <summary>
        /// The dialog opens on the current selection. Cancelling returns a Cancel result, so the
        /// setter does not run. Confirming with no operation selected returns an empty info, which
        /// clears the identifiers through the setter.
        /// </summary>
        private SelectorResult<ImportedOperationInfo> SelectOperation(ImportedOperationInfo obj)
        {
            using (var dialog = new SelectOperationForm(action, obj.ImportedWebServiceId, obj.ServiceName, obj.OperationName))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return SelectorResult.Cancel<ImportedOperationInfo>();
                }
                var selectedOperation = dialog.SelectedOperation;
                return SelectorResult.New(selectedOperation == null ? new ImportedOperationInfo() : new ImportedOperationInfo(selectedOperation));
            }
        }

        private void CollectLocationProperties(IGroup operationGroup)
        {
            GroupBoxSpec groupBoxSpec = operationGroup.AddGroupBox("Location");

            groupBoxSpec.AddCheckBox("Override location")
                .Get(() => httpConfiguration.OverrideLocation)
                .Set((v) =>
                {
                    // The custom location is seeded before the flag is set, so GetLocation is
                    // evaluated while OverrideLocation still holds its previous value. An existing
                    // custom location is never overwritten on re-enable.
                    if (v && httpConfiguration.CustomLocation == null)
                    {
                        httpConfiguration.CustomLocation = GetLocation();
                    }
                    httpConfiguration.OverrideLocation = v;
                });

            // The button's enabled state is read once, when the controls are built. The text box
            // shows the compacted location, or an empty string when there is none.
            groupBoxSpec.AddTextBoxAndButton("Location", "Edit...", EditCustomLocation, isButtonEnabled: httpConfiguration.OverrideLocation)
               .Get(() => (GetLocation()?.ToString() ?? "").Compactify()).IndentControlMargin();
        }

        /// <summary>
        /// The action's operation is looked up on each call and may be null; HttpConfiguration
        /// decides which location applies.
        /// </summary>
        private MicroflowExpression GetLocation()
        {
            return httpConfiguration.GetLocation(this.action.FindOperation());
        }

        private void EditCustomLocation()
        {
            // The editor starts from the location currently in effect, and only an OK result
            // replaces CustomLocation.
            using (var form = new EditExpressionForm("Location", httpConfiguration.Context, GetLocation()))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    httpConfiguration.CustomLocation = form.Expression;
                }
            }
        }

        private void CollectTimeoutControls(IGroup form)
        {
            GroupBoxSpec timeoutGroup = form.AddGroupBox("Timeout");

            timeoutGroup
                .AddRadioButtonsBool("Use timeout on request", "Yes", "No")
                .Get(() => useRequestTimeout)
                .Set(v => useRequestTimeout = v);

            // The timeout expression editor is added only if the timeout was enabled when the tab
            // was built; choosing Yes later changes only the buffered flag.
            if (useRequestTimeout)
            {
                // The expression context expects an Integer result, read as seconds according to
                // the label.
                timeoutGroup.AddExpressionEditor(
                    "Timeout (s)",
                    PointerUtil.New<MicroflowExpression>(
                        () => timeOutExpression,
                        v => timeOutExpression = v),
                    () => this.container.Element.CreateExpressionContext(new DataType[] {
                        DataType.Integer}));
            }
        }

        private void CollectValidationControls(IGroup form)
        {
            // Validation stays editable unless UseMtom is exactly true; a missing imported web
            // service or a null flag both count as ready.
            var readyForValidation = action.ImportedWebService?.UseMtom != true;

            // A stored requirement that conflicts with MTOM is switched off in the buffered field
            // only. The user is told why, and the action keeps its old value until BeforeCommit.
            if (isValidationRequired)
            {
                if (action.ImportedWebService?.UseMtom ?? false)
                {
                    isValidationRequired = false;
                    Dialogs.Info("Validation against WSDL has been disabled because the consumed web service expects binary elements to be sent as MTOM attachments.");
                }
            }
            
            GroupBoxSpec validationGroup = form.AddGroupBox("Validation");

            validationGroup.AddRadioButtonsBool("Validate against wsdl", "Yes", "No")
                .Get(() => isValidationRequired)
                .Set(v => isValidationRequired = v);

           // With MTOM in use, the validation controls are made read-only, so the user cannot
           // re-enable validation here.
           validationGroup.SetChildrenEditable(readyForValidation);
        }

        private void CollectProxySettingsGroup(IGroup form)
        {
            GroupBoxSpec proxySettingsGroup = form.AddGroupBox("Proxy configuration");

            // The single-space label leaves the radio buttons without visible text.
            proxySettingsGroup.AddRadioButtonsEnum<RequestProxyType>(" ")
                .Get(() => this.action.RequestProxyType)
                .Set(v => this.action.RequestProxyType = v);

            // The proxy group is built from the proxy type at build time, so choosing
            // Override keeps the cached instance on the action and any other type clears
            // it; the cached object is still held here, so values typed earlier come back when the
            // user switches back.
            if (this.action.RequestProxyType == RequestProxyType.Override)
            {
                this.action.ProxyConfiguration = this.proxyConfiguration;

                // Each editor reads and writes through action.ProxyConfiguration, which was just
                // set to the cached instance, so edits land on that instance. The expected types
                // are Boolean for the switch, String for host and credentials, and Integer for the
                // port.
                proxySettingsGroup.AddExpressionEditor(
                    "Use proxy",
                    PointerUtil.New<MicroflowExpression>(
                        () => this.action.ProxyConfiguration.UseConfigurationExpression,
                        v => this.action.ProxyConfiguration.UseConfigurationExpression = v),
                    () => this.action.CreateExpressionContext(new DataType[] {DataType.Boolean }));

                proxySettingsGroup.AddExpressionEditor(
                    "Host",
                    PointerUtil.New<MicroflowExpression>(
                        () => this.action.ProxyConfiguration.HostExpression,
                        v => this.action.ProxyConfiguration.HostExpression = v),
                    () => this.action.CreateExpressionContext(new DataType[] {DataType.String}));

                proxySettingsGroup.AddExpressionEditor(
                    "Port",
                    PointerUtil.New<MicroflowExpression>(
                        () => this.action.ProxyConfiguration.PortExpression,
                        v => this.action.ProxyConfiguration.PortExpression = v),
                    () => this.action.CreateExpressionContext(new DataType[] {DataType.Integer}));

                proxySettingsGroup.AddExpressionEditor(
                    "Username",
                    PointerUtil.New<MicroflowExpression>(
                        () => this.action.ProxyConfiguration.UsernameExpression,
                        v => this.action.ProxyConfiguration.UsernameExpression = v),
                    () => this.action.CreateExpressionContext(new DataType[] { DataType.String }));

                proxySettingsGroup.AddExpressionEditor(
                    "Password",
                    PointerUtil.New<MicroflowExpression>(
                        () => this.action.ProxyConfiguration.PasswordExpression,
                        v => this.action.ProxyConfiguration.PasswordExpression = v),
                    () => this.action.CreateExpressionContext(new DataType[] { DataType.String }));
            }
            else
            {
                this.action.ProxyConfiguration = null;
            }
        }

        /// <summary>
        /// Only the buffered timeout and validation values are copied here. The operation, location
        /// and proxy settings were already written when their controls changed.
        /// </summary>
        public void BeforeCommit()
        {
            this.action.UseRequestTimeOut = this.useRequestTimeout;
            this.action.TimeOutExpression = this.timeOutExpression;
            this.action.IsValidationRequired = this.isValidationRequired;
        }
    }
}
