/*
 * Finds association ends across a published service's entity types and groups them into pairs of
 * opposite ends.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

public static class PublishedODataServiceExtensions
{
    public static List<(PublishedAssociationEnd End, PublishedAssociationEnd? OtherEnd)> PublishedAssociationEndPairs(
        this PublishedODataService @this)
    {
        var associationEnds = @this.EntityTypes.SelectMany(r => r.ChildMembers.OfType<PublishedAssociationEnd>())
            .ToList();
        var associationEndPairs = new List<(PublishedAssociationEnd End, PublishedAssociationEnd? OtherEnd)>();
        // Takes the first remaining end, then removes it and its other side so neither is paired
        // again. Example: ends [a1, b1, c1] with b1 opposite a1 give (a1, b1) and then (c1, null).
        var currentEnd = associationEnds.FirstOrDefault();
        while (currentEnd != null)
        {
            associationEnds.RemoveAt(0);
            var otherEnd = @this.OtherSideOf(currentEnd);
            otherEnd.Do(v => associationEnds.Remove(v));
            associationEndPairs.Add((currentEnd, otherEnd.ValueOrDefault()));
            currentEnd = associationEnds.FirstOrDefault();
        }

        return associationEndPairs;
    }

    public static Option<PublishedAssociationEnd> OtherSideOf(this PublishedODataService @this,
        PublishedAssociationEnd associationEnd)
    {
        // Candidates are ends on entity types whose EntityId equals this end's EntityId, excluding
        // this end itself. A match must share the AssociationId and point back at this end's
        // container entity.
        return Option.From(@this.EntityTypes
            .Where(r => r.EntityId == associationEnd.EntityId)
            .SelectMany(r => r.ChildMembers.OfType<PublishedAssociationEnd>())
            .Where(r => !ReferenceEquals(r, associationEnd))
            .FirstOrDefault(d =>
            {
                var resultIdentifier = associationEnd.AssociationId == d.AssociationId &&
                                       associationEnd.Container.EntityId == d.EntityId;
                return resultIdentifier;
            }));
    }
}
