/*
 * Defines the Enumeration attribute type, which holds an undo-aware reference to an enumeration
 * document that its constructor and setter keep non-null. The data type, allowed values and value
 * list all come from resolving that reference through the project. When it resolves to nothing,
 * the value list is empty and every value passes the check. The type reports usages both of the
 * enumeration and of an individual value. Equality and hashing follow the referenced enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Enumeration")]
    [ModelClass("DomainModels", "EnumerationAttributeType", SdkName = "DomainModels$EnumerationAttributeType")]
    public sealed class EnumerationAttributeType : AttributeTypeBase, IHasUsages
    {
        /// <summary>
        /// Set by the constructor; both the constructor and the EnumerationId setter throw on null.
        /// </summary>
        readonly UndoAware<EnumerationIdentifier> _enumerationId;

        public override string GetDefaultDefaultValue() => "";

        public override DataType GetDataType()
        {
            // Returns Unknown when no identifier is set; otherwise the data type is built from the
            // identifier.
            if (EnumerationId == null)
            {
                return DataType.Unknown;
            }
            return DataType.FromEnumerationId(EnumerationId);
        }

        public override LocalizableString Description => "A value of type Enumeration is one of the values of the selected enumeration.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // The reference is resolved at check time, so the enumeration's current values are
            // used. An unresolved enumeration makes the condition true; otherwise the name must
            // match a value exactly.
            IEnumeration enumeration = GetProject().Resolve(EnumerationId);
            return Result.Conditional(enumeration == null || enumeration.Values.Any(v => v.Name == value), "Value must be empty or one of the enumeration values.");
        }

        /// <summary>
        /// Retrieves all enumeration values of this type of attribute from the enumeration document that this attribute refers to. 
        /// </summary>
        public IEnumerable<IEnumerationValue> GetEnumerationValues()
        {
            IEnumeration enumerationDocument = GetProject().Resolve(EnumerationId);
            // An unresolved reference yields an empty sequence, so HasEnumerationValue can
            // enumerate without a null check and returns false.
            return enumerationDocument == null ? Enumerable.Empty<IEnumerationValue>() : enumerationDocument.Values;
        }

        /// <summary>
        /// Checks if the enumeration has a enumeration value with a given name
        /// </summary>
        /// <param name="enumValueName"> The enumeration value to be checked</param>
        /// <returns> true if the enumeration has a enumeration value with the given name, otherwise false</returns>
        public bool HasEnumerationValue(string enumValueName)
        {
            return GetEnumerationValues().Any(v => v.Name == enumValueName);
        }

        public override string ToString()
        {
            return string.Format("Enumeration '{0}'", EnumerationId.Name);
        }

        /// <summary>
        /// Null or empty values report nothing; otherwise the value is reported as a usage of that
        /// value within the referenced enumeration.
        /// </summary>
        public override void CollectUsagesForValue(AddUsageCallback addUsage, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            addUsage(this, new EnumerationValueIdentifier(EnumerationId, value), "", null, null, true, false);
        }

        public override bool Equals(object obj) => Equals(obj as EnumerationAttributeType);
        public bool Equals(EnumerationAttributeType other)
        {
            // Compares identifiers with ==, so the result depends on that operator on the
            // identifier type.
            return other != null && EnumerationId == other.EnumerationId;
        }
        public override int GetHashCode() => HashCode.Combine(nameof(EnumerationAttributeType), EnumerationId);

        public EnumerationAttributeType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId) : base(container)
        {
            if (enumerationId == null)
            {
                throw new ArgumentNullException("enumerationId");
            }
            _enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId);
        }

        /// <summary>
        /// Private constructor marked as used implicitly; it supplies an identifier built from a
        /// fixed string so the non-null rule holds.
        /// </summary>
        [UsedImplicitly]
        private EnumerationAttributeType(IDocumentObject container) : this(container, NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString("dummy.enum"))
        {
        }

        [ModelProperty(SdkName = "enumeration", IsPublic = true)]
        public EnumerationIdentifier EnumerationId
        {
            get
            {
                return _enumerationId.Value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _enumerationId.Value = value;
            }
        }

        /// <summary>
        /// Reports the reference to the enumeration document itself, labelled "Enumeration", apart
        /// from the per-value usages.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EnumerationId, "Enumeration", null, null, true, false);
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
