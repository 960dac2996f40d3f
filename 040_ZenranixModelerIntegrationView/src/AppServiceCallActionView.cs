/*
 * Edits a microflow action that calls an app service action: an Input grid of parameter mappings,
 * where each argument is edited as an expression in a dialog, and an Output group for the return
 * type and the optional result variable. The result variable's name and its checks are handed to a
 * VariableSourceFormPart, which reads and writes VariableName through a pointer built in the
 * constructor. On OK, the part's BeforeCommit runs first, and the base commit runs only if it
 * returns true.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Integration.View
{
    public class
        AppServiceCallActionView : MicroflowActionForm<AppServiceCallAction>
    {
        private readonly VariableSourceFormPart variableSourceFormPart;

        private readonly IAppServiceCallAction appServiceCallAction;

        public AppServiceCallActionView(AppServiceCallAction appServiceCallAction) : base(appServiceCallAction)
        {
            this.appServiceCallAction = appServiceCallAction;
            // The pointer pairs a getter and a setter over VariableName so the form part can edit
            // the name. The required flag and data type are passed as lambdas, so they are read
            // when called rather than fixed at construction.
            Pointer<string> variableNamePointer =
                PointerUtil.New(() => appServiceCallAction.VariableName,
                    v => appServiceCallAction.VariableName = v);
            variableSourceFormPart = VariableSourceFormPart.New(Element, variableNamePointer,
                () => appServiceCallAction.IsVariableNameRequired, () => appServiceCallAction.VariableDataType);
        }

        protected override void CollectActionControls(IGroup group)
        {
            CollectActionGroup(group);

            GroupBoxSpec gb1 = group.AddGroupBox("Input");
            gb1.AddGrid("Parameters", () => appServiceCallAction.ParameterMappings, InitParametersGrid, 250)
                .Resizable();

            GroupBoxSpec gb2 = group.AddGroupBox("Output");
            gb2
                .AddTextBox("Return type")
                .Get(() => appServiceCallAction.VariableDataTypeAsString);

            gb2.AddRadioButtonsBool("Use return variable")
                .Get(() => appServiceCallAction.UseVariable)
                .Set(v => appServiceCallAction.UseVariable = v)
                .Editable(appServiceCallAction.CanUseVariable);
            variableSourceFormPart.CollectControls(gb2);
        }

        private void InitParametersGrid(IEtoGridConfig<AppServiceActionParameterMapping> config)
        {
            config.FullRowSelect = true;

            config.AddToolEditButton(EditArgument)
                .Caption("Edit parameter value");

            config.AddTextColumn("Name",
                10,
                m => m.ParameterId.Name + (m.CanBeEmpty ? " (can be empty)" : ""));
            config.AddTextColumn("Type", 10,
                m => m.TypeAsString);
            config.AddTextColumn("Argument", 10,
                m => m.ArgumentAsString);
        }

        private void EditArgument(AppServiceActionParameterMapping parameterMapping)
        {
            string parameterName = parameterMapping.ParameterId.Name;
            // The context is built from the enclosing action's scope variables and the parameter's
            // Type.
            MicroflowExpressionContext expressionContext =
                new MicroflowExpressionContext(Element, ((MicroflowAction)Element).ScopeVariables, parameterMapping.Type);

            using (EditExpressionForm form = new EditExpressionForm(
                "Argument for parameter '" + parameterName + "' (" + parameterMapping.TypeAsString + ")",
                expressionContext,
                parameterMapping.Argument))
            {
                // The argument is replaced only when the dialog closes with OK; any other result
                // leaves the mapping unchanged, and the using block disposes the form either way.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    parameterMapping.Argument = form.Expression;
                }
            }
        }

        public override bool OnOKPressed()
        {
            // Because && short-circuits, a false BeforeCommit returns false without calling
            // base.OnOKPressed.
            return variableSourceFormPart.BeforeCommit() && base.OnOKPressed();
        }
    }
}
