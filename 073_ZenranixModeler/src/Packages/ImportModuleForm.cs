/*
 * Form spec for importing a module into a project, either as a new module or as a replacement for
 * an existing one. The constructor picks the initial action: Replace with the same-named module
 * preselected if one exists, otherwise Add. Add mode uses a free name made by appending _2, _3 and
 * so on. The controls shown depend on the action at the time they are collected. NewModuleName and
 * ModuleToReplace report the outcome for the chosen action.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Packages
{
    public class ImportModuleForm : DefaultFormSpec
    {
        private readonly IProject project;
        private readonly string nameOfModuleToImport;

        /// <summary>
        /// Placeholder listed first in the replace combo box. Validation compares against it by
        /// reference to detect that no real module was chosen.
        /// </summary>
        private static readonly Module NO_MODULE = new Module(null, "(Select a module to replace)");

        private ImportModuleAction action;
        private string newModuleName;
        private IModule moduleToReplace;

        public ImportModuleForm(IProject project, string nameOfModuleToImport)
        {
            this.project = project;
            this.nameOfModuleToImport = nameOfModuleToImport;

            var existing = project.GetModules().FirstOrDefault(m => m.Name == nameOfModuleToImport);
            // A name clash switches the initial action to Replace and preselects the clashing
            // module; without one, the placeholder is kept as the replace choice.
            this.action = existing is null ? ImportModuleAction.Add : ImportModuleAction.Replace;
            this.newModuleName = GetNewModuleName(project, nameOfModuleToImport);
            this.moduleToReplace = existing ?? NO_MODULE;
        }

        /// <summary>
        /// In Replace mode the resulting name is the replaced module's own name, so the typed new
        /// name only matters for Add.
        /// </summary>
        public string NewModuleName => this.action == ImportModuleAction.Add ? this.newModuleName : this.moduleToReplace.Name;

        /// <summary>
        /// Null in Add mode, so callers can tell from this property alone whether a module is being
        /// replaced.
        /// </summary>
        public IModule ModuleToReplace => this.action == ImportModuleAction.Replace ? this.moduleToReplace : null;

        public override string Title => "Import Module";

        public override int Width => 512;

        public override string OkButtonCaption => "Import";

        /// <summary>
        /// Appends an increasing suffix until the name is unused. For example, if "Foo" and "Foo_2"
        /// exist, importing "Foo" tries Foo, then Foo_2, and returns Foo_3. The post-increment
        /// makes 2 the first suffix.
        /// </summary>
        private static string GetNewModuleName(IProject project, string oldModuleName)
        {
            var newName = oldModuleName;
            int i = 2;
            while (project.GetModules().Any(m => m.Name == newName))
            {
                newName = oldModuleName + "_" + i++;
            }
            return newName;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var module = grp.AddGroupBox("Module");
            module.AddTextBox("Name")
                .Get(() => this.nameOfModuleToImport);

            var where = grp.AddGroupBox("Where");
            where.AddLabel("IMPORTANT: If you replace a module with a new version, existing user data will be retained based on the names of entities, attributes and associations. If you delete a module and then add a newer version of it, all user data will be lost.");
            where.AddRadioButtonsEnum<ImportModuleAction>("Action").Get(() => this.action).Set(v => this.action = v);
            // The new-name box is added only when Add is the action and the original name already
            // exists in the project.
            if (this.action == ImportModuleAction.Add && project.GetModules().Any(m => m.Name == nameOfModuleToImport))
            {
                where.AddLabel("A module with this name already exists in the project. Please enter a new name for the module.");
                where.AddTextBox("New name").Get(() => this.newModuleName).Set(v => this.newModuleName = v);
            }
            if (this.action == ImportModuleAction.Replace)
            {
                // The placeholder heads the list, so a fresh Replace selection starts on it until
                // a real module is picked.
                var modules = new[] { NO_MODULE }.Concat(project.GetModules());
                where.AddComboBox("Module to replace", modules, m => m.Name)
                    .Get(() => this.moduleToReplace)
                    .Set(v => this.moduleToReplace = v)
                    .Validate(() => this.moduleToReplace == NO_MODULE ? Validation.BlockingError("Please select a module to replace.") : null);
            }
        }

        /// <summary>
        /// Validates the stored Add-mode name against the names of system, app store and user
        /// modules, and returns the outcome of that check.
        /// </summary>
        public override bool OnOKPressed()
        {
            return NameUtil.CheckNewName(
                this.project,
                Module.NameConfig,
                this.project.GetModules(ModuleCategory.SystemAndAppStoreAndUser).Select(m => m.Name),
                this.newModuleName);
        }
    }
}
