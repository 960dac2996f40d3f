/*
 * Wraps a schema entity for comparison and identifies it by name alone.
 */
using System.Linq;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    using System.Collections.Generic;
    using DataContract.Schema;

    public class EntityDiffElement
    {
        private readonly IEntity entity;

        public EntityDiffElement(IEntity entity)
        {
            this.entity = entity;
            // The projection is lazy, so each enumeration of Attributes builds fresh
            // AttributeDiffElement objects.
            Attributes = entity.Attributes.Select(a => new AttributeDiffElement(a, entity));
        }

        public IEnumerable<AttributeDiffElement> Attributes { get; }

        public string Name => entity.Name;

        public bool IsEqualTo(EntityDiffElement other)
        {
            // Entities with the same name match even if their attributes differ.
            return other != null && entity.Name == other.Name;
        }

        public override int GetHashCode()
        {
            return (Name ?? "").GetHashCode();
        }
    }
}
