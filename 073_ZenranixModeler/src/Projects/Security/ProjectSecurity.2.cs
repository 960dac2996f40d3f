/*
 * Defines the security document of a project as a public, mostly read-only view, an internal
 * extension for editing demo users, and the SecurityLevel enum that the view exposes. Code outside
 * the assembly reads roles, admin and guest settings, the password policy and the file and image
 * access-rule containers. Code inside the assembly uses IProjectSecurityInternal to add or remove
 * demo users and to switch EnableDemoUsers, which the public interface only lets callers read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using ServiceStack.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Common;
using Zenranix.Modeler.Documents;
using Zenranix.Utilities;
using Zenranix.Modeler.Shared;
using Zenranix.Modeler.Security;
using Zenranix.ModelSDK.Extensions;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects.Security
{
	public interface IProjectSecurity : IDocument, IStorageUnit, IStorageObject, IDocumentObject, IUndoManagerProvider, IHelpPageNameProvider, IHasContext, IElement
	{
		event Action<PasswordPolicySettings> PasswordPolicyChanged;
		SecurityLevel SecurityLevel { get; set; }
		bool CheckSecurity { get; }
		IEnumerable<IUserRole> UserRoles { get; }
		/// <summary>
		/// The result is a list, not a single role, so a caller must handle zero, one or several
		/// roles for one name.
		/// </summary>
		IList<IUserRole> UserRolesByName(string name);
		IList<string> GetUserRoleNames();
		bool IsSsoEnabled { get; }
		string AdminUserName { get; }
		string AdminUserRoleName { get; }
		string AdminPassword { get; set; }
		IAccessRuleContainer FileDocumentAccess { get; }
		IAccessRuleContainer ImageAccess { get; }
		bool EnableDemoUsers { get; }
		IEnumerable<IDemoUser> DemoUsers { get; }
		bool EnableGuestAccess { get; }
		PasswordPolicySettings PasswordPolicySettings { get; }
		string GuestUserRoleName { get; }
		void ApplyAccessRules();
		IList<UserRoleIdentifier> ComputeAllowedUserRoles(IEnumerable<ModuleRoleIdentifier> moduleRoleIds);
	}

	internal interface IProjectSecurityInternal : IProjectSecurity
	{
		/// <summary>
		/// Gives demo users as IDemoUserInternal, whose UserName, Password and EntityId can be set,
		/// unlike the read-only IDemoUser items in DemoUsers.
		/// </summary>
		new IEnumerable<IDemoUserInternal> DemoUsersInternal { get; }
		/// <summary>
		/// Add takes the concrete DemoUser class, while Remove accepts any IDemoUserInternal, so
		/// adding needs a real instance.
		/// </summary>
		void Add(DemoUser demoUser);
		void Remove(IDemoUserInternal demoUser);
		/// <summary>
		/// Redeclares EnableDemoUsers with a setter, hiding the get-only member of
		/// IProjectSecurity; code that holds only the public interface cannot change it.
		/// </summary>
		new bool EnableDemoUsers { get; set; }
	}

	/// <summary>
	/// The values are set explicitly to 0, 1 and 2 and run from no checks to full checks, so
	/// default(SecurityLevel) is CheckNothing, labelled "Off".
	/// </summary>
	public enum SecurityLevel
	{
		[Description("Off")]
		CheckNothing = 0,
		[Description("Prototype / demo")]
		CheckFormsAndMicroflows = 1,
		[Description("Production")]
		CheckEverything = 2
	}
}
