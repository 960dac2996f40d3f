/*
 * Describes the dialog for adding a user role: a name and the modules in which a module role of
 * the same name should be created. The candidate modules are the editable app store and user
 * modules, and all of them start checked. The controls write straight into the name and modules
 * fields. OnOKPressed validates those fields, and callers read the result through SelectedName and
 * SelectedModules.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	internal class AddUserRoleForm : DefaultFormSpec
	{
		private readonly ProjectSecurity projectSecurity;
		private readonly IList<IModule> definedUserModules;
		private IList<IModule> modules;
		private string name;

		public AddUserRoleForm(ProjectSecurity projectSecurity, string initialName)
		{
			this.projectSecurity = projectSecurity;
			// The module list is taken once at construction, so the choices stay fixed while the
			// dialog is open.
			this.definedUserModules = projectSecurity.GetProject().GetModules(ModuleCategory.AppStoreAndUser).Where(m => m.IsEditable).ToList();
			this.name = initialName;
			// A separate list, so checking and unchecking never changes definedUserModules.
			this.modules = new List<IModule>(definedUserModules);
		}

		/// <summary>
		/// Trimmed the same way as in OnOKPressed, so "  Admin " is validated and returned as
		/// "Admin".
		/// </summary>
		public string SelectedName => name.Trim();
		public ReadOnlyList<IModule> SelectedModules => modules.ReadOnly();

		public override string Title => "Add User Role";
		public override bool LabelsAboveEditControls => true;
		public override int Width => 367;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("Name", required: true) //
				.Get(() => name)
				.Set(v => name = v);

			grp.AddCheckedListBox("Create module role in modules:", definedUserModules)
				.Height(401)
				.Resizable(true)
				.Get(() => modules)
				.Set(v => modules = v.ToList());
		}

		public override bool OnOKPressed()
		{
			string newName = name.Trim();

			// A false result rejects the OK press when the trimmed name fails the user-role naming
			// rules or is already used by a user role.
			if (!NameUtil.CheckNewName(projectSecurity, UserRole.NameConfig, projectSecurity.GetUserRoleNames(), newName,
					name => new UserRoleIdentifier(name)))
				return false;

			// Only checked modules are searched, and the match is exact on the trimmed name.
			List<string> existingModules = SelectedModules.Where(m => m.ModuleSecurity.ModuleRoles.Any(r => r.Name == newName)).Select(m => m.Name).ToList();
			if (existingModules.Any())
			{
				Dialogs.Error("A module role named '" + newName + "' already exists in the following module(s): " + StringUtil.CommasAnd(existingModules) + ".");
				return false;
			}
			else
				return true;
		}
	}
}
