/*
 * Builds the edit form for one published operation, in one of two layouts chosen by the
 * isAppService flag: an app-service action (caption, icon, description) or a web-service operation
 * (name, documentation, return element name). The constructor first syncs the operation with its
 * microflow, so CollectControls builds controls over parameters that have already been refreshed.
 * Most controls get their values from the operation, and their Set lambdas write straight back
 * into it; the editable flag gates every setter and button. Member selection for parameters and
 * for the return value goes through SelectMembersForm. OnOKPressed delegates to ValidateForm,
 * which stops at the first failed check.
 */
namespace Zenranix.Modeler.Integration.WebServices {
    using System;
    using System.Drawing;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Integration.View;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Forms;
    using Zenranix.Modeler.Utility.Grids;
    using Zenranix.Modeler.Images;
    using Zenranix.Modeler.MicroFlows;
    using Zenranix.Modeler.Utility.UIFramework.Forms;
    using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;


    public class PublishedOperationEditor : DefaultFormSpec {
        private readonly PublishedOperation operation;
        /// <summary>
        /// Gates each control's Editable call and is checked again after the member dialogs, so a
        /// read-only form never rewrites members.
        /// </summary>
        private readonly bool editable;
        private readonly bool isAppService;

        public PublishedOperationEditor(PublishedOperation operation, bool editable, bool isAppService) {
            this.operation = operation;
            this.editable = editable;
            this.isAppService = isAppService;

            // Runs before any control exists; a true result means parameters or members were
            // pruned, and the user is told before the form opens.
            var updated = operation.UpdateFromMicroflow();
            if (updated) {
                Dialogs.Info("Parameters have been updated and parameter members and return members that were no longer valid have been removed.");
            }
        }

        public override string Title {
            get {
                if (isAppService) {
                    return "Action " + operation.Caption;
                }
                return "Operation " + operation.Name;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");

            var generalTable = generalTab.AddTable();
            var propertyColumn = generalTable.AddColumn(500, true);
            generalTable.AddColumn(200);

            if (isAppService) {
                propertyColumn.AddTextBox("Caption").Get(() => operation.Caption).Set(v => operation.Caption = v).Editable(editable);

                var table = propertyColumn.AddTable();
                table.AddColumn(140, true).AddLabel("Icon");

                var col = table.AddColumn(30, true);
                // The image is resolved once and captured by the getter; when ImageId resolves to
                // null, the icon cell is left without a control.
                var image = operation.ImageId.ToImage(operation);
                if (image != null) {
                    col.AddFormControl("icon", new ImageEditController()).Get(() => image).ShowLabel(false);
                }
                table.AddColumn(60, true).AddButton("Select...", SelectImage).Editable(editable);
                table.AddColumn(100);
            } else {
                propertyColumn.AddTextBox("Name").Get(() => operation.Name).Set(v => operation.Name = v).Editable(editable);
            }
            // The Microflow button calls SelectMicroflow, which assigns the chosen microflow to
            // the operation itself.
            propertyColumn.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(operation, "Microflow", SelectMicroflow)
                    .Get(() => operation.MicroflowId)
                    .Set(v => operation.MicroflowId = v)
                    .Editable(editable);

            if (isAppService) {
                generalTab.AddMultilineTextBox("Description", 5).Get(() => operation.Description).Set(v => operation.Description = v).Editable(editable);
            } else {
                generalTab.AddMultilineTextBox("Documentation", 5).Get(() => operation.Documentation).Set(v => operation.Documentation = v).Editable(editable);
            }

            // Parameters
            var parametersTab = tabControl.AddTabPage("Parameters");
            var operationName = isAppService ? "Action" : "Operation";
            // For an app service this reads "...see in the Action", and otherwise "...see in the
            // Operation".
            var messageText = String.Format("This is a list of parameters extracted from the microflow. You can give them names that the consumer can see in the {0}", operationName);
            parametersTab.AddLabel(messageText);
            parametersTab.AddGrid("Parameters", () => operation.Parameters, InitGrid, 200).Resizable(true);

            // Return type
            var returnTypeGroup = parametersTab.AddGroupBox("Return Value");
            // The type text box has only a getter, so it is display-only; the Members button is
            // enabled only for object or list return types.
            returnTypeGroup.AddTextBoxAndButton("Type", "Members...", EditReturnType, operation.ReturnType.IsObjectOrList).Get(() => operation.ReturnType.ToString());
            if (!isAppService) {
                returnTypeGroup.AddTextBox("Name").Get(() => operation.ReturnElementName).Set(v => operation.ReturnElementName = v).Editable(editable);
            }

        }

		private void SelectImage() {
			// newId is empty when the picker is cancelled, and ImageId is then left as it was.
			var newId = CommonSelectors.SelectImage(operation, operation.ImageId);
			if (newId.HasValue) {
				operation.ImageId = newId.Value;
			}
		}

        private Option<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow) {
            // InitNewMicroflow is handed to the selector so that a microflow created from the
            // picker starts out matching this operation.
            var microflow = CommonSelectors.SelectMicroflow(operation.GetProject(), currentMicroflow, false, null, InitNewMicroflow);
            if (microflow.HasValue) {
                operation.Microflow = microflow.Value;
            }
            return microflow;
        }

