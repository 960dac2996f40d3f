/*
 * Builds the property dialog for a microflow action that performs a REST call: a General tab for
 * location, timeout, proxy and client certificate, followed by tabs from the HTTP configuration
 * part, the request part and the response part. RestCallActionForm creates the helper parts, and
 * all of them edit the same RestCallAction. Controls are built from the action's state each time
 * they are collected, and several collect steps also write to the action (clearing the proxy,
 * replacing request handling, resetting result handling) so the model matches what the tabs show.
 * On OK, the HTTP and request parts run BeforeCommit, and a failed response validation keeps the
 * dialog open.
 */
using Aga.Controls;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using System;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Dialog for a RestCallAction. It puts the location, timeout and proxy groups on the General
    /// tab and hands the other tabs to its helper parts.
    /// </summary>
    public class RestCallActionForm : MicroflowActionForm<RestCallAction>
    {
        private readonly HttpConfigurationFormPart httpConfigurationFormPart;
        private readonly HttpConfiguration httpConfiguration;
        private readonly ProxyConfiguration proxyConfiguration;
        private readonly RestCallRequestPart restCallRequestPart;
        private readonly RestCallResponsePart restCallResponsePart;

        /// <summary>
        /// Stays null until CollectControls runs, so RebuildContents must not be called before the
        /// first collect or it throws a NullReferenceException.
        /// </summary>
        private IUIFrameworkForm uiForm;

        public RestCallActionForm(RestCallAction action) : base(action)
        {
            // A proxy configuration is created when the action has none, so the Override editors
            // always have an object to bind to, even before Override has ever been chosen.
            proxyConfiguration = action.ProxyConfiguration ?? new ProxyConfiguration(action);
            httpConfiguration = action.HttpConfiguration;
            // RebuildContents is passed as a callback so the HTTP part can make the whole form
            // collect its controls again after a change.
            httpConfigurationFormPart = new HttpConfigurationFormPart(httpConfiguration, RebuildContents);
            // The request part reads container.Element, which is already set here because the base
            // constructor ran first.
            restCallRequestPart = new RestCallRequestPart(this);
            restCallResponsePart = new RestCallResponsePart(action);
        }

        /// <summary>
        /// Delegates to the UI form stored by the latest CollectControls call.
        /// </summary>
        private void RebuildContents()
        {
            uiForm.RebuildContents();
        }

        /// <summary>
        /// The form reference is stored before the base collect, so any rebuild callback triggered
        /// during or after collecting finds a form to rebuild.
        /// </summary>
        public override void CollectControls(IGroup form, IUIFrameworkForm newUiForm)
        {
            uiForm = newUiForm;
            base.CollectControls(form, newUiForm);
        }

        /// <summary>
        /// The General tab is added first, so it comes before the tabs that the HTTP, request and
        /// response parts append to the same tab control.
        /// </summary>
        protected override void CollectActionControls(IGroup form)
        {
            var tabControl = form.AddTabControl();

            var generalTabPage = tabControl.AddTabPage("General");
            CollectLocationGroup(generalTabPage);
            CollectTimeOutGroup(generalTabPage);
            CollectProxySettingsGroup(generalTabPage);
            httpConfigurationFormPart.CollectClientCertificateControls(generalTabPage);

            httpConfigurationFormPart.CollectControls(tabControl);
            restCallRequestPart.CollectControls(tabControl);
            restCallResponsePart.CollectControls(tabControl);
        }

        private void CollectLocationGroup(IGroup form)
        {
            var locationGroup = form.AddGroupBox("Location");

            // The location box only has a getter, so the text is changed solely through the
            // Edit... button that opens the template dialog.
            locationGroup.AddTextBoxAndButton("Location", "Edit...", EditCustomLocation).Get(GetLocation);
            // Lists every HttpMethod value in upper case, and writes the selection directly to the
            // action's HTTP configuration.
            locationGroup.AddComboBox<HttpMethod>("HTTP method", Utility.EnumUtil.GetValues<HttpMethod>(),
                    method => method.ToUpperString()).Get(() => Element.HttpConfiguration.HttpMethod)
                    .Set(v => Element.HttpConfiguration.HttpMethod = v).Width(DpiUtil.DpiAware(100));
        }

        private void CollectTimeOutGroup(IGroup form)
        {
            var timeoutGroup = form.AddGroupBox("Timeout");

            // The choice is stored on the action; the timeout editor below depends on this flag as
            // it stood when the controls were collected.
            timeoutGroup.AddRadioButtonsBool("Use timeout on request", "Yes", "No").Get(() => Element.UseRequestTimeOut)
                .Set(v => Element.UseRequestTimeOut = v);
            // The timeout expression is edited in an integer expression context, so it is typed as
            // a whole number of seconds.
            if (Element.UseRequestTimeOut)
                timeoutGroup.AddExpressionEditor("Timeout (s)", PointerUtil.New(() => Element.TimeOutExpression, v => Element.TimeOutExpression = v), () => Element.CreateExpressionContext(DataType.Integer));
        }

        private void CollectProxySettingsGroup(IGroup form)
        {
            var proxySettingsGroup = form.AddGroupBox("Proxy configuration");

            // A single space is used as the caption, and the radio buttons themselves show the
            // choices.
            proxySettingsGroup.AddRadioButtonsEnum<RequestProxyType>(" ", false, null)
                .Get(() => Element.RequestProxyType).Set(v => Element.RequestProxyType = v);

            // The action holds a proxy configuration only while the type is Override;
            // any other type clears it below, so the model never keeps stale proxy expressions.
            // The values stay in the cached proxyConfiguration field.
            if (Element.RequestProxyType == RequestProxyType.Override)
            {
                // The cached configuration is reattached, so values entered earlier come back when
                // the user switches to Override again.
                Element.ProxyConfiguration = proxyConfiguration;
                // Each editor reads and writes through Element.ProxyConfiguration, which the line
                // above has just set, so none of them touches a null configuration.
                proxySettingsGroup.AddExpressionEditor("Use proxy",
                            PointerUtil.New(() => Element.ProxyConfiguration.UseConfigurationExpression,
                                                 v => Element.ProxyConfiguration.UseConfigurationExpression = v),
                            () => Element.CreateExpressionContext(DataType.Boolean));
                proxySettingsGroup.AddExpressionEditor("Host",
                        PointerUtil.New(() => Element.ProxyConfiguration.HostExpression,
                                             v => Element.ProxyConfiguration.HostExpression = v),
                        () => Element.CreateExpressionContext(DataType.String));
                proxySettingsGroup.AddExpressionEditor("Port",
                        PointerUtil.New(() => Element.ProxyConfiguration.PortExpression,
                                             v => Element.ProxyConfiguration.PortExpression = v),
                        () => Element.CreateExpressionContext(DataType.Integer));
                proxySettingsGroup.AddExpressionEditor("Username", 
                        PointerUtil.New(() => Element.ProxyConfiguration.UsernameExpression,
                                             v => Element.ProxyConfiguration.UsernameExpression = v),
                        () => Element.CreateExpressionContext(DataType.String));
                proxySettingsGroup.AddExpressionEditor("Password",
                        PointerUtil.New(() => Element.ProxyConfiguration.PasswordExpression,
                                             v => Element.ProxyConfiguration.PasswordExpression = v),
                        () => Element.CreateExpressionContext(DataType.String));
                // Returning here skips the clearing below, which only runs for types other than
                // Override.
                return;
            }

            Element.ProxyConfiguration = null;
        }

        /// <summary>
        /// Shows the custom location template's text, with null text shown as an empty string, in
        /// compactified form.
        /// </summary>
        private string GetLocation()
            => httpConfiguration.CustomLocationTemplate.Text.ToStringOrEmpty().Compactify();
        /// <summary>
        /// The template dialog runs inside a transaction on the action, labelled "edit location
        /// template".
        /// </summary>
        private void EditCustomLocation() => new TemplateForm(httpConfiguration.CustomLocationTemplate, "Location").ShowEtoDialogInTransaction(Element, "edit location template");

        /// <summary>
        /// Returning false keeps the dialog open. The response part's errors are shown to the user
        /// and stop the commit before the base class is reached.
        /// </summary>
        public override bool OnOKPressed()
        {
            // Both BeforeCommit calls run before validation, so their updates are already in place
            // when the response part is checked.
            httpConfigurationFormPart.BeforeCommit();
            restCallRequestPart.BeforeCommit();
            if (restCallResponsePart.OnOKPressed().ShowErrorDialog())
                return false;

            return base.OnOKPressed();
        }
    }

    /// <summary>
    /// Builds the Request tab. One handling object is kept for each request handling type, so
    /// switching types in the combo box keeps the edits made under the other types.
    /// </summary>
    public class RestCallRequestPart
    {
        private readonly RestCallAction action;
        private readonly MappingRequestHandling mappingRequestHandling;
        private readonly BinaryRequestHandling binaryRequestHandling;
        private readonly CustomRequestHandling customRequestHandling;
        private readonly FormDataRequestHandling formDataRequestHandling;

        private readonly MappingRequestHandlingFormPart mappingRequestHandlingFormPart;
        private readonly TemplateFormPart templateFormPart;
        private readonly FormDataFormPart formDataFormPart;

        private bool hasBody ;

        public RestCallRequestPart(RestCallActionForm container)
        {
            action = container.Element;
            // The object matching the action's current handling is reused and the other three are
            // created fresh. For example, an action with binary handling keeps its own object and
            // gets new mapping, custom and form-data objects.
            mappingRequestHandling = action.RequestHandling as MappingRequestHandling  ?? new MappingRequestHandling(action);
            binaryRequestHandling = action.RequestHandling as BinaryRequestHandling  ?? new BinaryRequestHandling(action);
            customRequestHandling = action.RequestHandling as CustomRequestHandling ?? new CustomRequestHandling(action);
            formDataRequestHandling = action.RequestHandling as FormDataRequestHandling ?? new FormDataRequestHandling(action);
            // Remembers whether the current handling has a body; the DELETE prompt below relies on
            // this flag.
            hasBody = action.RequestHandling.HasBody;

            mappingRequestHandlingFormPart = new MappingRequestHandlingFormPart(mappingRequestHandling, null, string.Empty, true);
            templateFormPart = new TemplateFormPart(customRequestHandling.Template);
            formDataFormPart = new FormDataFormPart(formDataRequestHandling);
        }

        public void CollectControls(TabControlSpec tabControl)
        {
            var requestTab = tabControl.AddTabPage("Request");

            var method = action.HttpConfiguration.HttpMethod;
            // When the method cannot carry a body, the action is forced to a new, empty custom
            // handling. The cached handling objects in the fields are not affected.
            if (!method.MayHaveRequestBody())
            {
                requestTab.AddLabel(
                    "Request body is always empty when the HTTP method is set to '" + method.ToUpperString() + "'.");
                action.RequestHandlingType = RequestHandlingType.Custom;
                action.RequestHandling = new CustomRequestHandling(action);
                return;          
            }

            // A DELETE without a body gets a prompt instead of the handling controls. The button
            // only sets hasBody, so the controls appear the next time the controls are collected.
            if (method == HttpMethod.Delete && !hasBody)
            {
                var t = requestTab.AddTable();
                t.AddColumn(60).AddLabel("Most DELETE operations have no request.");
                t.AddColumn(40).AddButton("Add a request", () => { hasBody = true; });
                return;
            }

            // The combo offers only the action's allowed types, and a change goes through
            // SetRequestHandlingType, which also swaps the handling object.
            requestTab.AddComboBox("Request handling",
                    action.AllowedRequestHandlingTypes, Utility.EnumUtil.GetCaption)
                .ShowLabel(false).Width(DpiUtil.DpiAware(300))
                .Get(() => action.RequestHandlingType).Set(SetRequestHandlingType);

            // The controls shown depend on the type stored on the action at collect time; any type
            // this switch does not handle throws.
            switch (action.RequestHandlingType)
            {
                case RequestHandlingType.Mapping:
                    requestTab.AddLabel("Build the request using a single export mapping. This is the recommended option.");
                    mappingRequestHandlingFormPart.CollectControls(requestTab);
                    break;
                case RequestHandlingType.Binary:
                    requestTab.AddLabel("Build the request using a binary content.");
                    // A read-only display of the binary expression, shown as an empty string when
                    // none is set. Editing goes through EditExpression.
                    requestTab.AddTextBoxAndButton("Content", "Edit...", EditExpression, true).Get(() => binaryRequestHandling.Expression?.ToString() ?? string.Empty);
                    break;
                case RequestHandlingType.Custom:
                    requestTab.AddLabel("Build the request using a text template. You have to supply the complete text for the request part yourself.");
                    // The cached custom handling is reattached here, because the body-less branch
                    // above may have left a fresh CustomRequestHandling on the action.
                    action.RequestHandling = customRequestHandling;
                    templateFormPart.CollectControls(requestTab, false);
                    break;
                case RequestHandlingType.FormData:
                    requestTab.AddLabel("Build the request as form data (in multiple parts).");
                    formDataFormPart.CollectControls(requestTab);
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The dialog is disposed on exit, and the expression is only replaced when the user
        /// confirms with OK.
        /// </summary>
        private void EditExpression()
        {
            using (var editExpressionDialog = new EditExpressionForm("Binary content", binaryRequestHandling.ExpressionContext, binaryRequestHandling.Expression))
            {
                if (editExpressionDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    binaryRequestHandling.Expression = editExpressionDialog.Expression;
            }
        }

        /// <summary>
        /// Keeps the type and the handling object in step by assigning the matching cached object,
        /// so the action never has a type with a handling of another kind.
        /// </summary>
        private void SetRequestHandlingType(RequestHandlingType requestHandlingType)
        {
            action.RequestHandlingType = requestHandlingType;

            switch (requestHandlingType)
            {
                case RequestHandlingType.Mapping:
                    action.RequestHandling = mappingRequestHandling;
                    break;
                case RequestHandlingType.Binary:
                    action.RequestHandling = binaryRequestHandling;
                    break;
                case RequestHandlingType.Custom:
                    action.RequestHandling = customRequestHandling;
                    break;
                case RequestHandlingType.FormData:
                    action.RequestHandling = formDataRequestHandling;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("requestHandlingType", requestHandlingType, null);
            }
        }
        /// <summary>
        /// Only mapping handling has pending form state that must be written back before
        /// committing.
        /// </summary>
        public void BeforeCommit()
        {
            if (action.RequestHandlingType == RequestHandlingType.Mapping)
                mappingRequestHandlingFormPart.BeforeCommit();
        }
    }

    /// <summary>
    /// Builds the Response tab. Each result type writes its own result handling settings to the
    /// action when the tab is collected, and storing in a variable is validated on OK.
    /// </summary>
    public class RestCallResponsePart
    {
        private readonly RestCallAction action;
        private readonly ImportMappingCallFormPart importMappingCallFormPart;
        private readonly StoreInVariablePart storeInVariablePart;
        private readonly ImportMappingCall importMappingCall;

        public RestCallResponsePart(RestCallAction action)
        {
            this.action = action;
            // The existing import mapping call is reused when present. Otherwise a new one is
            // created for the result handling and attached only when Mapping is chosen.
            importMappingCall = action.ResultHandling.ImportMappingCall ?? new ImportMappingCall(action.ResultHandling);
            importMappingCallFormPart = new ImportMappingCallFormPart(importMappingCall, showContentControls: true)
            {
                ContentTypeLabel = "Content type",
                ForceSingleOccurrenceLabel = "The response contains"
            };
            storeInVariablePart = new StoreInVariablePart(action);
        }

        public void CollectControls(TabControlSpec tabControl)
        {
            var responseTab = tabControl.AddTabPage("Response");
            responseTab.AddComboBox("Response handling",
                action.AllowedResultHandlingTypes, Utility.EnumUtil.GetCaption).Width(DpiUtil.DpiAware(300))
                .Get(() => action.ResultHandlingType).Set(v => action.ResultHandlingType = v);

            // Every branch sets ImportMappingCall and VariableDataType, so switching types does
            // not leave settings from the previous type behind. Unknown types throw.
            switch (action.ResultHandlingType)
            {
                case ResultHandlingType.Mapping:
                    CollectControlsForMapping(responseTab);
                    break;
                case ResultHandlingType.String:
                    CollectControlsForString(responseTab);
                    break;
                case ResultHandlingType.HttpResponse:
                    CollectControlsForHttpResponse(responseTab);
                    break;
                case ResultHandlingType.FileDocument:
                    CollectControlsForFileDocument(responseTab);
                    break;
                case ResultHandlingType.None:
                    CollectControlsForNone();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // The error handling group is added for every result type, None included.
            CollectControlsForErrorHandling(responseTab);
        }

        /// <summary>
        /// Offers entities that specialize the system FileDocument but are not in the system module
        /// itself. The current variable entity is preselected, and it is null when no entity id is
        /// set.
        /// </summary>
        private SelectorResult<Zenranix.Modeler.DomainModels.IEntity> SelectFileDocumentSpecialization()
        {
            var forbiddenEntities = action.GetProject().GetSystemModule().DomainModel.Entities;
            var fileDocument = Projects.SystemModule.FileDocumentId.Resolve<Zenranix.Modeler.DomainModels.IEntity>(action);
            var t = action.ResultHandling.VariableDataType.EntityId;
            var currentType = t?.Resolve<Zenranix.Modeler.DomainModels.IEntity>(action);
            var nodes = Projects.Trees.Entities(action, false, false, e => !forbiddenEntities.Contains(e) && e.IsSpecializationOf(fileDocument));
            return CommonSelectors.SelectDocumentObject("Entity", nodes, currentType, action.GetModule());
        }

        private void CollectControlsForMapping(IGroup responseGroup)
        {
            // Attaches the cached import mapping call before the return type is computed, so the
            // mapping can determine the type.
            action.ResultHandling.ImportMappingCall = importMappingCall;
            action.ResultHandling.VariableDataType = action.GetReturnType();
            importMappingCallFormPart.CollectControls(responseGroup);

            var outputGroup = responseGroup.AddGroupBox("Output");
            storeInVariablePart.CollectControls(outputGroup, null);
        }

        private void CollectControlsForString(IGroup responseGroup)
        {
            action.ResultHandling.ImportMappingCall = null;
            action.ResultHandling.VariableDataType = action.GetReturnType();
            var outputGroup = responseGroup.AddGroupBox("Output");
            // An empty callback is passed here, while the mapping and HTTP-response branches pass
            // null.
            storeInVariablePart.CollectControls(outputGroup, group => { });
        }

        private void CollectControlsForHttpResponse(IGroup responseGroup)
        {
            action.ResultHandling.ImportMappingCall = null;
            action.ResultHandling.VariableDataType = action.GetReturnType();
            var outputGroup = responseGroup.AddGroupBox("Output");
            storeInVariablePart.CollectControls(outputGroup, null);
        }

        private void CollectControlsForFileDocument(TabPageSpec responseGroup)
        {
            action.ResultHandling.ImportMappingCall = null;
            action.ResultHandling.VariableDataType = action.GetReturnType();

            var outputGroup = responseGroup.AddGroupBox("Output");
            // Adds an entity selector to the output group. The selected entity id is stored as an
            // object data type on the result handling.
            storeInVariablePart.CollectControls(outputGroup, group =>
            {
                group.AddIdentifierSelector<Zenranix.Modeler.DomainModels.EntityIdentifier, Zenranix.Modeler.DomainModels.IEntity>(action, "Type",
                        e => SelectFileDocumentSpecialization())
                    .Get(() => action.ResultHandling.VariableDataType.EntityId)
                    .Set(v => action.ResultHandling.VariableDataType = DataType.Object(v));
            });
        }

        /// <summary>
        /// Turns off storing in a variable, with an empty name, and clears the mapping; no controls
        /// are added for this type.
        /// </summary>
        private void CollectControlsForNone()
        {
            action.ResultHandling.SetStoreInVariable(false, string.Empty);
            action.ResultHandling.ImportMappingCall = null;
            action.ResultHandling.VariableDataType = action.GetReturnType();
        }

        private void CollectControlsForErrorHandling(IGroup responseGroup)
        {
            var errorHandlingGroup = responseGroup.AddGroupBox("Error handling");
            // Unchecking always selects None, so any other ErrorResultHandlingType value
            // shows as unchecked and is replaced if the box is toggled.
            errorHandlingGroup.AddCheckBox("Store message body in $latestHttpResponse variable.")
                .Get(
                    () => action.ErrorResultHandlingType == ErrorResultHandlingType.HttpResponse).Set(
                    v => action.ErrorResultHandlingType = v ? ErrorResultHandlingType.HttpResponse : ErrorResultHandlingType.None);
        }

        /// <summary>
        /// The result from the variable part is what RestCallActionForm.OnOKPressed shows as an
        /// error and uses to block closing.
        /// </summary>
        public Result OnOKPressed() => storeInVariablePart.OnOKPressed();
    }
}
