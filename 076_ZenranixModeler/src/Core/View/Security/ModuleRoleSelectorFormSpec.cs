/*
 * Lists a module's roles in sorted order with a checkbox each, starting checked for identifiers
 * found in initialSelection. Every checkbox edit and every check-all or uncheck-all callback
 * updates the row's flag and then passes the full set of checked identifiers to selectionSetter.
 * The caller therefore always receives a complete selection, never a change.
 * ModuleRoleSelectorFormSpec puts this part in a dialog. Unless told otherwise, editing is allowed
 * only for user modules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Proxies;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Proxies;
using Target = Zenranix.Modeler.UIFramework.Target;

namespace Zenranix.Modeler.Core.View.Security
{
    /// <summary>
    /// Dialog form for selecting module roles.
    /// </summary>
    public class ModuleRoleSelectorFormPart
    {
        /// <summary>
        /// Pairs a role with a changeable checked flag, so the grid can edit selection without
        /// touching the role.
        /// </summary>
        private class ModuleRoleViewModel
        {
            public ModuleRole ModuleRole { get; }

            public bool IsSelected { get; set; }

            public ModuleRoleViewModel(ModuleRole moduleRole, bool isSelected)
            {
                this.ModuleRole = moduleRole;
                this.IsSelected = isSelected;
            }
        }

        private readonly Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter;
        private readonly ICollection<ModuleRoleViewModel> moduleRoles;
        private readonly bool enabled;

        public ModuleRoleSelectorFormPart(
            IModule module,
            IEnumerable<ModuleRoleIdentifier> initialSelection,
            Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter,
            bool enabled)
        {
            this.selectionSetter = selectionSetter;
            this.enabled = enabled;
            // The list is built once here, so roles added to the module later do not appear. For
            // each role, Contains scans initialSelection.
            this.moduleRoles = module.ModuleSecurity.ModuleRolesSorted
                .Select(x => new ModuleRoleViewModel(x, initialSelection.Contains(x.Identifier)))
                .ToList();
        }

        public void CollectControls(IGroup grp, string name = "Module roles", bool showLabel = false)
        {
            // InitGrid() is called right away and returns the configuration action that the grid
            // runs.
            grp.AddGrid(name, () => this.moduleRoles, this.InitGrid(), 200)
                .Resizable()
                .Target(Target.SelectorDialog)
                .ShowLabel(showLabel);
        }

        private Action<IEtoGridConfig<ModuleRoleViewModel>> InitGrid()
        {
            return
                config =>
                {
                    config.ColumnHeadersVisible = false;
                    config.AutoSelectFirstRow = false;

                    config
                        .AddCheckBoxColumn("Selected", 30, (ModuleRoleViewModel item) => item.IsSelected)
                        .Set((item, selected) =>
                        {
                            item.IsSelected = selected;
                            this.UpdateSelection();
                        })
                        .Editable(_ => enabled)
                        .FixedWidth();
                    config
                        .AddTextColumn("Name", 9, (ModuleRoleViewModel model) => model.ModuleRole.Name);
                    config
                        .AddToolCheckAllButton(item =>
                            {
                                item.IsSelected = true;
                                this.UpdateSelection();
                            })
                        .Enabled(enabled);
                    config
                        .AddToolUncheckAllButton(item =>
                            {
                                item.IsSelected = false;
                                this.UpdateSelection();
                            })
                        .Enabled(enabled);
                };
        }

        private void UpdateSelection()
        {
            // The query is lazy: the setter sees the IsSelected values that exist when it
            // enumerates the result, not when it was called.
            this.selectionSetter(this.moduleRoles
                .Where(x => x.IsSelected)
                .Select(x => x.ModuleRole.Identifier));
        }
    }

    public class ModuleRoleSelectorFormSpec : DefaultFormSpec
    {
        private readonly ModuleRoleSelectorFormPart formPart;

        public ModuleRoleSelectorFormSpec(
            IModule module,
            IEnumerable<ModuleRoleIdentifier> initialSelection,
            Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter,
            bool? enabled = null)
        {
            // An explicit enabled value takes precedence. With null, only a UserModule is
            // editable; for example, passing false on a user module still disables it.
            var moduleEnabled = module.Type == ModuleType.UserModule;
            this.formPart = new ModuleRoleSelectorFormPart(module, initialSelection, selectionSetter, enabled ?? moduleEnabled);
        }

        public override LocalizableString Title => "Select Module Roles";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Uses the default grid name "Module roles" with its label hidden.
            this.formPart.CollectControls(grp);
        }
    }
}
