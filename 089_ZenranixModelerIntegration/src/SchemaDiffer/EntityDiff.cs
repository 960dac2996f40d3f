/*
 * Records that a whole entity was added or removed between schema versions. Only a removal counts
 * as breaking, and Description reads, for example, "Deletion: Entity 'Order'."
 */
using System;
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    using System.Collections.Generic;
    using Common;

    internal class EntityDiff : IDiff
    {
        /// <summary>
        /// Only addition and deletion are valid for entities; attribute-level changes are reported
        /// by AttributeDiff.
        /// </summary>
        private readonly IEnumerable<DiffType> allowedDiffTypes = new[] {DiffType.Addition, DiffType.Deletion};

        internal EntityDiff(DiffType diffType, [NotNull] EntityDiffElement entity)
        {
            // TypeChange or any other value throws ArgumentException.
            if (!allowedDiffTypes.Contains(diffType))
            {
                throw new ArgumentException($"{diffType} is not allowed", nameof(diffType));
            }

            DiffType = diffType;
            Entity = entity;
        }

        public DiffType DiffType { get; }
        public bool IsBreaking => DiffType == DiffType.Deletion;
        public EntityDiffElement Entity { get; }
        /// <summary>
        /// The entity is its own connected entity, matching the property that AttributeDiff
        /// exposes.
        /// </summary>
        public EntityDiffElement ConnectedEntity => Entity;

        public string Description
        {
            get
            {
                var name = $"Entity '{ConnectedEntity.Name}'";

                return DiffType switch
                {
                    DiffType.Addition => $"Addition: {name}.",
                    DiffType.Deletion => $"Deletion: {name}.",
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }
    }
}
