/*
 * Builds the properties dialog for a microflow: a General tab with return type, concurrent
 * execution and security groups, followed by one tab for each visible exposed-action form resolved
 * from the service locator. Most controls read and write the microflow directly through Get/Set
 * lambdas. The chosen concurrency error method and the allowed role list are instead held in
 * fields, which the constructor seeds from the microflow. OnLoad fills in a default concurrency
 * error message before editing begins. OnOKPressed clears whichever concurrency setting no longer
 * applies and drops return values when the return type is void, then defers to the base form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Microflows
{
    public class MicroflowPropertiesForm : DefaultFormSpec
    {
        private readonly Microflow microflow;
        private readonly IExposedActionForm[] exposedActionForms;
        /// <summary>
        /// Working copy of the microflow's allowed roles that the "Allowed roles" text box
        /// displays; the role selector replaces it and pushes the same list to the microflow.
        /// </summary>
        private List<ModuleRoleIdentifier> allowedRoleIds;
        /// <summary>
        /// Kept only on the form, not on the microflow; it decides which concurrency control is
        /// built and which concurrency setting OnOKPressed clears.
        /// </summary>
        private ConcurrentExecutionMethod selectedMethod;

        /// <summary>
        /// For example, the microflow's type name followed by " properties".
        /// </summary>
        public override string Title => microflow.Type(false) + " properties";

        public MicroflowPropertiesForm(Microflow microflow)
        {
            this.microflow = microflow;
            // Copies the role identifiers into a new list, so later replacement of this field
            // never alters the microflow's own collection.
            this.allowedRoleIds = new List<ModuleRoleIdentifier>(microflow.AllowedRoleIds);
            // Must run before CollectControls, which reads selectedMethod to decide which
            // concurrency control to add.
            SetSelectedMethod();

            // Hidden forms are dropped, and the rest are sorted by ascending Weight, so a form
            // with weight 1 gets its tab before one with weight 5.
            this.exposedActionForms = Utility.DIContainer.ServiceLocator.ResolveAll<IExposedActionForm>()
                .Where(f => f.IsVisible)
                .OrderBy(f => f.Weight)
                .ToArray();
        }

        public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
        {
            TabControlSpec tabControl = form.AddTabControl();
            TabPageSpec generalTab = tabControl.AddTabPage("General", false);
            CollectGeneralControls(generalTab);

            // Each exposed-action form gets its own tab after General and fills it with controls
            // for this microflow.
            foreach (var exposedActionForm in exposedActionForms)
            {
                TabPageSpec tabPageSpec = tabControl.AddTabPage(exposedActionForm.Name, false);
                exposedActionForm.CollectControls(microflow, tabPageSpec, uiForm);
            }
        }

        private void CollectGeneralControls(IGroup form)
        {
            CollectDataTypeGroup(form);
            CollectConcurrentExecutionGroup(form);
            CollectSecurityGroup(form);
        }

        private void CollectDataTypeGroup(IGroup properties)
        {
            GroupBoxSpec resultTypeProps = properties.AddGroupBox("Return type");
            // The editor offers only the return type kinds this microflow reports as allowed.
            var dataTypeEditController = new DataTypeEditController(microflow.GetFolderBase(), microflow.GetAllowedReturnTypes());
            resultTypeProps.AddFormControl("Data type", dataTypeEditController)
                .Get(() => microflow.ReturnType)
                .Set(v => microflow.ReturnType = v)
                .Validate(() =>
                {
                    // A null result means valid, so any known type passes; only an unknown type
                    // yields the error.
                    if (!microflow.ReturnType.IsUnknown)
                        return null;

                    return Utility.Validation.FromString(ValidationType.Error, "Please select a valid data type.");
                });
        }

        private void CollectConcurrentExecutionGroup(IGroup properties)
        {
            GroupBoxSpec concurrencyProps = properties.AddGroupBox("Concurrent execution");
            // The checkbox is the inverse of the property: checking it sets
            // AllowConcurrentExecution to false.
            concurrencyProps.AddCheckBox("Disallow concurrent execution")
                .Get(() => !microflow.AllowConcurrentExecution)
                .Set(v => microflow.AllowConcurrentExecution = !v);

            // Choosing an option changes only selectedMethod; the microflow keeps both settings
            // until OnOKPressed clears one of them.
            concurrencyProps.AddRadioButtonsEnum<ConcurrentExecutionMethod>(" ", false, null, 0)
                .Get(() => selectedMethod)
                .Set(v => selectedMethod = v)
                .Editable(!microflow.AllowConcurrentExecution);

            // The branch is taken when the controls are built, so only one of the error microflow
            // selector or the error message box is added.
            if (selectedMethod == ConcurrentExecutionMethod.Microflow)
            {
                concurrencyProps.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(microflow, "Error microflow", OpenMicroflowSelector)
                    .Get(() => microflow.ConcurrencyErrorMicroflowId)
                    .Set(v => microflow.ConcurrencyErrorMicroflowId = v)
                    .Editable(!microflow.AllowConcurrentExecution);
            }
            else if (selectedMethod == ConcurrentExecutionMethod.ErrorMessage)
            {
                concurrencyProps.AddMultilineTextBox("Error message", 3, null, false, true)
                    .Get(() => microflow.ConcurrencyErrorMessage)
                    .Set(v => microflow.ConcurrencyErrorMessage = v)
                    .Editable(!microflow.AllowConcurrentExecution);
            }
        }

        private void CollectSecurityGroup(IGroup properties)
        {
            GroupBoxSpec securityProps = properties.AddGroupBox("Security");
            securityProps.AddRadioButtonsBool("Apply entity access", "Yes", "No", false, null, 0)
                .Get(() => microflow.ApplyEntityAccessInternal)
                .Set(v => microflow.ApplyEntityAccessInternal = v);
            // Shows role names joined by ", ", for example "Admin, User"; there is no setter, so
            // roles change only through the Select button.
            securityProps.AddTextBoxAndButton("Allowed roles", "Select", this.OpenUserRolesSelector, true, false)
                .Get(() => string.Join(", ", allowedRoleIds.Select(uid => uid.Name)));
        }

        private void SetSelectedMethod()
        {
            // A null error microflow selects ErrorMessage; any set error microflow selects
            // Microflow.
            selectedMethod = microflow.ConcurrencyErrorMicroflowId == null ? ConcurrentExecutionMethod.ErrorMessage : ConcurrentExecutionMethod.Microflow;
        }

        private SelectorResult<IMicroflow> OpenMicroflowSelector(IMicroflow current)
        {
            // Offers only microflows with no parameters and a Void return type, searched across
            // system, app store and user modules.
            return CommonSelectors.SelectMicroflow(microflow, current, new List<NameAndType>(), DataType.Void, ModuleCategory.SystemAndAppStoreAndUser);
        }

        private void OpenUserRolesSelector()
        {
            IEnumerable<ModuleRoleIdentifier> chosen = null;
            // The callback captures the chosen roles; if it never runs, chosen stays null.
            var spec = new Core.View.Security.ModuleRoleSelectorFormSpec(microflow.GetModule(), allowedRoleIds, roleIds => chosen = roleIds, true);
            // Only a confirmed dialog that produced a selection updates the roles, and it applies
            // them to the microflow at once rather than at OK; cancelling leaves both lists
            // unchanged.
            if (spec.ShowEtoDialog() && chosen != null)
            {
                this.allowedRoleIds = new List<ModuleRoleIdentifier>(chosen);
                this.microflow.SetAllowedRoles(this.allowedRoleIds);
            }
        }

        public override bool OnOKPressed()
        {
            // With concurrency allowed, neither error setting is used, so both are cleared.
            if (microflow.AllowConcurrentExecution)
            {
                microflow.ConcurrencyErrorMicroflowId = null;
                microflow.ConcurrencyErrorMessage = "";
            }

            if (microflow.ReturnType.IsVoid)
                microflow.ClearReturnValues();

            // Only the setting that belongs to the selected method is kept; the other one is
            // cleared.
            if (selectedMethod == ConcurrentExecutionMethod.ErrorMessage)
                // Reset microflow
                microflow.ConcurrencyErrorMicroflowId = null;
            if (selectedMethod == ConcurrentExecutionMethod.Microflow)
            {
                // Reset error message
                microflow.ConcurrencyErrorMessage = "";
            }

            return base.OnOKPressed();
        }

        public override void OnLoad()
        {
            // Runs before editing, so the error message box starts with text rather than empty.
            SetConcurrencyErrorMessage();
        }

        /// <summary>
        /// An empty message is replaced by a default built from the microflow's type and name; a
        /// message that is already set is left as it is.
        /// </summary>
        private void SetConcurrencyErrorMessage()
        {
            //Check if concurrency error message is empty.
            if (microflow.ConcurrencyErrorMessage == "")
            {
                //Sets the concurrency error message to the standard message if it's the first time the microflow properties are opened.
                microflow.ConcurrencyErrorMessage = microflow.TypeAndName(false, true) + " has not been executed, as it does not allow concurrent execution.";
            }
            // Workaround force updating the value
            microflow.ConcurrencyErrorMessage = microflow.ConcurrencyErrorMessage;
        }
    }
}
