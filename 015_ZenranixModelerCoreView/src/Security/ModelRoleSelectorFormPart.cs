/*
 * Shows a module's roles as a checklist grid and reports the checked set through a callback
 * supplied by the caller. The row models are built once in the constructor from the module's
 * sorted roles, and each row is marked as checked when its identifier is in the initial selection.
 * Every checkbox change, and each row the check-all or uncheck-all tools touch, calls
 * UpdateSelection. That method passes the full current set of checked identifiers, not just the
 * change. The initial selection itself is not reported until the first change.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Security
{
	public class ModelRoleSelectorFormPart
	{
		private readonly IReadOnlyCollection<ModuleRoleViewModel> moduleRoles;
		private readonly bool enabled;
		private readonly System.Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter;

		public ModelRoleSelectorFormPart(IModule module, IEnumerable<ModuleRoleIdentifier> initialSelection, System.Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter, bool enabled)
		{
			this.selectionSetter = selectionSetter;
			this.enabled = enabled;

			moduleRoles = module.ModuleSecurity.ModuleRolesSorted.Select(x => new ModuleRoleViewModel(x, initialSelection.Contains(x.Identifier))).ToList();
		}

		public void CollectControls(IGroup grp, IUIFrameworkForm uiFrameworkForm)
		{
			grp.AddGrid("Module roles", () => moduleRoles, InitGrid(uiFrameworkForm), 200);
		}

		private System.Action<IEtoGridConfig<ModuleRoleViewModel>> InitGrid(IUIFrameworkForm uiFrameworkForm)
		{
			return config =>
			{
				config.ColumnHeadersVisible = false;
				// The checkbox edits and both tool buttons follow enabled. When it is false, the
				// roles can be viewed but not changed.
				config
					.AddCheckBoxColumn("Selected", 30, item => item.IsSelected)
						.Set((item, selected) =>
						{
							item.IsSelected = selected;
							UpdateSelection();
						})
						.Editable(_ => enabled)
						.FixedWidth();
				config
					.AddTextColumn("Name", 9, model => model.ModuleRole.Name);
				config
					.AddToolCheckAllButton(item =>
					{
						item.IsSelected = true;
						UpdateSelection();
					})
					.Enabled(enabled);
				config
					.AddToolUncheckAllButton(item =>
					{
						item.IsSelected = false;
						UpdateSelection();
					})
					.Enabled(enabled);
			};
		}

		private void UpdateSelection()
		{
			// The LINQ sequence is lazy over the row models, so a setter that stores it without
			// evaluating it will see later checkbox changes.
			selectionSetter(moduleRoles.Where(x => x.IsSelected).Select(x => x.ModuleRole.Identifier));
		}

		private class ModuleRoleViewModel
		{
			public ModuleRoleViewModel(ModuleRole moduleRole, bool isSelected)
			{
				ModuleRole = moduleRole;
				IsSelected = isSelected;
			}

			public ModuleRole ModuleRole { get; }
			public bool IsSelected { get; set; }
		}
	}
}
