/*
 * State for fixing an unused member access rule. The constructor stores the entity, the updated
 * member rights, the member access entry and the user role whose module roles are restricted. A
 * location qualifies when it is a document location on an attribute or an association.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage.Operations;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Security
{
    public partial class UnusedAccessRuleFixer : FixerBase, IBestPracticeBotFixer
    {
        private IEntity Entity { get; }
        private MemberAccessRights UpdatedMemberAccessRights { get; }
        private MemberAccess MemberAccess { get; }
        private IUserRole RestrictForUserRole { get; }

        public UnusedAccessRuleFixer(
            IEntity entity,
            MemberAccessRights updatedMemberAccessRights,
            MemberAccess memberAccess,
            IUserRole restrictForUserRole)
        {
            Entity = entity;
            UpdatedMemberAccessRights = updatedMemberAccessRights;
            MemberAccess = memberAccess;
            RestrictForUserRole = restrictForUserRole;
        }

        /// <summary>
        /// A new cloner is created for each fixer instance from the storage type cache.
        /// </summary>
        private readonly Cloner cloner = new Cloner(Storage.Database.TypeCache);

        protected override bool CanFix(ILocation location)
        {
            return location is DocumentLocation { Object: Attr or Association };
        }

        public Option<bool> UserFixChoice { get; set; }

        public string Description => "Maia: Delete unused access rule";
        public string ShortDescription => "Fix";
        public Option<string> UserOptionMessage => Option.None;

        private bool IsNotRestrictedModuleRole(ModuleRoleIdentifier mid)
        {
            // True for a module role id that is not in the restricting user role's ModuleRoleIds.
            return !RestrictForUserRole.ModuleRoleIds.Contains(mid);
        }
    }
}
