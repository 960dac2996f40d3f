/*
 * Compares one matched pair of entities. A null side means the entity was added or removed, and a
 * pair present on both sides is compared attribute by attribute.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    [Service]
    public class EntityDiffer : IEntityDiffer
    {
        private readonly IAttributeDiffer attributeDiffer;
        private readonly EqualityPairer<AttributeDiffElement> attributePairer;

        public EntityDiffer(IAttributeDiffer attributeDiffer)
        {
            this.attributeDiffer = attributeDiffer;
            // Attributes pair up when both their entity names and their remote names agree.
            attributePairer =
                new EqualityPairer<AttributeDiffElement>((a1, a2) => a1.IsEqualTo(a2), a => a.GetHashCode());
        }

        public IEnumerable<IDiff> Diff(EntityDiffElement? oldEntity, EntityDiffElement? newEntity)
        {
            if (oldEntity != null && newEntity == null)
            {
                // A removed entity yields a single deletion, with no separate diffs for its
                // attributes.
                yield return new EntityDiff(DiffType.Deletion, oldEntity);
            }

            if (oldEntity == null && newEntity != null)
            {
                yield return new EntityDiff(DiffType.Addition, newEntity);
            }

            if (oldEntity == null || newEntity == null)
            {
                yield break;
            }

            // Every attribute pair, including one-sided ones, goes to the attribute differ.
            var diffs =
                attributePairer.Pair(oldEntity.Attributes, newEntity.Attributes)
                    .SelectMany(pair => attributeDiffer.Diff(pair.Item1, pair.Item2));

            foreach (var diff in diffs)
            {
                yield return diff;
            }
        }
    }
}
