/*
 * Diffs two schema versions by pairing their entities by name and letting the entity differ
 * compare each pair. This covers added, removed and changed entities and attributes.
 */
namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    using System.Collections.Generic;
    using System.Linq;
    using DataContract.Schema;
    using Utility;

    [Service]
    public class SchemaDiffer : ISchemaDiffer
    {
        private readonly IEntityDiffer entityDiffer;
        private readonly EqualityPairer<EntityDiffElement> entityPairer;

        public SchemaDiffer(IEntityDiffer entityDiffer)
        {
            this.entityDiffer = entityDiffer;
            entityPairer = new EqualityPairer<EntityDiffElement>((e1, e2) => e1.IsEqualTo(e2), e => e.GetHashCode());
        }

        public IEnumerable<IDiff> Diff(ISchema oldSchema, ISchema newSchema)
        {
            var oldEntities = oldSchema.Entities.Select(e => new EntityDiffElement(e));
            var newEntities = newSchema.Entities.Select(e => new EntityDiffElement(e));
            var pairs = entityPairer.Pair(oldEntities, newEntities);
            // Pairing runs when Diff is called, but the entity diffs are produced lazily as the
            // caller enumerates the result.
            return pairs.SelectMany(pair => entityDiffer.Diff(pair.Item1, pair.Item2));
        }
    }
}
