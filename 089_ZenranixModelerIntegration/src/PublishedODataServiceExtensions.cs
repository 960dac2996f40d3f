/*
 * Groups the service's association members into pairs that are the two sides of one association. A
 * side without a published counterpart is paired with null.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class PublishedODataServiceExtensions
    {
        public static List<(DataAssociation, DataAssociation)> DataAssociationPairs(this PublishedODataService @this)
        {
            var dataAssociations = @this.Resources.SelectMany(r => r.DataEntity.ChildMembers.OfType<DataAssociation>()).ToList();
            var result = new List<(DataAssociation, DataAssociation)>();
            // Each pass takes the first remaining member, removes it and its other side, and
            // records the pair. This way each association appears once: a member and its
            // counterpart yield one pair, not two.
            for (var association = dataAssociations.FirstOrDefault(); association != null; association = dataAssociations.FirstOrDefault())
            {
                dataAssociations.RemoveAt(0);
                var otherSide = @this.OtherSideOf(association);
                otherSide.Do(v => dataAssociations.Remove(v));
                result.Add((association, otherSide.ValueOrDefault()));
            }
            return result;
        }

        public static Option<DataAssociation> OtherSideOf(this PublishedODataService @this, DataAssociation dataAssociation)
        {
            // The other side is another association member, on the resource whose entity this
            // member targets, with the same association id and pointing back at this member's
            // containing entity. The first match is used, and the result is None when nothing
            // matches.
            return Option.From(@this.Resources
                .Where(r => r.DataEntity.EntityId == dataAssociation.EntityId)
                .SelectMany(r => r.DataEntity.ChildMembers.OfType<DataAssociation>())
                .Where(r => r != dataAssociation)
                .Where(d => d.AssociationId == dataAssociation.AssociationId && d.EntityId == dataAssociation.ContainerEntity.Identifier)
                .FirstOrDefault());
        }
    }
}
