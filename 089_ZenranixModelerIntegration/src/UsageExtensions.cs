/*
 * Records an extra usage, with the same origin and property name, on the parent of a usage's
 * identifier; a null identifier adds nothing, and one of another type makes the cast throw.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public static class UsageExtensions
    {
        public static void AddParentUsage<TIdentifier, TIdentifiable, TParent>(this Usage usage, UsagesInfo usages)
            where TIdentifier : IdentifierWithParent<TIdentifier, TIdentifiable, TParent>
            where TIdentifiable : class, IIdentifiable
            where TParent : class, IIdentifiable
        {
            var id = (TIdentifier)usage.Identifier;
            if (id != null)
            {
                var parentId = id.ParentId;
                usages.AddUsage(usage.Origin, parentId, usage.PropertyName);
            }
        }
    }
}
