using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// Is a form of a module role. I.e. states how it can be edited.
	/// </summary>
	public class ModuleRoleForm : OldDocumentObjectForm<ModuleRole>
	{
		private readonly bool isNew;
		/// <summary>
		/// Edits are held locally and applied only in BeforeCommit, so cancelling leaves the role's
		/// name untouched.
		/// </summary>
		private string name;

		private ModuleRoleForm(ModuleRole moduleRole, bool isNew) : base(moduleRole)
		{
			this.isNew = isNew;
			name = moduleRole.Name;
		}

		/// <summary>
		/// Show either the form for creating a new role or edinting an existing role
		/// </summary>
		/// <param name="moduleRole">the module role to edit or to create</param>
		/// <param name="_isNew">if the module role to edit or to create</param>
		/// <returns></returns>
		public static bool Show(ModuleRole moduleRole, bool _isNew)
		{
			var title = _isNew ? "New Module Role" : "Edit Module Role";
			// Runs in a transaction on the module role, so the Description edits made through the
			// form are grouped under "edit module role".
			return new FormSpecFromFormObjectAndConfig(new ModuleRoleForm(moduleRole, _isNew), title, new PropertiesFormConfig { HelpPageName = moduleRole.GetHelpPageName() }).ShowDialogInTransaction(moduleRole, "edit module role");
		}

		public override void CollectControls(FormSpec form)
		{
			
			form.AddTextBox("Name").Get(() => name).Set(v => name = v).Validate(ValidateName);
			form.AddMultilineTextBox("Documentation", 5).Get(() => Element.Description).Set(v => Element.Description = v);
		}

		private Validation ValidateName()
		{
			var existingNames = Element.Container.ModuleRoles.Select(r => r.Name);
			// A new role is checked against all names; a rename passes the current name,
			// presumably so keeping it is not a clash.
			var result = isNew ? 
				NameUtil.ValidateNewName(name, ModuleRole.NameConfig, existingNames) : 
				NameUtil.ValidateRename(Element.Name, name, ModuleRole.NameConfig, existingNames);

			if (result.Failed) 
				return Validation.FromResult(ValidationType.Error, result);

			return null;
		}

		public override bool BeforeCommit()
		{
			// Renames without undo or identifier propagation; callers are expected to update
			// references through the RenameModuleRole path.
			Element.UnsafeRename(name);
			return true;
		}
	}

}
