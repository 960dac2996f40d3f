/*
 * Edits whether open editor tabs are limited and to how many, copying both values in Init and
 * writing them back in UpdateSettings.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace
{
	[Utility.Service]
	public class TabLimitSetting : ITabLimitSetting
	{
		private const int TAB_LIMIT_COLUMN_WIDTH = 100;
		private bool enableTabLimit;
		private int tabLimit;

		public void CollectControls(IGroup group)
		{
			var editorPolicyGroupBox = group.FindOrCreateGroupBox(("Editor tabs closing policy"));

			editorPolicyGroupBox.AddLabel(("It is recommended to limit the number of open tabs to improve the performance of Studio Pro. The closing policy is not applied to tabs with unsaved changes."));

			// The checkbox and the number field go in separate columns of a table, each sized to
			// its content, with spacing added between them.
			var groupingTable = editorPolicyGroupBox.AddTable();

			groupingTable.AddColumn(ColumnWidth.SizeToContent).AddCheckBox(("Tab limit"))
				.Get(() => enableTabLimit)
				.Set(v => enableTabLimit = v);

			groupingTable.AddSpacing();

			// Accepts 1 up to int.MaxValue in steps of 1, so a limit of zero cannot be entered.
			// Editable receives the value enableTabLimit holds when the controls are built, so
			// Init must have run first for it to reflect the stored setting.
			groupingTable.AddColumn(ColumnWidth.SizeToContent).AddNumericUpDown(Localizations.NotI18n("Tab limit text"), 1, int.MaxValue, 1)
				.Get(() => tabLimit)
				.Set(v => tabLimit = v)
				.Editable(enableTabLimit)
				.ShowLabel(false)
				.Width(TAB_LIMIT_COLUMN_WIDTH);
		}

		public void Init(ModelerSettings settings)
		{
			enableTabLimit = settings.EnableTabLimit;
			tabLimit = settings.TabLimit;
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			settings.EnableTabLimit = enableTabLimit;
			settings.TabLimit = tabLimit;
		}
	}
}
