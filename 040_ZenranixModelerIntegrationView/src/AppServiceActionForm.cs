/*
 * Builds a dialog describing one app service action: a grid of its parameters, its return type,
 * whether that return can be empty, and the documentation of its microflow. Every control reads
 * its value through a getter lambda on the stored action, and the title is the action name passed
 * through StringUtil.DeCamelCase.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Integration.View
{
    internal class AppServiceActionForm : DefaultFormSpec
    {
        private readonly IAppServiceAction appServiceAction;

        public AppServiceActionForm(IAppServiceAction appServiceAction)
        {
            this.appServiceAction = appServiceAction;
        }

        public override string Title => StringUtil.DeCamelCase(appServiceAction.Name, false);

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec grpPublishInfo = grp.AddGroupBox("Action");
            grpPublishInfo
                .AddGrid("Parameters", () => appServiceAction.Parameters, InitGrid, 200)
                .ShowLabel()
                .Resizable();

            grpPublishInfo
                .AddTextBox("Return type")
                .Get(() => appServiceAction.ReturnType.ToString());
            grpPublishInfo
                .AddCheckBox("Can be empty")
                .Get(() => appServiceAction.ReturnTypeCanBeEmpty)
                .Editable(false)
                .IndentControlMargin();
            // Documentation comes from the action's microflow; it is empty while the microflow
            // does not resolve (e.g. after the connector module was removed).
            grpPublishInfo.AddMultilineTextBox("Documentation", 3, readOnly: true)
                .Get(() => appServiceAction.Microflow?.Documentation);
        }

        /// <summary>
        /// Each row reads Name, CanBeEmpty and Type from one parameter; Type goes through string
        /// interpolation, so a null Type shows as an empty cell.
        /// </summary>
        private void InitGrid(IEtoGridConfig<AppServiceActionParameter> config)
        {
            config.AddTextColumn("Name", 25, p => p.Name);
            config.AddCheckBoxColumn("Can be empty", 15, p => p.CanBeEmpty);
            config.AddTextColumn("Type", 25, p => $"{p.Type}");
            // Read-only cells look like editable ones: they are not marked.
            config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Never;
        }

        public override string HelpPageName => "consumed-app-services";
    }
}
