/*
 * Holds one entity usage: the user role, the entity, the location text, and which single right it
 * needs, since the collection sets at most one of the two flags.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity
{
    public class EntitySecurityUsageLocation
    {
        public IUserRole UserRole { get; init; }
        public bool AllowCreate { get; init; }
        public bool AllowDelete { get; init; }
        public EntityIdentifier Entity { get; init; }
        public string Location { get; init; }
    }
}
