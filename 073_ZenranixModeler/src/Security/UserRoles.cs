/*
 * Declares the security contracts for users and roles, mostly as public/internal pairs. Each
 * public interface, IDemoUser or IUserRole, exposes getters and enumerables. Its internal
 * counterpart adds setters, settable lists and mutation methods for code inside the assembly.
 * Other contracts cover secured documents and elements, which hold lists of allowed module-role
 * identifiers, and plugins that add tab pages to the module-security form and are told when module
 * roles are renamed, duplicated, added or deleted. There are also a password generator driven by
 * PasswordPolicySettings and a random byte source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	internal enum DemoUserDialogMode
	{
		Add,
		Edit
	}

	/// <summary>
	/// A read-only demo user owned by an IProjectSecurity; it refers to its roles by
	/// UserRoleIdentifier, not by role object.
	/// </summary>
	public interface IDemoUser : IDocumentObject<IProjectSecurity>
	{
		string UserName { get; }
		string Password { get; }
		IList<UserRoleIdentifier> UserRoleIds { get; }
	}

	/// <summary>
	/// Redeclares UserName and Password with setters and adds EntityId; the ModelInterface
	/// attribute names Security and DemoUser.
	/// </summary>
	[ModelInterface("Security", "DemoUser")]
	internal interface IDemoUserInternal : IDemoUser
	{
		string UserName { get; set; }
		string Password { get; set; }
		EntityIdentifier EntityId { get; set; }
	}

	public interface IModuleRoleSelectorDocument : ISecuredDocument, ISecuredElement, INamedDocument
	{
		/// <summary>
		/// Takes identifiers, not role objects, as the new set of allowed module roles.
		/// </summary>
		void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds);
	}

	public interface IModuleSecurityFormTabPage
	{
		void CollectControls(TabPageSpec tabControl, bool editable);

		/// <summary>
		/// Rename role where given.
		/// </summary>
		/// <param name="oldModuleRoleIdentifier">Original name</param>
		/// <param name="identifier">Modified name</param>
		void RenameModuleRole(ModuleRoleIdentifier oldModuleRoleIdentifier, ModuleRoleIdentifier identifier);
		/// <summary>
		/// Gets both the source role and its copy, so the tab page can carry the source's settings
		/// over to the new role.
		/// </summary>
		void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole);
		void DeleteModuleRole(ModuleRole role);
		void AddModuleRole(ModuleRole role);

		void Shown();
	}

	/// <summary>
	/// A module-security plugin. Show decides per module and security level, Weight is a float, and
	/// CreateTabPage builds the page for a ModuleSecurity.
	/// </summary>
	[RegisterAll]
	public interface IModuleSecurityPlugin
	{
		string Name { get; }
		float Weight { get; }

		bool Show(IModule module, SecurityLevel securityLevel);
		IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity);
		/// <summary>
		/// IsConfigured gets a HashSet of public identifiers as well as the module.
		/// </summary>
		bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds);
	}

	public interface IPasswordGenerator
	{
		/// <summary>
		/// The settings argument is marked NotNull and must be given.
		/// </summary>
		string Generate([NotNull] PasswordPolicySettings settings);
	}

	public interface IRandomByteGenerator
	{
		/// <summary>
		/// Returns void, so the bytes come back in the array that the caller passes in.
		/// </summary>
		void GetBytes(byte[] data);
	}

	/// <summary>
	/// The list is returned as an IList, so the allowed module roles can be changed in place.
	/// </summary>
	public interface ISecuredElement : IDocumentObject
	{
		IList<ModuleRoleIdentifier> AllowedRoleIds { get; }
	}

	/// <summary>
	/// A user role: a named, identifiable object owned by an IProjectSecurity, with a Guid and the
	/// module roles it bundles.
	/// </summary>
	public interface IUserRole : IDocumentObject<IProjectSecurity>, IIdentifiable, INamedObject
	{
		IEnumerable<ModuleRoleIdentifier> ModuleRoleIds { get; }
		UserRoleIdentifier Identifier { get; }
		bool CheckSecurity { get; }

		/// <summary>
		/// Access is checked against an ISecuredDocument, which carries its own AllowedRoleIds.
		/// </summary>
		bool HasAccessTo(ISecuredDocument secObj);

		Guid Guid { get; }

		IEnumerable<UserRoleIdentifier> RuntimeManageableRoles { get; }

		bool GetIsSystemAdministrator();
	}

	internal interface IUserRoleInternal : IUserRole
	{
		/// <summary>
		/// DbModuleRoleIds is a mutable list, while the public ModuleRoleIds is only an enumerable.
		/// </summary>
		IList<ModuleRoleIdentifier> DbModuleRoleIds { get; }

		string Description { get; set; }

		bool ManageAllRoles { get; set; }

		bool CheckSecurity { get; set; }

		IEnumerable<IUserRole> ManageableRoles { get; }
		bool ManageUsersWithoutRoles { get; set; }

		void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds);
		void SetManageableRoleNames(IEnumerable<UserRoleIdentifier> newManageableRoleNames);
		/// <summary>
		/// Rename goes through an IRenamer, while ObsoleteRename does the rename without one; both
		/// take an ActionMode and return a bool.
		/// </summary>
		bool Rename(Zenranix.Modeler.Operations.IRenamer renamer, ActionMode mode, string newName);
		bool ObsoleteRename(ActionMode mode, string newName);
		void AddModuleRole(ModuleRole moduleRole);
		void RemoveModuleRole(ModuleRole moduleRole);
	}
}
