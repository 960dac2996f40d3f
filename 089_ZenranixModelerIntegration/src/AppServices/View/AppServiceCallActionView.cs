/*
 * A dialog form that edits an app-service call action in a microflow by binding its controls to an
 * AppServiceCallActionViewModel rather than to the action itself. The constructor hands the view
 * model's action to the base form and builds a VariableSourceFormPart whose getters and setters go
 * through the view model. CollectActionControls lays out a parameter grid and an output group.
 * Editing a grid row opens an expression dialog and stores the result through the view model. On
 * OK, the variable part is checked first, then the view model is copied into the action, and only
 * then does the base OK handling run.
 */
using System;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.AppServices.View
{
    public class AppServiceCallActionView : MicroflowActionForm<AppServiceCallAction>
    {
        #region fields

        private readonly VariableSourceFormPart variableSourceFormPart;
        private readonly AppServiceCallActionViewModel appServiceCallActionViewModel;

        #endregion

        #region constructor

        /// <summary>
        /// The cast uses "as", so if the view model's action is not an AppServiceCallAction the
        /// base form receives null.
        /// </summary>
        public AppServiceCallActionView(AppServiceCallActionViewModel appServiceCallActionViewModel)
            : base(appServiceCallActionViewModel.AppServiceCallAction as AppServiceCallAction)
        {
            this.appServiceCallActionViewModel = appServiceCallActionViewModel;
            var element = Element;
            // The lambdas read the view model each time they are called, so the variable part
            // always reflects the current name, requirement and data type instead of a snapshot
            // taken here.
            variableSourceFormPart = VariableSourceFormPart.New(element, PointerUtil.New(() => appServiceCallActionViewModel.VariableName, v => appServiceCallActionViewModel.VariableName = v), () => appServiceCallActionViewModel.IsVariableNameRequired, () => appServiceCallActionViewModel.VariableDataType, "", false);

        }

        #endregion

        #region methods

        protected override void CollectActionControls(IGroup grp)
        {
            var parametersGroup = grp.AddGroupBox("Action");
            parametersGroup.AddGrid("Parameters", () => appServiceCallActionViewModel.Parameters, InitParametersGrid, 250).Resizable();

            var outputGroup = grp.AddGroupBox("Output");
            outputGroup.AddTextBox("Return type").Get(() => appServiceCallActionViewModel.VariableDataTypeAsString);
            outputGroup.AddRadioButtonsBool("Use return variable", "Yes", "No").Get(() => appServiceCallActionViewModel.UseVariable).Set(v => appServiceCallActionViewModel.UseVariable = v).Editable(appServiceCallActionViewModel.CanUseVariable);
            variableSourceFormPart.CollectControls(outputGroup);
        }

        /// <summary>
        /// Each row is a pair: Item1 is the parameter definition, supplying name and type, and
        /// Item2 is its mapping, supplying the argument text.
        /// </summary>
        private void InitParametersGrid(GridConfig<Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping>> config)
        {
            config.FullRowSelect = true;
            config.AddToolEditButton(EditArgument).Caption("Edit parameter value");
            config.AddTextColumn("Name", 10, parameter => parameter.Item1.Name);
            config.AddTextColumn("Type", 10, parameter => parameter.Item1.TypeAsString);
            config.AddTextColumn("Argument", 10, parameter => parameter.Item2.ArgumentAsString);
        }

        private void EditArgument(Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping> parameter)
        {
            var parameterName = parameter.Item1.Name;
            // The expression context uses the element's scope variables and passes the parameter's
            // type as the only entry of the type array, so the edited expression is checked
            // against that parameter.
            var expressionContext = new MicroFlowExpressionContext(Element, false, Element.ScopeVariables, new[] { parameter.Item1.Type });
            var title = string.Format("Argument for parameter '{0}' ({1})", parameterName, parameter.Item1.TypeAsString);
            // The using block disposes the dialog. The argument is written only on OK, so
            // cancelling leaves the mapping unchanged.
            using (var microflowActionForm = new EditExpressionForm(title, expressionContext, parameter.Item2.Argument))
            {
                if (microflowActionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    appServiceCallActionViewModel.SetArgument(parameter.Item2, microflowActionForm.Expression);
                }
            }
        }

        /// <summary>
        /// If BeforeCommit fails, the method returns false before anything is copied into the
        /// action. UpdateObjectFromModel must run before base.OnOKPressed so the base sees the
        /// updated action.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (!variableSourceFormPart.BeforeCommit())
            {
                return false;
            }
            appServiceCallActionViewModel.UpdateObjectFromModel();
            return base.OnOKPressed();
        }

        #endregion

    }

}
