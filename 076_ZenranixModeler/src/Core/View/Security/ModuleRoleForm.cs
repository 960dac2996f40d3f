/*
 * Dialog for creating a module role or editing one, with a name box and a documentation box. The
 * name is edited in a local copy and checked against the names of all roles in the same container.
 * A new role and a rename are checked under different rules. The name is applied only when OK is
 * pressed. Show runs the dialog in a transaction labelled for editing a module role.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Security
{
    public class ModuleRoleForm : DocumentObjectForm<ModuleRole>
    {
        private readonly bool isNew;
        private string name;

        private ModuleRoleForm(ModuleRole moduleRole, bool isNew) : base(moduleRole)
        {
            this.isNew = isNew;
            name = moduleRole.Name;
        }

        public override LocalizableString Title => isNew ? "New Module Role" : "Edit Module Role";

        /// <summary>
        /// The constructor is private, so callers go through Show. The bool returned comes from the
        /// transaction helper.
        /// </summary>
        public static bool Show(ModuleRole moduleRole, bool _isNew) => FormSpecUtil.ObsoleteShowEtoDialogInTransaction(new ModuleRoleForm(moduleRole, _isNew), moduleRole, "edit module role");

        public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
        {
            form.AddTextBox("Name").Get(() => name).Set(v => name = v).Validate(ValidateName);
            form.AddMultilineTextBox("Documentation", 5).Get(() => Element.Description).Set(v => Element.Description = v);
        }

        private Validation ValidateName()
        {
            var existingNames = Element.Container.ModuleRoles.Select(r => r.Name);
            // A new role's name is checked as a fresh name. An existing role's name is checked as
            // a rename from its current Name.
            Result result = isNew
                ? NameUtil.ValidateNewName(name, ModuleRole.NameConfig, existingNames)
                : NameUtil.ValidateRename(Element.Name, name, ModuleRole.NameConfig, existingNames);
            // Returning null marks the name as valid. A failed Result becomes an error-level
            // validation.
            return result.Failed ? Validation.FromResult(ValidationType.Error, result) : null;
        }

        public override bool OnOKPressed()
        {
            // Documentation has already been written straight to the role. Only the name waits
            // until OK, and it is applied here.
            Element.UnsafeRename(name);
            return true;
        }
    }
}
