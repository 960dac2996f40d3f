/*
 * Form spec for the import-module dialog. It decides whether an incoming module is added as new or
 * replaces an existing user module, and it exposes the resulting name and target. The constructor
 * preselects Replace when a user module already has the imported name, otherwise Add, and it
 * precomputes a name that does not collide with existing modules. CollectControls binds the
 * controls to the private fields through getter and setter lambdas. After the dialog, callers read
 * NewModuleName and ModuleToReplace, whose values depend on the chosen action.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Projects.Modules
{
    public class ImportModuleForm : DefaultFormSpec
    {
        /// <summary>
        /// Placeholder listed first in the combo box. While it is selected, a blocking validation
        /// error is raised. It also fills moduleToReplace when no module matches, so that field is
        /// never null.
        /// </summary>
        private static readonly Module NO_MODULE = new Module(null, "(Select a module to replace)");

        private readonly IProject project;
        private readonly string nameOfModuleToImport;

        private ImportModuleAction action;
        private string newModuleName;
        private IModule moduleToReplace;

        public ImportModuleForm(IProject project, string nameOfModuleToImport)
        {
            this.project = project;
            this.nameOfModuleToImport = nameOfModuleToImport;
            // Only user modules trigger automatic Replace; a non-user module with the same name
            // leaves the action at Add.
            IModule moduleToReplace = project.GetModules(ModuleTypeFilter.OnlyUserModules).FirstOrDefault(m => m.Name == nameOfModuleToImport);
            this.action = (moduleToReplace == null) ? ImportModuleAction.Add : ImportModuleAction.Replace;
            // Computed even when Replace is preselected, so a free name is ready if the user
            // switches to Add.
            this.newModuleName = GetNewModuleName(project, nameOfModuleToImport);
            this.moduleToReplace = moduleToReplace ?? NO_MODULE;
        }

        /// <summary>
        /// Replace keeps the replaced module's name; Add returns the possibly edited new name.
        /// </summary>
        public string NewModuleName => (action == ImportModuleAction.Replace) ? moduleToReplace.Name : newModuleName;

        /// <summary>
        /// Returns null for Add, so the placeholder never reaches callers through this property.
        /// </summary>
        public IModule ModuleToReplace => (action == ImportModuleAction.Replace) ? moduleToReplace : null;

        public override LocalizableString Title => "Import Module";

        public override int Width => 512;

        public override LocalizableString OkButtonCaption => "Import";

        private static string GetNewModuleName(IProject project, string oldModuleName)
        {
            string moduleName = oldModuleName;

            // Suffixes start at 2: if "Foo" is taken the result is "Foo_2", then "Foo_3" and so
            // on. Every module is checked, not only user modules.
            int i = 2;
            while (project.GetModules().Any(m => m.Name == moduleName))
                moduleName = oldModuleName + "_" + i++;

            return moduleName;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The name box has only a getter, so it shows the imported name but stores no edits.
            grp.AddGroupBox("Module").AddTextBox("Name", isEditable: true).Get(() => nameOfModuleToImport);

            IGroup group = grp.AddGroupBox("Where");
            group.AddLabel("IMPORTANT: If you replace a module with a new version, existing user data will be retained based on the names of entities, attributes, associations, microflows, workflows and workflow activities. If you delete a module and then add a newer version of it, all user data will be lost.");
            group.AddRadioButtonsEnum<ImportModuleAction>("Action")
                .Get(() => action)
                .Set(v => action = v);

            // The new-name box appears only for Add when the imported name clashes with a module
            // of any type.
            if (action == ImportModuleAction.Add && project.GetModules().Any(m => m.Name == nameOfModuleToImport))
            {
                group.AddLabel("A module with this name already exists in the project. Please enter a new name for the module.");
                group.AddTextBox("New name", isEditable: true)
                    .Get(() => newModuleName)
                    .Set(v => newModuleName = v);
            }

            if (action == ImportModuleAction.Replace)
            {
                // The placeholder comes first, followed by user modules in the order
                // GetOrderedModules returns.
                IEnumerable<IModule> modulesOrderedByDependencyDepth = new[] { NO_MODULE }.Concat<IModule>(project.GetOrderedModules(ModuleTypeFilter.OnlyUserModules));
                group.AddComboBox("Module to replace", modulesOrderedByDependencyDepth, m => m.Name)
                    .Get(() => moduleToReplace)
                    .Set(v => moduleToReplace = v)
                    .Validate(() => (moduleToReplace == NO_MODULE) ? Validation.BlockingError("Please select a module to replace.") : null);
            }
        }

        public override bool OnOKPressed()
        {
            // Passes every module name in the project as the existing names and returns
            // CheckNewName's result unchanged.
            return NameUtil.CheckNewName(project, Module.NameConfig, project.GetModules().Select(m => m.Name), newModuleName, null);
        }
    }
}
