/*
 * Edit form for a create-variable action, assembled from form parts rather than designer controls.
 * An expression part edits InitialValue against a context rebuilt from the current data type each
 * time it is requested, an output part edits the variable name, and a data-type control writes
 * straight to the action. OK checks the type, then the expression part, then the output part,
 * stopping at the first failure before the base OK handling.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class CreateVariableActionForm : MicroflowActionForm<CreateVariableAction>
    {
        private readonly MicroflowExpressionFormPart microflowExpressionFormPart;
        private readonly OutputVariableFormPart outputVariableFormPart;

        public CreateVariableActionForm(CreateVariableAction action)
            : base(action)
        {
            // The context is supplied as a lambda, so a type changed in the data-type control is
            // used the next time the expression part asks for it.
            this.microflowExpressionFormPart = new MicroflowExpressionFormPart(
                //current DataType is needed for the expression context of this action
                () => Element.CreateExpressionContext(Element.VariableDataType),
                PointerUtil.New<MicroflowExpression>(() => Element.InitialValue, v => { Element.InitialValue = v; }));
            this.outputVariableFormPart = new OutputVariableFormPart(
                action.GetMicroflow(),
                PointerUtil.New<string>(() => action.VariableName, v => { action.VariableName = v; }),
                null, "Variable");
        }

        protected override void CollectActionControls(IGroup form)
        {
            var panel = form.AddGroupBox("Action");

            // The picker offers only the allowed kinds, and validation flags an unknown type as an
            // error on the field.
            panel.AddFormControl("Data type", new DataTypeEditController(
                    Element.GetFolderBase(),
                    CreateVariableAction.GetAllowedVariableTypes())).Get(() => Element.VariableDataType)
                .Set(v => Element.VariableDataType = v)
                .Validate(() => Element.VariableDataType.IsUnknown
                    ? Validation.FromString(ValidationType.Error, "Please select a valid data type.")
                    : null);

            panel.AddButton("Generate...", GenerateExpression);
            microflowExpressionFormPart.CollectControls(panel);
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            this.outputVariableFormPart.CollectControls(outputGroup);
        }

        /// <summary>
        /// A known type is required because both the wizard and its expression context are built
        /// from it; the generated text goes into the expression part only when the wizard returns
        /// OK.
        /// </summary>
        private void GenerateExpression()
        {
            DataType dataType = Element.VariableDataType;

            if (dataType.IsUnknown)
            {
                Dialogs.Error("Please select a valid data type first.");
                return;
            }

            using (ExpressionWizardForm expressionWizardForm
                = new ExpressionWizardForm(Element.CreateExpressionContext(dataType), dataType))
            {
                if (expressionWizardForm.ShowDialog() == DialogResult.OK)
                {
                    this.microflowExpressionFormPart.SetText(expressionWizardForm.Expression.ToString());
                }
            }
        }

        /// <summary>
        /// Returning false keeps the form open; each part's ShowErrorDialog returns true after
        /// showing an error, which stops the remaining checks.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (Element.VariableDataType.Equals(DataType.Unknown))
            {
                Dialogs.Error("Please select a valid data type first.");
                return false;
            }

            if (this.microflowExpressionFormPart.OnOKPressed().ShowErrorDialog())
                return false;

            if (this.outputVariableFormPart.OnOKPressed().ShowErrorDialog())
                return false;
            return base.OnOKPressed();
        }
    }
}
