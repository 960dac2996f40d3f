/*
 * Models an index on an entity as an ordered, undo-tracked list of IndexedAttribute entries, each
 * naming one attribute and a sort direction. Edits go through SetAttributes or the two remove
 * methods, and each runs inside a single UndoManager.Do call. CollectInvariantViolations reports
 * structural problems. Check reports attribute kinds that an index may not contain. Equality and
 * hashing compare the entries in order, so two indexes with the same attributes in a different
 * order are not equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [SelectableElement, ModelClass("DomainModels", "EntityIndex", SdkName = "DomainModels$Index")]
    public sealed class Index : DocumentObject<IEntity>, IHasInvariants, ICheckable
    {
        public IList<Attr> Attributes
        {
            // Builds a new list on every call by resolving each entry, so changing the result
            // leaves the index untouched. An entry whose attribute cannot be resolved makes this
            // throw ArgumentOutOfRangeException.
            get { return indexAttributes.Select(ia => ia.Attribute).ToList(); }
        }

        public IList<IndexedAttribute> IndexedAttributes => indexAttributes;

        [UIContainer]
        public IEntity UIContainer => Container;

        public bool Editable => Container.Capabilities.CanEditIndexes;

        internal void SetAttributes(IEnumerable<Attr> newAttributes)
        {
            UndoManager.Do(this, "set attributes", () =>
            {
                // Clear runs before AddRange, so the list is replaced, not merged.
                // IndexedAttribute.Create validates each attribute while AddRange enumerates the
                // input.
                indexAttributes.Clear();
                indexAttributes.AddRange(newAttributes.Select(attr => IndexedAttribute.Create(this, attr)));
            });
        }

        internal void RemoveIndexedAttribute(IndexedAttribute attribute)
        {
            UndoManager.Do(this, "remove attribute", () => indexAttributes.Remove(attribute));
        }

        internal void RemoveAttribute(Attr attribute)
        {
            // Compares each entry's resolved Attribute, not its stored pointer, and removes every
            // match, so duplicate entries go in one step.
            UndoManager.Do(this, "remove attribute", () => indexAttributes.RemoveAll(ia => ia.Attribute == attribute));
        }

        public void CollectInvariantViolations(IList<string> messages)
        {
            if (!indexAttributes.Any())
                messages.Add("it doesn't contain any indexed attributes");
            if (indexAttributes.Duplicates().Any())
                messages.Add("it contains the same attribute more than once");
        }

        public void Check(IProblems problems)
        {
            // Adds one error per calculated attribute, naming it. The two checks below add at most
            // one error each, however many attributes break the rule.
            foreach (Attr attr in Attributes.Where(a => a.Value is CalculatedValue))
                problems.AddError(ProblemDescriptions.CE0083__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_WHICH_VALUE_COMPUTED_BY_MICROFLOW(attr.Name)).At(this);

            if (Attributes.Any(a => a.Type is BinaryAttributeType || a.Type is HashedStringAttributeType))
                problems.AddError(ProblemDescriptions.CE0084__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_BINARY_OR_HASHSTRING).At(this);

            if (Attributes.Select(a => a.Type).OfType<StringAttributeType>().Any(sat => sat.HasUnlimitedLength))
                problems.AddError(ProblemDescriptions.CE0085__INDEX_CANNOT_CONTAIN_ATTRIBUTE_OF_TYPE_STRING_WITH_UNLIMITED_LENGTH).At(this);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(this != obj)) return true;

            var other = obj as Index;
            // Order matters: SequenceEqual uses IndexedAttribute.Equals, comparing type, stored
            // attribute pointer and direction position by position.
            return other != null && other.IndexedAttributes.SequenceEqual(IndexedAttributes);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (-1788063169*-1521134295);
                // Folds the entries in order, matching the ordered comparison in Equals. Unchecked
                // lets the multiplication wrap instead of throwing.
                foreach (var ia in IndexedAttributes)
                    hashCode = hashCode * -1521134295 + EqualityComparer<IndexedAttribute>.Default.GetHashCode(ia);
                return hashCode;
            }
        }

        public Index(IEntity container) : base(container)
        {
            // Each new index gets a fresh GUID, and DataStorageGuid is marked as the identifier
            // property.
            _dataStorageGuid = new UndoAware<Guid>(this, Guid.NewGuid());
            indexAttributes = new UndoAwareList<IndexedAttribute>(this);
        }

        [ModelProperty("GUID", RetentionType.Set, SdkName = "dataStorageGuid", IsIdentifier = true)]
        public Guid DataStorageGuid
        {
            get { return _dataStorageGuid.Value; }
            set { _dataStorageGuid.Value = value; }
        }

        private readonly UndoAware<Guid> _dataStorageGuid;

        [ModelProperty("Attributes", RetentionType.Set, SdkName = "attributes")]
        IList<IndexedAttribute> AttributesStorage
        {
            get { return indexAttributes; }
        }

        private readonly UndoAwareList<IndexedAttribute> indexAttributes;

        public override string GetHelpPageName()
        {
            return "indexes";
        }
    }
}