        /// <summary>
        /// Copies documentation and return type into the new microflow and adds one
        /// MicroflowParameter per published parameter, with the same name and type; returning true
        /// lets creation go ahead.
        /// </summary>
        private bool InitNewMicroflow(Microflow microflow) {
            microflow.Documentation = operation.Documentation;
            microflow.ReturnType = operation.ReturnType;
            
            var idx = 0;
            foreach (var param in operation.Parameters) {
                // The pre-increment places the first parameter at x = 100 rather than 0; three
                // parameters land at (100,100), (200,100) and (300,100).
                var p = new MicroflowParameter(microflow.ObjectCollection, new Point(++idx * 100, 100), param.Parameter.Name, param.Parameter.Type);
                microflow.ObjectCollection.AddMicroFlowObject(p);
            }
            return true;
        }        
        
        private void InitGrid(GridConfig<PublishedParameter> config) {
            // remove harmfull options
            config.FullRowSelect = false;
            config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.CheckBoxes;
            
            // Input parameter
            config.AddTextColumn("Microflow parameter", 10, pi => pi.ParameterId.Name).Sort();

            // Input parameter type
            config.AddTextColumn("Type", 10, pi => pi.Type.ToString(false));

            // Optional
            config.AddCheckBoxColumn("Optional", 60, pi => pi.IsOptional).Set((pi, v) => pi.IsOptional = v).FixedWidth().Editable(_ => editable);

            // Parameter element name
            var innereName = isAppService ? "Action parameter" : "Operation parameter";
            config.AddTextColumn(innereName, 10, pi => pi.ElementName).Set((pi, v) => pi.ElementName = v).Editable(_ => editable);

            if (!isAppService){
                // The object name column exists only for web services and is editable only for
                // list parameters, which are the only ones whose object name ValidateForm checks.
                config.AddTextColumn("Operation object name", 10, pi => pi.ObjectElementName).Set((pi, v) => pi.ObjectElementName = v)
                    .Editable(pi => editable && pi.Type.IsList);      // object name editable only for list-params
            }

            // The button is enabled only for object or list types, because only those have an
            // entity with members to choose.
            config.AddButtonColumn("", 80, pi => "Members...", EditParameterMembers)
                .Editable(pi => editable && pi.Type.IsObjectOrList)
                .FixedWidth();
        }

        /// <summary>
        /// Rejects primitive types and unresolved entities with a message before opening the
        /// dialog. On OK in editable mode, the parameter's members are cleared and fully replaced
        /// by the ones the form builds; Cancel or a read-only form leaves them untouched.
        /// </summary>
        private void EditParameterMembers(PublishedParameter parameter) {
            if (!parameter.Type.IsObjectOrList) {
                Dialogs.Info("You cannot select members for primitive parameters.");
                return;
            }

            var entity = parameter.Type.Entity;
            if (entity == null) {
                Dialogs.Error(String.Format("Unknown entity '{0}'.", parameter.Type.EntityId));
                return;
            }

            using (var frm = new SelectMembersForm(this.operation, parameter, editable)) {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK && editable) {
                    parameter.ClearMembers();
                    var dataMembers = frm.BuildDataMembers(operation);
                    foreach (var dataMember in dataMembers) {
                        parameter.AddMember(dataMember);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as EditParameterMembers for the return value, but returns
        /// silently on a primitive type or a missing entity, and passes null to SelectMembersForm
        /// in place of a parameter.
        /// </summary>
        private void EditReturnType() {
            var returnType = operation.ReturnType;
            if (!returnType.IsObjectOrList) {
                return;
            }
            var entity = returnType.Entity;
            if (entity == null) {
                return;
            }

            using (var frm = new SelectMembersForm(this.operation, null, editable)) {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK && editable) {
                    this.operation.ClearReturnMembers();
                    var dataMembers = frm.BuildDataMembers(operation);
                    this.operation.AddReturnMembers(dataMembers);
                }
            }
        }

        public override bool OnOKPressed() {
            return ValidateForm();
        }

        /// <summary>
        /// Checks, in order: that a microflow is selected, the operation name, each parameter's
        /// element name, the object name of each list parameter, and finally the return element
        /// name. The first failure shows its message and returns false, which keeps the form open.
        /// </summary>
        bool ValidateForm() {
            if (operation.Microflow == null) {
                Dialogs.Info("Please select a valid microflow.");
                return false;
            }

            // Only the operation name is trimmed before the WSDL check; the other names are
            // checked exactly as entered.
            var result = VersionedService.CheckWsdlName("the operation", operation.Name.Trim());
            if (!result.Successful) {
                Dialogs.Info(result.ErrorMessage);
                return false;
            }

            foreach (var param in operation.Parameters) {
                result = VersionedService.CheckWsdlName(String.Format("parameter '{0}'", param.ParameterId.Name), param.ElementName);
                if (!result.Successful) {
                    Dialogs.Info(result.ErrorMessage);
                    return false;
                }

                if (param.Type.IsList) {
                    result = VersionedService.CheckWsdlName(String.Format("object of parameter '{0}'", param.ParameterId.Name), param.ObjectElementName);
                    if (!result.Successful) {
                        Dialogs.Info(result.ErrorMessage);
                        return false;
                    }
                }
            }

            result = VersionedService.CheckWsdlName("return value", operation.ReturnElementName);
            if (!result.Successful) {
                Dialogs.Info(result.ErrorMessage);
                return false;
            }

            return true;
        }
    }
}
