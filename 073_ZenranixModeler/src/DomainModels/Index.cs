/*
 * Models one database index on an entity as an ordered, undo-aware list of IndexedAttribute
 * entries, plus a storage GUID and an offline flag. Each edit of the list runs inside
 * UndoManager.Do, so it becomes a single undoable step. CollectInvariantViolations reports an
 * empty list or repeated entries. Check reports attribute kinds an index may not hold. Equality
 * and hashing look only at the ordered entries and ignore the GUID, the flag and the owning
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.DomainModels
{
    [SelectableElement]
    [ModelClass("DomainModels", "EntityIndex", SdkName = "DomainModels$Index")]
    public sealed class Index : DocumentObject<IEntity>, IHasInvariants, ICheckable
    {
        public const bool DEFAULT_INCLUDE_IN_OFFLINE = false;

        private readonly UndoAware<Guid> _dataStorageGuid;
        private readonly UndoAwareList<IndexedAttribute> indexAttributes;
        private readonly UndoAware<bool> _includeInOffline;

        /// <summary>
        /// Builds a new list on every read, so adding to it does not change the index. Each entry's
        /// Attribute getter throws when the entry resolves to no attribute.
        /// </summary>
        public IList<Attr> Attributes => indexAttributes.Select(ia => ia.Attribute).ToList();
        /// <summary>
        /// Returns the live undo-aware list itself, so edits made through it change the index
        /// directly.
        /// </summary>
        public IList<IndexedAttribute> IndexedAttributes => indexAttributes;

        [UIContainer]
        public IEntity UIContainer => Container;
        
        public bool Editable => this.Container.Capabilities.CanEditIndexes;

        internal void SetAttributes(IEnumerable<Attr> newAttributes)
        {
            // Replaces all entries in one undo step. Create turns the attributes named createdDate
            // or changedDate into typed date entries and rejects attributes from another entity.
            // newAttributes is only enumerated inside the action.
            UndoManager.Do(this, "set attributes", () =>
            {
                indexAttributes.Clear();
                indexAttributes.AddRange(newAttributes.Select(attr => IndexedAttribute.Create(this, attr)));
            });
        }

        internal void RemoveIndexedAttribute(IndexedAttribute attribute)
        {
            UndoManager.Do(this, "remove attribute", () =>
            {
                indexAttributes.Remove(attribute);
            });
        }

        internal void RemoveAttribute(Attr attribute)
        {
            UndoManager.Do(this, "remove attribute", () =>
            {
                // Matches on the resolved attribute rather than the stored pointer. Removing the
                // entity's created-date attribute therefore also removes CreatedDate entries,
                // which store no pointer.
                indexAttributes.RemoveAll(ia => ia.Attribute == attribute);
            });
        }

        /// <summary>
        /// Each message is a clause meant to follow a subject naming this index.
        /// </summary>
        public void CollectInvariantViolations(IList<string> messages)
        {
            if (!indexAttributes.Any())
            {
                messages.Add("it doesn't contain any indexed attributes");
            }

            if (indexAttributes.Duplicates().Any())
            {
                messages.Add("it contains the same attribute more than once");
            }
        }

        /// <summary>
        /// CE0083 is added once per calculated attribute and names it; for example, two calculated
        /// attributes give two errors. CE0084 and CE0085 are added at most once each, however many
        /// attributes match.
        /// </summary>
        public void Check(IProblems problems)
        {
            foreach (var c in Attributes.Where(a => a.Value is CalculatedValue))
            {
                problems.AddError(ProblemDescriptions.CE0083__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_WHICH_VALUE_COMPUTED_BY_MICROFLOW(c.Name)).At(this);
            }

            if (Attributes.Any(a => a.Type is BinaryAttributeType || a.Type is HashedStringAttributeType))
            {
                problems.AddError(ProblemDescriptions.CE0084__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_BINARY_OR_HASHSTRING).At(this);
            }

            if (Attributes.Select(a => a.Type).OfType<StringAttributeType>().Any(sat => sat.HasUnlimitedLength))
            {
                problems.AddError(ProblemDescriptions.CE0085__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_STRING_WITH_UNLIMITED_LENGTH).At(this);
            }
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

            var other = obj as Index;

            // Two indexes are equal when their entries match pairwise in the same order, so the
            // same columns in a different order are not equal.
            return other != null && other.IndexedAttributes.SequenceEqual(IndexedAttributes);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds each entry's hash in list order, which matches the order-sensitive Equals.
                // unchecked lets the multiplications wrap on overflow instead of throwing.
                return IndexedAttributes.Aggregate(-1788063169 * -1521134295, (hash, ia) => (hash * -1521134295) + EqualityComparer<IndexedAttribute>.Default.GetHashCode(ia));
            }
        }

        public Index(IEntity container)
            : base(container)
        {
            // Every new index gets a fresh GUID, which serves as its identifier in storage.
            this._dataStorageGuid = new UndoAware<Guid>(this, Guid.NewGuid());
            this.indexAttributes = new UndoAwareList<IndexedAttribute>(this);
            this._includeInOffline = new UndoAware<bool>(this, DEFAULT_INCLUDE_IN_OFFLINE);
        }

        [ModelProperty("GUID", Type = RetentionType.Required, SdkName = "dataStorageGuid", IsIdentifier = true)]
        public Guid DataStorageGuid
        {
            get { return _dataStorageGuid.Value; }
            set { _dataStorageGuid.Value = value; }
        }

        [ModelProperty("Attributes", Type = RetentionType.Required, SdkName = "attributes")]
        private IList<IndexedAttribute> AttributesStorage => indexAttributes;

        [ModelProperty("IncludeInOffline", Type = RetentionType.Required, SdkName = "includeInOffline")]
        public bool IncludeInOffline
        {
            get { return _includeInOffline.Value; }
            set { _includeInOffline.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "indexes";
        }
    }
}
