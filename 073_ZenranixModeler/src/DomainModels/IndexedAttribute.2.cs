/*
 * Represents one entry of an Index: either a pointer to an ordinary attribute of the entity, or a
 * marker for the entity's createdDate or changedDate system attribute, plus an ascending flag.
 * Create picks the kind from the attribute's name. NullableAttribute turns the kind back into an
 * attribute, looking system ones up on the entity on each call. The stored pointer stays null for
 * system kinds, a rule that CollectInvariantViolations enforces.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "IndexedAttribute", SdkName = "DomainModels$IndexedAttribute")]
    public sealed class IndexedAttribute : DocumentObject<Index>, IHasInvariants
    {
        public const IndexedAttributeType DEFAULT_TYPE = IndexedAttributeType.Normal;
        public const bool DEFAULT_ASCENDING = true;

        public static IndexedAttribute Create([NotNull]Index container, [NotNull]Attr attribute)
        {
            Validate.ArgumentNotNull(container, "container");
            Validate.ArgumentNotNull(attribute, "attribute");
            // The index and the attribute must belong to the same entity, or Validate.Argument
            // rejects the call.
            Validate.Argument(container.Container == attribute.Container, "index and attribute are not in the same entity");

            // Example: an attribute named 'changedDate' yields Type ChangedDate with a null
            // pointer, while one named 'Price' yields Type Normal pointing at that attribute.
            switch (attribute.Name)
            {
                case "createdDate":
                    return new IndexedAttribute(container, IndexedAttributeType.CreatedDate, null);

                case "changedDate":
                    return new IndexedAttribute(container, IndexedAttributeType.ChangedDate, null);

                default:
                    return new IndexedAttribute(container, IndexedAttributeType.Normal, attribute);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the entry cannot be resolved, such as a Normal
        /// entry without a pointer or a type outside the three handled cases.
        /// </summary>
        public Attr Attribute => NullableAttribute ?? throw new ArgumentOutOfRangeException();

        public void CollectInvariantViolations(System.Collections.Generic.IList<string> messages)
        {
            if (Type == IndexedAttributeType.Normal && AttributeStorage == null)
                messages.Add("it doesn't point to an attribute, which it should since the type is 'Normal'");

            if (Type != IndexedAttributeType.Normal && AttributeStorage != null)
                messages.Add("it points to an attribute, which is not allowed since the type is not 'Normal'");

            if (AttributeStorage != null && !Container.Container.Attributes.Contains(AttributeStorage))
                messages.Add("it points to an attribute that does not belong to the entity that contains the index");
        }

        private bool Equals(IndexedAttribute other)
        {
            // Compares the stored pointer, not the resolved attribute, so two CreatedDate entries
            // with the same direction are equal.
            return Equals(Type, other.Type) && Equals(AttributeStorage, other.AttributeStorage) && Equals(Ascending, other.Ascending);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this == obj) return true;
            return obj is IndexedAttribute && Equals((IndexedAttribute) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Type.GetHashCode();
                hashCode = (hashCode*397) ^ (AttributeStorage != null ? AttributeStorage.GetHashCode() : 0);
                // Ascending maps to 0 and descending to 1. Every field used in Equals feeds the
                // hash, so equal entries hash alike.
                hashCode = (hashCode*397) ^ (Ascending ? 0 : 1);
                return hashCode;
            }
        }

        public override string ToString()
        {
            string ascdesc = (Ascending ? " ASC" : " DESC");
            // Gives the attribute's ToString followed by ' ASC' or ' DESC', or 'unknown DESC' for
            // a descending entry that cannot be resolved.
            return (NullableAttribute?.ToString() ?? "unknown") + ascdesc;
        }

        private Attr NullableAttribute
        {
            get
            {
                switch (Type)
                {
                    case IndexedAttributeType.Normal:       return AttributeStorage;
                    // Resolved on each call from the owning entity, which must be an Entity or the
                    // cast throws InvalidCastException.
                    case IndexedAttributeType.CreatedDate:  return ((Entity) Container.Container).GetCreatedDateAttr();
                    case IndexedAttributeType.ChangedDate:  return ((Entity) Container.Container).GetChangedDateAttr();
                    default:                                return null;
                }
            }
        }

        private IndexedAttribute(Index container, IndexedAttributeType type, Attr attribute)
            : base(container)
        {
            _type = new UndoAware<IndexedAttributeType>(this, type);
            _attribute = new UndoAware<Attr>(this, attribute);
            // New entries start ascending. Ascending has a public setter, while Type and the
            // pointer change only through their private setters.
            _ascending = new UndoAware<bool>(this, DEFAULT_ASCENDING);
        }

        /// <summary>
        /// Starts as Normal with no pointer, which CollectInvariantViolations flags unless the
        /// pointer is filled in afterwards.
        /// </summary>
        [UsedImplicitly] // Called by reflection
        private IndexedAttribute(Index container)
            : this(container, DEFAULT_TYPE, null)
        { }

        [ModelProperty("Type", RetentionType.Set, SdkName = "type")]
        public IndexedAttributeType Type
        {
            get { return _type.Value; }
            private set { _type.Value = value; }
        }

        private readonly UndoAware<IndexedAttributeType> _type;

        [ModelProperty("AttributePointer", RetentionType.Set, SdkName = "attribute", StorageType = StorageType.Pointer, Optional = true)]
        private Attr AttributeStorage
        {
            get { return _attribute.Value; }
            set { _attribute.Value = value; }
        }

        private readonly UndoAware<Attr> _attribute;

        [ModelProperty("Ascending", RetentionType.Set, SdkName = "ascending")]
        public bool Ascending
        {
            get { return _ascending.Value; }
            set { _ascending.Value = value; }
        }

        private readonly UndoAware<bool> _ascending;
    }
}
