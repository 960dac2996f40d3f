/*
 * Decides from an entity's settings whether its objects can be created locally, and whether an
 * association between two entities can be retrieved locally.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Security;
using System.Collections.Immutable;
using System.Collections.Concurrent;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class EntityUtil
    {
        public static bool CanCreateLocally(this IEntity entity)
        {
            // Every condition must hold. The entity is non-persistable, has no create event
            // handler and no calculated attributes. Its generalization base tracks none of changed
            // date, owner, changed by or created date. Each access rule allows create with
            // read-write on all members, and an entity with no access rules passes this last check
            // because All is true on an empty set.
            return !entity.Persistable &&
                entity.EventHandlers.All(evtHandler => evtHandler.Event != EventType.Create) &&
                !entity.Attributes.Any(attr => attr.IsCalculated) &&
                !entity.GeneralizationBase.HasChangedDate &&
                !entity.GeneralizationBase.HasOwner &&
                !entity.GeneralizationBase.HasChangedBy &&
                !entity.GeneralizationBase.HasCreatedDate &&
                entity.AccessRules.All(ar => ar.AllowCreate && ar.MemberAccesses.All(ma => ma.AccessRights == MemberAccessRights.ReadWrite));
        }

        public static bool CanRetrieveLocally(this IEntity rootEntity, IEntity associatedEntity)
        {
            // Both entities must be non-persistable, but the calculated-attribute check covers
            // only the associated entity, with both GetAttributes flags set.
            return !associatedEntity.Persistable && !rootEntity.Persistable &&
                !associatedEntity.GetAttributes(true, true).Any(attr => attr.IsCalculated);
        }
    }
}
