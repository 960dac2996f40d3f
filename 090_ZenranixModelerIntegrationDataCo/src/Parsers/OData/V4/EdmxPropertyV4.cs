/*
 * Wraps a V4 EDM property and answers per-entity-set questions about it by delegating to
 * EdmxEntitySetV4, defaulting to true when the parent set is some other implementation. Identity
 * is the declaring type's full name plus the property name, and ToString, Equals and GetHashCode
 * all use it. The static Create factory picks the navigation subclass when the property is a
 * navigation property.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
    internal class EdmxPropertyV4 : EdmxElementV4, IEdmxProperty
    {
        [NotNull]
        private readonly IEdmProperty property;

        protected EdmxPropertyV4([NotNull] IEdmModel model, [NotNull] IEdmProperty property)
            : base(model)
        {
            this.property = property;
        }

        public string Name => property.Name;

        /// <summary>
        /// For example, property Id on NS.Order gives "NS.Order.Id".
        /// </summary>
        private string FullName => property.DeclaringType.FullTypeName() + "." + property.Name;

        public IEdmxTypeReference Type => EdmxTypeReferenceV4.Create(model, property.Type);

        /// <summary>
        /// The filterable and sortable checks pass this wrapper, while the updatable and insertable
        /// checks pass the raw library property.
        /// </summary>
        public bool IsFilterable([NotNull] IEdmxEntitySet parent) => (parent as EdmxEntitySetV4)?.IsFilterableProperty(this) ?? true;

        public bool IsSortable([NotNull] IEdmxEntitySet parent) => (parent as EdmxEntitySetV4)?.IsSortableProperty(this) ?? true;

        public bool IsUpdatable([NotNull] IEdmxEntitySet parent) => (parent as EdmxEntitySetV4)?.IsUpdatableProperty(property) ?? true;

        public bool IsInsertable([NotNull] IEdmxEntitySet parent) => (parent as EdmxEntitySetV4)?.IsInsertableProperty(property) ?? true;

        public bool KeepInContent => true;

        /// <summary>
        /// Check if this Property can be treated as an document/object attribute. It is not one when it carries a 'Com.Zenranix.IsAttribute' annotation set to false.
        /// </summary>
        /// <value>Whether the parameter represents a document/object attribute</value>
        public bool IsAttribute => !property.VocabularyAnnotations(model)
            .Any(v =>
            {
                // Only a boolean constant under this exact term counts; any other term or a
                // non-constant value is ignored, so IsAttribute stays true.
                if (v.Term.FullName() == "Com.Zenranix.IsAttribute" && v.Value is IEdmBooleanConstantExpression boolValue)
                {
                    return !boolValue.Value;
                }
                return false;
            });

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(property);

        public override string ToString()
        {
            return FullName;
        }

        public override bool Equals(object obj)
        {
            return obj is EdmxPropertyV4 other && FullName.Equals(other.FullName);
        }

        public override int GetHashCode()
        {
            return FullName.GetHashCode();
        }

        /// <summary>
        /// Use this rather than the protected constructor so navigation properties get their richer
        /// wrapper.
        /// </summary>
        internal static EdmxPropertyV4 Create([NotNull] IEdmModel model, [NotNull] IEdmProperty property)
        {
            return property is IEdmNavigationProperty np
                ? new EdmxNavigationPropertyV4(model, np)
                : new EdmxPropertyV4(model, property);
        }
    }
}
