/*
 * Shows a form for one app service action, titled with the action name passed through DeCamelCase.
 * An Action group lists the parameters in a grid configured by InitGrid, followed by the return
 * type, the can-be-empty flag and the documentation. Only getters are supplied, so nothing on this
 * form writes back to the action.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration
{
	class AppServiceActionForm : DefaultFormSpec
	{
		private readonly IAppServiceAction appServiceAction;

		public AppServiceActionForm(IAppServiceAction appServiceAction)
		{
			this.appServiceAction = appServiceAction;
		}

		public override string Title
		{
			get { return StringUtil.DeCamelCase(appServiceAction.Name, false); }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var actionGroup = grp.AddGroupBox("Action");
			actionGroup.AddGrid("Parameters", () => appServiceAction.Parameters, 
				InitGrid, 200)
				.ShowLabel(true)
				.Resizable(true);

			actionGroup.AddTextBox("Return type").Get(() => appServiceAction.ReturnType.ToString());

			actionGroup.AddCheckBox("Can be empty")
				.Get(() => appServiceAction.ReturnTypeCanBeEmpty)
				.Editable(false)
				.IndentControlMargin();

			// The null-conditional gives null instead of throwing when the action has no
			// microflow.
			actionGroup.AddMultilineTextBox("Documentation", 3).Get(() => appServiceAction.Microflow?.Documentation);
		}

		private void InitGrid(GridConfig<AppServiceActionParameter> config)
		{
			config.AddTextColumn("Name", 25, p => p.Name);
			config.AddCheckBoxColumn("Can be empty", 15, p => p.CanBeEmpty);
			// A single-placeholder string.Format renders the type through ToString and yields an
			// empty string when the type is null.
			config.AddTextColumn("Type", 25, p => string.Format("{0}", p.Type));
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.RowWhenCurrentCell;
		}

		public override string HelpPageName
		{
			get { return "Consumed+App+Services"; }
		}

	}
}
