/*
 * Edits a call-web-service microflow action through a dialog assembled from form parts for HTTP
 * configuration, request header, request body, result handling and variable source. The
 * constructor copies the timeout, null-value and validation settings from the action into fields.
 * The controls read and write those fields, and they are written back to the action only in
 * OnOKPressed, after the parts commit and before the base commit. CollectControls stores the UI
 * form that RebuildContents depends on, so RebuildContents needs CollectControls to have run
 * first. Choosing a different operation writes its identifiers straight to the action and resets
 * the handling of both request parts.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View {
    public class CallWebServiceActionForm : MicroflowActionForm<CallWebServiceAction> {

        private readonly CallWebServiceRequestPart requestHeader;
        private readonly CallWebServiceRequestPart requestBody;
        private readonly ResultHandlingFormPart resultHandlingFormPart;
        private readonly VariableSourceFormPart variableSourceFormPart;
        private readonly HttpConfigurationFormPart httpConfigurationFormPart;
        private IUIFrameworkForm uiForm;
        private bool useRequestTimeout;
        private int timeout;
        private NullValueOption sendNullValueChoice;
        private bool isValidationRequired;

        public CallWebServiceActionForm(CallWebServiceAction action) : base(action) {
            // The second argument selects the header part (true) or the body part (false); the two
            // parts are otherwise built the same way.
            this.requestHeader = new CallWebServiceRequestPart(this, true);
            this.requestBody = new CallWebServiceRequestPart(this, false);
            this.resultHandlingFormPart = new ResultHandlingFormPart(base.Element.ResultHandling);
            // The delegates read the store-in-variable choice and the return type from
            // resultHandlingFormPart each time they are called, so that part has to be created
            // before this one.
            this.variableSourceFormPart = VariableSourceFormPart.New(base.Element, delegate {
                return this.resultHandlingFormPart.StoreInVariable;
            }, delegate {
                return this.resultHandlingFormPart.GetReturnType();
            });
            this.httpConfigurationFormPart = new HttpConfigurationFormPart(this, base.Element.HttpConfiguration);
            // These are working copies edited by the controls; they are written back to the action
            // in OnOKPressed.
            this.useRequestTimeout = base.Element.UseRequestTimeOut;
            this.timeout = base.Element.TimeOut;
            this.sendNullValueChoice = base.Element.SendNullValueChoice;
            this.isValidationRequired = base.Element.IsValidationRequired;
        }

        public override void OnShown(IUIFrameworkForm form) {
            this.requestHeader.OnShown();
            this.requestBody.OnShown();
        }

        public override bool AlwaysShowValidationIcons {
            get {
                return true;
            }
        }

        /// <summary>
        /// uiForm is null until CollectControls has run, so this must not be called before then.
        /// </summary>
        public void RebuildContents() {
            this.uiForm.RebuildContents();
        }

        internal IOperationInfo FindOperation() {
            return base.Element.FindOperation();
        }

        public override void CollectControls(IGroup form, IUIFrameworkForm uiForm) {
            // Kept so that RebuildContents can later refresh the whole form.
            this.uiForm = uiForm;
            base.CollectControls(form, uiForm);
        }

        protected override void CollectActionControls(IGroup form) {
            // May be null when the action has no resolvable operation; it is passed into the
            // response tab and used to pick the result kind.
            IOperationInfo operationInfo = this.FindOperation();

            GroupBoxSpec operationGroup = form.AddGroupBox("Web service call");
            this.CollectOperationProperties(operationGroup);

            TabControlSpec tabControl = operationGroup.AddTabControl();
            this.httpConfigurationFormPart.CollectControls(tabControl);
            this.requestHeader.CollectControls(tabControl);
            this.requestBody.CollectControls(tabControl) ;
            this.CollectResponseControls(tabControl, operationInfo, OperationInfo.GetResultKind(operationInfo));

            this.CollectTimeoutControls(form);
            this.CollectNullValueChoiceControls(form);
            this.CollectValidationControls(form);
        }

        protected override void CollectOutputControls(IGroup outputGroup) {
            this.resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
            this.variableSourceFormPart.CollectControls(outputGroup);
            base.CollectOutputControls(outputGroup);
        }

        private void CollectOperationProperties(IGroup operationGroup) {
            operationGroup.AddSelector(
                "Operation",
                SelectOperation
            )
            .Get(delegate {
                // The selector shows the action's current operation, or an empty
                // ImportedOperationInfo when none is found.
                IOperationInfo operation = this.FindOperation();
                return operation != null ? new ImportedOperationInfo(operation) : new ImportedOperationInfo();
            })
            .Set(delegate(ImportedOperationInfo v) {
                // Unlike the buffered settings, the chosen operation is written straight to the
                // action, and then the handling of both request parts is reset.
                base.Element.ImportedWebServiceId = v.ImportedWebServiceId;
                base.Element.ServiceName = v.ServiceName;
                base.Element.OperationName = v.OperationName;
                this.requestHeader.ResetHandling();
                this.requestBody.ResetHandling();
            });
        }

        /// <summary>
        /// Has three outcomes: a dialog not closed with OK gives a default (empty) Option; OK with
        /// no selection gives an empty ImportedOperationInfo, which clears the operation; OK with a
        /// selection wraps that operation.
        /// </summary>
        private Option<ImportedOperationInfo> SelectOperation(ImportedOperationInfo obj) {
            using (SelectOperationForm form = new SelectOperationForm(base.Element, obj.ImportedWebServiceId, obj.ServiceName, obj.OperationName)) {
                if (form.ShowDialog() != DialogResult.OK) {
                    return default(Option<ImportedOperationInfo>);
                }
                IOperationInfo info = form.SelectedOperation;
                if (info == null) {
                    return new Option<ImportedOperationInfo>(new ImportedOperationInfo());
                }
                return new Option<ImportedOperationInfo>(new ImportedOperationInfo(info));
            }
        }

        private void CollectResponseControls(TabControlSpec tabControl, IOperationInfo operationInfo, ResultKindEnum resultDataType) {
            string resultType;

            TabPageSpec resultTab = tabControl.AddTabPage("Response");
            // None shows an empty text, Void shows "(None)", SimpleType shows the primitive return
            // type, and every other kind shows the fixed complex-structure text.
            switch (resultDataType) {
                case ResultKindEnum.None:
                    resultType = String.Empty;
                    break;
                case ResultKindEnum.Void:
                    resultType = "(None)";
                    break;
                case ResultKindEnum.SimpleType:
                    resultType = operationInfo.PrimitiveReturnType.ToString();
                    break;
                default:
                    resultType = "Complex XML structure";
                    break;
            }
            // The box has only a getter, so it only displays the type that was chosen when the
            // controls were collected.
            resultTab.AddTextBox("Result type", default(int?)).Get(() => resultType);

            // Mapping controls are enabled only for complex results; the second flag also requires
            // store-in-variable, read at collection time.
            this.resultHandlingFormPart.CollectMappingControls(resultTab, resultDataType == ResultKindEnum.Complex, resultDataType == ResultKindEnum.Complex && this.resultHandlingFormPart.StoreInVariable);
        }

        private void CollectTimeoutControls(IGroup form) {
            GroupBoxSpec timeoutGroup = form.AddGroupBox("Timeout");

            timeoutGroup
                .AddRadioButtonsBool("Use timeout on request", "Yes", "No")
                .Get(() => this.useRequestTimeout)
                .Set(v => this.useRequestTimeout = v);

            // The value must be between 1 and Int32.MaxValue seconds. Editable takes the flag's
            // value at collection time, so the box follows the Yes/No choice only once the
            // controls are collected again.
            timeoutGroup
                .AddNumericUpDown("Timeout (s)", 1, Int32.MaxValue)
                .Get(() => this.timeout)
                .Set(v => this.timeout = v)
                .Editable(this.useRequestTimeout);
        }

        private void CollectNullValueChoiceControls(IGroup form) {
            IOperationInfo operationInfo = this.FindOperation();
            // A null operation counts as having no such parameters, so the group is shown but not
            // editable.
            bool hasMultipleOptions = operationInfo != null && operationInfo.ContainsBothOptionalAndNillableParameters();

            GroupBoxSpec nullValueSendingGroup = form.AddGroupBox("For elements that can be both optional and nillable and for which the value is empty");
            nullValueSendingGroup
                .AddRadioButtonsEnum<NullValueOption>("Choose to")
                .Get(() => this.sendNullValueChoice)
                .Set(v => this.sendNullValueChoice = v);
            nullValueSendingGroup.SetChildrenEditable(hasMultipleOptions);
        }

        private void CollectValidationControls(IGroup form) {
            // True only when an imported web service exists and it does not use MTOM. A missing
            // service therefore also disables validation.
            bool usingWsdl = base.Element.ImportedWebService != null && !base.Element.ImportedWebService.UseMtom;

            GroupBoxSpec validationGroup = form.AddGroupBox("Validation");
            validationGroup
                .AddRadioButtonsBool("Validate against wsdl", "Yes", "No")
                .Get(() => this.isValidationRequired)
                .Set(v => this.isValidationRequired = v);

            // If validation is stored as true but usingWsdl is false, for example because the
            // service uses MTOM, the field is set to false and the message is shown. Later
            // collections then see false and do not show it again.
            if (!usingWsdl && this.isValidationRequired) {
                this.isValidationRequired = false;
                Zenranix.Modeler.Utility.Dialogs.Info("Validation against WSDL has been disabled because the consumed web service expects binary elements to be sent as MTOM attachments.");
            }

            validationGroup.SetChildrenEditable(usingWsdl);
        }

        /// <summary>
        /// The HTTP, request and result parts commit first. The four copied settings are then
        /// written to the action, and the variable source part and the base class commit last.
        /// </summary>
        public override bool OnOKPressed() {
            this.httpConfigurationFormPart.BeforeCommit();
            this.requestHeader.BeforeCommit();
            this.requestBody.BeforeCommit();
            this.resultHandlingFormPart.BeforeCommit();
            base.Element.UseRequestTimeOut = this.useRequestTimeout;
            base.Element.TimeOut = this.timeout;
            base.Element.SendNullValueChoice = this.sendNullValueChoice;
            base.Element.IsValidationRequired = this.isValidationRequired;
            this.variableSourceFormPart.BeforeCommit();
            return base.OnOKPressed();
        }

    }
}
