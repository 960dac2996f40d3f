/*
 * Represents one column of an index: a kind (Normal, CreatedDate or ChangedDate), an optional
 * stored attribute pointer and a sort direction. Only Normal entries store a pointer. The date
 * kinds look up the owning entity's system date attributes each time they are read, through
 * NullableAttribute. Create chooses the kind from the attribute's name, and
 * CollectInvariantViolations checks that kind and pointer agree. Equality and hashing use the
 * stored kind, pointer and direction, not the resolved attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "IndexedAttribute", SdkName = "DomainModels$IndexedAttribute")]
    public sealed class IndexedAttribute : DocumentObject<Index>, IHasInvariants
    {
        public const IndexedAttributeType DEFAULT_TYPE = IndexedAttributeType.Normal;
        public const bool DEFAULT_ASCENDING = true;

        private readonly UndoAware<IndexedAttributeType> _type;
        private readonly UndoAware<Attr> _attribute;
        private readonly UndoAware<bool> _ascending;

        public static IndexedAttribute Create([NotNull] Index container, [NotNull] Attr attribute)
        {
            Validate.ArgumentNotNull(container, "container");
            Validate.ArgumentNotNull(attribute, "attribute");
            // Compares the entity that owns the index with the entity that owns the attribute.
            Validate.Argument(container.Container == attribute.Container, "index and attribute are not in the same entity");

            // For example, an attribute named "changedDate" yields a ChangedDate entry with a null
            // pointer. Any other name yields a Normal entry that stores the attribute.
            switch (attribute.Name)
            {
                case "createdDate":
                    return new IndexedAttribute(container, IndexedAttributeType.CreatedDate, null);
                case "changedDate":
                    return new IndexedAttribute(container, IndexedAttributeType.ChangedDate, null);
            }
            return new IndexedAttribute(container, IndexedAttributeType.Normal, attribute);
        }

        public static IndexedAttribute CreateForChangedDate([NotNull] Index container)
        {
            Validate.ArgumentNotNull(container, "container");

            // Needs no attribute, so no same-entity check applies here.
            return new IndexedAttribute(container, IndexedAttributeType.ChangedDate, null);
        }

        /// <summary>
        /// Throws when nothing resolves: a Normal entry without a pointer, a kind not in the
        /// switch, or an entity lookup that yields null.
        /// </summary>
        public Attr Attribute => NullableAttribute ?? throw new ArgumentOutOfRangeException();

        public void CollectInvariantViolations(IList<string> messages)
        {
            if (Type == IndexedAttributeType.Normal && AttributeStorage == null)
            {
                messages.Add("it doesn't point to an attribute, which it should since the type is 'Normal'");
            }

            if (Type != IndexedAttributeType.Normal && AttributeStorage != null)
            {
                messages.Add("it points to an attribute, which is not allowed since the type is not 'Normal'");
            }

            // Container.Container is the entity that holds the index.
            if (AttributeStorage != null && !Container.Container.Attributes.Contains(AttributeStorage))
            {
                messages.Add("it points to an attribute that does not belong to the entity that contains the index");
            }
        }

        private bool Equals(IndexedAttribute other)
        {
            // Compares the stored pointer, so two CreatedDate entries with the same direction are
            // equal even though neither stores an attribute.
            return Equals(Type, other.Type) && Equals(AttributeStorage, other.AttributeStorage) && Equals(Ascending, other.Ascending);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is IndexedAttribute && Equals((IndexedAttribute)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same three fields as Equals with multiply-by-397 and XOR. A descending
            // entry adds 1 and an ascending one adds 0.
            return (((Type.GetHashCode() * 397) ^ (AttributeStorage != null ? AttributeStorage.GetHashCode() : 0)) * 397) ^ (!Ascending ? 1 : 0);
        }

        public override string ToString()
        {
            var asc = Ascending ? " ASC" : " DESC";
            // Falls back to "unknown" instead of throwing as Attribute would.
            var name = NullableAttribute?.ToString() ?? "unknown";
            return name + asc;
        }

        private Attr NullableAttribute
        {
            get
            {
                switch (Type)
                {
                    case IndexedAttributeType.Normal:
                        return AttributeStorage;
                    case IndexedAttributeType.CreatedDate:
                        // The cast throws InvalidCastException if the index's container is an
                        // IEntity other than Entity.
                        return ((Entity) Container.Container).GetCreatedDateAttr();
                    case IndexedAttributeType.ChangedDate:
                        return ((Entity) Container.Container).GetChangedDateAttr();
                    default:
                        return null;
                }
            }
        }

        private IndexedAttribute(Index container, IndexedAttributeType type, Attr attribute)
            : base(container)
        {
            this._type = new UndoAware<IndexedAttributeType>(this, type);
            this._attribute = new UndoAware<Attr>(this, attribute);
            // New entries sort ascending by default.
            this._ascending = new UndoAware<bool>(this, DEFAULT_ASCENDING);
        }

        [UsedImplicitly]
        private IndexedAttribute(Index container)
            : this(container, DEFAULT_TYPE, null)
        {
        }

        [ModelProperty("Type", Type = RetentionType.Required, SdkName = "type")]
        public IndexedAttributeType Type
        {
            get { return _type.Value; }
            // The kind can only be changed from inside this class.
            private set { _type.Value = value; }
        }

        [ModelProperty("AttributePointer", Type = RetentionType.Required, SdkName = "attribute", StorageType = StorageType.Id, Optional = true)]
        private Attr AttributeStorage
        {
            get { return _attribute.Value; }
            set { _attribute.Value = value; }
        }

        [ModelProperty("Ascending", Type = RetentionType.Required, SdkName = "ascending")]
        public bool Ascending
        {
            get { return _ascending.Value; }
            set { _ascending.Value = value; }
        }
    }
}
