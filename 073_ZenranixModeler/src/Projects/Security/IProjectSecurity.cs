/*
 * Declares the project security document in two parts. The public side gives the security level
 * with a change event, the check flag and strict modes, and user roles with lookup by name. It
 * also gives the admin user details, access rule containers for file documents and images, demo
 * user and guest settings, and password policy. The internal side can also add and remove demo
 * users. ComputeAllowedUserRoles maps module role ids to user role identifiers. The SecurityLevel
 * enum sits here as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;


namespace Zenranix.Modeler.Projects.Security
{
    public interface IProjectSecurity : IDocument, Undo.IUndoManagerProvider
    {
        event Action<SecurityLevel> CheckSecurityLevelChanged;

        SecurityLevel SecurityLevel { get; set; }
        bool CheckSecurity { get; }

        bool StrictPageUrlCheck { get; set; }
        bool StrictMode { get; set; }
        IEnumerable<IUserRole> UserRoles { get; }
        /// <summary>
        /// Returns a list rather than a single role, so a caller handles zero or several matches
        /// for one name.
        /// </summary>
        IList<IUserRole> UserRolesByName(string name);
        IList<string> GetUserRoleNames();

        bool IsSsoEnabled { get; }

        // Admin user properties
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
        /// Redeclares the read-only public EnableDemoUsers with a setter, so it is written through
        /// this internal interface.
        /// </summary>
        new bool EnableDemoUsers { get; set; }
        IEnumerable<IDemoUserInternal> DemoUsersInternal { get; }
        void Add(DemoUser demoUser);
        void Remove(IDemoUserInternal demoUser);
    }


    /// <summary>
    /// Values go from least to most checking, and the Description labels are what a user sees, e.g.
    /// CheckEverything shows as Production.
    /// </summary>
    public enum SecurityLevel
    {
        [Description("Off")]
        CheckNothing,
        [Description("Prototype / demo")]
        CheckFormsAndMicroflows,
        [Description("Production")]
        CheckEverything
    }
}
