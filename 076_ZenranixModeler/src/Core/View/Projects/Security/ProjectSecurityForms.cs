/*
 * Builds the security editing UI for a project: a dialog that names a new user role and picks the
 * modules to get a matching module role, plus property sections for the administrator, anonymous
 * users and demo users. AdminProperties and AnonymousProperties each store a user role by name on
 * ProjectSecurity. They subscribe to the UserRoleProperties rename and delete events so that
 * stored name follows renames and is cleared to "" when the role is removed. DemoUserProperties
 * lists demo users in a grid and routes add, edit and delete through dialogs and the project
 * security object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.UIFramework;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Projects;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Projects.Security;

internal class AddUserRoleForm: DefaultFormSpec
{
	/// <summary>
	/// Every user module starts out checked, because modules is filled from the same module list as
	/// the available options.
	/// </summary>
	public AddUserRoleForm(ProjectSecurity projectSecurity, string initialName)
	{
		this.projectSecurity = projectSecurity;
		definedUserModules = projectSecurity.GetProject().GetOrderedModules(ModuleTypeFilter.UserModulesOnly).ToList();
		name = initialName;
		// ToList gives modules its own list, so checking or unchecking boxes never changes
		// definedUserModules, the set of options shown.
		modules = definedUserModules.ToList();
	}

	/// <summary>
	/// Trimmed on read, so "  Editor " becomes "Editor"; OnOKPressed validates the same trimmed
	/// value.
	/// </summary>
	public string SelectedName => name.Trim();

	public ReadOnlyList<IModule> SelectedModules => modules.ReadOnly();

	public override LocalizableString Title => "Add User Role";

	public override bool LabelsAboveEditControls => true;

	public override int Width => 367;

	public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
	{
		grp.AddLabel("Name");
		grp.AddTextBox("Name")
			.Get(() => name).Set(v => name = v)
			.ShowLabel(false);
		grp.AddLabel("Create module role in modules:");
		grp.AddCheckedListBox("Create module role in modules:", definedUserModules)
			.Height(401)
			.Get(() => modules).Set(v => modules = v.ToList())
			.ShowLabel(false);
	}

	/// <summary>
	/// Returns false when the name fails the user role name rules or clashes with an existing user
	/// role. It also returns false when any selected module already has a module role with the new
	/// name.
	/// </summary>
	public override bool OnOKPressed()
	{
		string newName = name.Trim();
		if (!NameUtil.CheckNewName(projectSecurity, UserRole.NameConfig, projectSecurity.GetUserRoleNames(), newName,
			    n => new UserRoleIdentifier(n)))
		{
			return false;
		}

		// The match uses exact string equality, so "Editor" and "editor" do not clash here.
		List<string> existingRoleModuleNames = SelectedModules
			.Where(m => m.ModuleSecurity.ModuleRoles.Any(r => r.Name == newName)).Select(m => m.Name).ToList();
		if (existingRoleModuleNames.Any())
		{
			// The plural form is chosen by the number of clashing modules, and every clashing
			// module name is listed in one message.
			DialogsServiceLocator.ObsoleteInstance.Error(Localizations.I18nPlural(
				"A module role named '{0}' already exists in the following module: {1}.",
				"A module role named '{0}' already exists in the following modules: {1}.",
				existingRoleModuleNames.Count, newName, existingRoleModuleNames.CommasAnd(" and ")));
			return false;
		}

		return true;
	}

	public override string? HelpPageName => "user-roles";

	private readonly ProjectSecurity projectSecurity;
	private readonly IList<IModule> definedUserModules;

	private IList<IModule> modules;
	private string name;
}

internal class AdminProperties
{
	public AdminProperties(ProjectSecurity componentSecurity, UserRoleProperties userRoleProperties)
	{
		this.componentSecurity = componentSecurity;
		// AdminPassword is held as a plain string. The form part works with SecureString, so each
		// read converts to SecureString and each write converts back.
		adminPasswordFormPart = new PasswordFormPart(new Pointer<SecureString>(() => componentSecurity.AdminPassword.ToSecureString(),
			v => componentSecurity.AdminPassword = v.ToUnsecuredString()));

		// These subscriptions keep AdminUserRoleName tied to the role it names when roles are
		// renamed or deleted elsewhere in the form.
		userRoleProperties.UserRoleRenamed += RenameUserRole;
		userRoleProperties.UserRoleDeleted += RemoveUserRole;
	}

	public void CollectProperties(IGroup properties)
	{
		properties.AddTextBox("User name")
			.Get(() => componentSecurity.AdminUserName)
			.Set(v => componentSecurity.AdminUserName = v)
			.Validate(() =>
			{
				Result result = NameUtil.IsValidName(ProjectSecurity.AdminNameConfig, componentSecurity.AdminUserName);
				return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
			});

		adminPasswordFormPart.CollectControls(properties, true);

		// The combo offers the current role names as values. The display text is the localized key
		// that FindKey returns for each value.
		KeyValueList<string> userRoleNames = KeyValueList.FromList(componentSecurity.UserRoles.Select(r => r.Name));
		IUIFrameworkComboBoxSpec<string> grp = properties.AddComboBox("User role", userRoleNames.Values, s => Localizations.I18n(userRoleNames.FindKey(s))).Get(() => componentSecurity.AdminUserRoleName)
			.Set(v => componentSecurity.AdminUserRoleName = v);
		grp.Validate(() =>
		{
			// An empty name means no role is chosen; RemoveUserRole also sets this value when the
			// chosen role is deleted.
			if (componentSecurity.AdminUserRoleName == "")
			{
				return Validation.FromString(ValidationType.Error, "Please select the administrator user role.");
			}

			return null;
		});
	}

	private void RenameUserRole(IUserRole userRole, string oldName, string newName)
	{
		// For example, if the admin role "Administrator" is renamed to "Admin", the stored name
		// becomes "Admin". Renames of any other role leave it unchanged.
		if (componentSecurity.AdminUserRoleName == oldName)
		{
			componentSecurity.AdminUserRoleName = newName;
		}
	}

	private void RemoveUserRole(IUserRole userRole)
	{
		if (componentSecurity.AdminUserRoleName == userRole.Name)
		{
			// The name is cleared rather than reassigned, so the validation above reports the
			// missing role.
			componentSecurity.AdminUserRoleName = "";
		}
	}

	private readonly PasswordFormPart adminPasswordFormPart;
	
	private readonly ProjectSecurity componentSecurity;
}

internal class AnonymousProperties
{
	public AnonymousProperties(ProjectSecurity security, UserRoleProperties userRoleProperties)
	{
		this.security = security;

		userRoleProperties.UserRoleRenamed += RenameUserRole;
		userRoleProperties.UserRoleDeleted += RemoveUserRole;
	}

	public void CollectProperties(IGroup properties)
	{
		properties.AddRadioButtonsBool("Allow anonymous users")
			.Get(() => security.EnableGuestAccess).Set(v => security.EnableGuestAccess = v);
		properties.AddLabel("If anonymous users is enabled, signing in is not necessary.")
			.IndentControlMargin();

		KeyValueList<string> userRoleNames = KeyValueList.FromList(security.UserRoles.Select(r => r.Name));
		IUIFrameworkComboBoxSpec<string> dp = properties.AddComboBox("Anonymous user role", userRoleNames.Values, s => Localizations.I18n(userRoleNames.FindKey(s)));
		dp.Get(() => security.GuestUserRoleName).Set(v => security.GuestUserRoleName = v)
			.Editable(security.EnableGuestAccess)
			.Validate(() =>
			{
				// An empty role is only an error while guest access is on; with it off, the field
				// may stay blank.
				if (security.EnableGuestAccess && security.GuestUserRoleName == "")
				{
					return Validation.FromString(ValidationType.Error, "Please select the user role for anonymous users.");
				}

				return null;
			});
	}

	private void RenameUserRole(IUserRole userRole, string oldName, string newName)
	{
		if (security.GuestUserRoleName == oldName)
		{
			security.GuestUserRoleName = newName;
		}
	}

	private void RemoveUserRole(IUserRole userRole)
	{
		if (security.GuestUserRoleName == userRole.Name)
		{
			security.GuestUserRoleName = "";
		}
	}

	private readonly ProjectSecurity security;
}

public class DemoUserProperties
{
	public void CollectProperties(IGroup grp)
	{
		grp.AddRadioButtonsBool("Enable demo users")
			.Get(() => projectSecurity.EnableDemoUsers).Set(b => projectSecurity.EnableDemoUsers = b)
			.Tag(EnableDemoUsersObject);

		grp.AddLabel("Demo users are only available when running locally or in a Free App.");

		// The grid reads DemoUsersInternal through a delegate, so it shows the current collection.
		// Its editability uses EnableDemoUsers as of collection time.
		grp.AddGrid("Demo users", () => projectSecurity.DemoUsersInternal, InitDemoUsersGrid, height: 351)
			.Editable(projectSecurity.EnableDemoUsers)
			.SetResizable();
	}

	private void InitDemoUsersGrid(IEtoGridConfig<IDemoUserInternal> config)
	{
		config.AddTextColumn("User name", 1, u => u.UserName).Sort(ascending: true);
		// Users with no entity show a blank cell.
		config.AddTextColumn("Entity", 1, u => u.EntityId == null ? "" : u.EntityId.Name);
		// The roles column gets twice the width weight of the other columns and wraps its
		// comma-separated names.
		config.AddTextColumn("User roles", 2, u => u.UserRoleIds.Select(r => r.Name).CommaSeparated()).WrapContents(wrap: true);

		config.AddToolNewButton(AddDemoUser);
		config.AddToolEditButton(EditDemoUser);
		config.AddToolDeleteButton(DeleteDemoUser);
	}

	private IDemoUserInternal? AddDemoUser()
	{
		// New demo users default to the system user entity and get a password generated under the
		// project's password policy.
		var demoUser = new DemoUser(projectSecurity)
		{
			EntityId = SystemModule.UserId,
			Password = passwordGenerator.Generate(projectSecurity.PasswordPolicySettings)
		};

		// The user is added to the project only after the dialog is confirmed; on cancel, null is
		// returned and nothing is added.
		if (!DialogUtils.ObsoleteShowEtoDialog(new EditDemoUserDialog(clipboard, projectSecurity.UserRoles, demoUser, DemoUserDialogMode.Add, DemoUser.GetMaxUserNameLength(projectSecurity))))
		{
			return null;
		}

		projectSecurity.Add(demoUser);
		return demoUser;
	}

	private void EditDemoUser(IDemoUserInternal demoUser)
	{
		// Edits run inside a transaction labelled "Change demo user" on projectSecurity.
		FormSpecUtil.ObsoleteShowEtoDialogInTransaction(new EditDemoUserDialog(clipboard, projectSecurity.UserRoles, demoUser, DemoUserDialogMode.Edit, DemoUser.GetMaxUserNameLength(projectSecurity)),
			projectSecurity, "Change demo user");
	}

	private void DeleteDemoUser(IDemoUserInternal demoUser)
	{
		// Removal happens at once, and this method asks for no confirmation.
		projectSecurity.Remove(demoUser);
	}
	public static readonly object EnableDemoUsersObject = new();

	internal DemoUserProperties(IProjectSecurityInternal projectSecurity, IPasswordGenerator passwordGenerator,
		IClipboard clipboard)
	{
		this.projectSecurity = projectSecurity;
		this.passwordGenerator = passwordGenerator;
		this.clipboard = clipboard;
	}

	private readonly IClipboard clipboard;
	private readonly IPasswordGenerator passwordGenerator;
	private readonly IProjectSecurityInternal projectSecurity;
}
