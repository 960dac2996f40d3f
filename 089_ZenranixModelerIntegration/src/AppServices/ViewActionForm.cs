/*
 * Defines a dialog that shows the microflow behind one app service action. It lists parameters in
 * a grid and shows the return type and documentation, with the action's caption as the title.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Integration.AppServices
{
    internal class ViewActionForm : DefaultFormSpec
    {
        private readonly IAppServiceAction appServiceAction;
     
        public ViewActionForm(IAppServiceAction appServiceAction)
        {
            this.appServiceAction = appServiceAction;
        }

        public override string Title
        {
            get
            {
                return appServiceAction.Caption;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var actionGroup = grp.AddGroupBox("Action");

            // Parameters are read from the action's microflow through the lambda and laid out by
            // InitGrid.
            actionGroup.AddGrid("Parameters", () => appServiceAction.Microflow.GetParameters(), InitGrid, 200).ShowLabel(true).Resizable();


            // string.Format turns the return type into text, giving an empty string when it is
            // null.
            actionGroup.AddTextBox("Return type").Get(() => string.Format("{0}", appServiceAction.Microflow.ReturnType));
            actionGroup.AddMultilineTextBox("Documentation", 3).Get(() => appServiceAction.Microflow.Documentation);          
        }

        private void InitGrid(GridConfig<IMicroflowParameter> config)
        {
            config.AddTextColumn("Name", 25, p => p.Name);
            config.AddTextColumn("Type", 25, p => string.Format("{0}", p.Type));

            // Read-only cells are marked in gray.
            config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Gray;
        }
    }
}
