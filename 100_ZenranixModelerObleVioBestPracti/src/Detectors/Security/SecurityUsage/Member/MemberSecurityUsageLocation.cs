/*
 * Holds one member usage: the user role, the entity and member, the access level required, and the
 * location text taken from DebuggerDisplay.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member
{
    public class MemberSecurityUsageLocation
    {
        public IUserRole UserRole { get; init; }
        public Identifier MemberIdentifier { get; init; }
        public EntityIdentifier Entity { get; init; }
        public MemberAccessRights MemberAccessRights { get; init; }
        public string Location { get; init; }
    }
}
