/*
 * Builds a read-only form for one app service action: the title is the action's caption, and one
 * "Action" group box shows the microflow's parameters in a grid, its return type and its
 * documentation. Each control reads its value through a lambda, so it reflects the action's
 * current microflow, and every read handles an action that has no microflow.
 */
using System;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Utility.Forms;


namespace Zenranix.Modeler.Integration.AppServices {
    class AppServiceActionForm: DefaultFormSpec {
        private readonly IAppServiceAction appServiceAction;

        public AppServiceActionForm(IAppServiceAction appServiceAction) {
            this.appServiceAction = appServiceAction;
        }

        public override string Title {
            get { return appServiceAction.Caption; }
        }

        public override void CollectControls(IGroup grp,
            IUIFrameworkForm uiForm) {

            var box = grp.AddGroupBox("Action");

            // With no microflow the grid gets an empty parameter array rather than null, so it
            // shows zero rows; the grid is 200 high and its columns come from InitGrid.
            box
                .AddGrid("Parameters", () => appServiceAction.Microflow == null ? new IMicroflowParameter[0] : appServiceAction.Microflow.GetParameters(), InitGrid, 200)
                .ShowLabel(true)
                .Resizable(true)
                ;

            // Concatenating with the empty string turns a missing microflow or a null return type
            // into an empty text box instead of a null value.
            box
                .AddTextBox("Return type")
                .Get(() => "" + (appServiceAction.Microflow == null ? null : appServiceAction.Microflow.ReturnType))
                ;

            box
                .AddMultilineTextBox("Documentation", 3)
                .Get(() => appServiceAction.Microflow == null ? "" : appServiceAction.Microflow.Documentation)
                ;
        }

        /// <summary>
        /// Two 25-wide text columns, name and type, where the type is converted to text the same
        /// way as the return type above; cells get the read-only look.
        /// </summary>
        private void InitGrid(GridConfig<IMicroflowParameter> config) {
            config.AddTextColumn("Name", 25, p => p.Name);
            config.AddTextColumn("Type", 25, p => "" + p.Type);
            config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.ReadOnlyLook;
        }
    }
}
