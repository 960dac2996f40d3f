/*
 * Wraps a schema attribute together with its owning entity, so attributes can be matched by entity
 * name and remote name when schemas are compared.
 */
namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    using DataContract.Schema;

    public class AttributeDiffElement
    {
        private readonly IEntity entity;

        public AttributeDiffElement(IAttribute attribute, IEntity entity)
        {
            Attribute = attribute;
            this.entity = entity;
        }

        public IAttribute Attribute { get; }
        public string Name => Attribute.RemoteName;
        public EntityDiffElement Parent => new EntityDiffElement(entity);

        public bool IsEqualTo(AttributeDiffElement other)
        {
            return other != null && Parent.IsEqualTo(other.Parent) && Attribute.RemoteName == other.Name;
        }

        public override int GetHashCode()
        {
            // Hashes only the name; equal elements share a name, so their hashes agree.
            return (Name ?? "").GetHashCode();
        }
    }
}
