/*
 * Wraps a V3 EDM property behind IEdmxProperty. Create picks the navigation subclass for
 * navigation properties. Filter and sort flags come from SAP annotations on the property, and the
 * update and insert flags are fixed to false. Equality follows the wrapped property.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Annotations;
using Microsoft.Data.Edm.Values;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxPropertyV3 : EdmxElementV3, IEdmxProperty
    {
        [NotNull] private readonly IEdmProperty property;

        protected EdmxPropertyV3([NotNull] IEdmModel model, [NotNull] IEdmProperty property) : base(model)
        {
            this.property = property;
        }

        public string Name => property.Name;

        /// <summary>
        /// Builds a fresh wrapper on every read, so compare results with Equals rather than by
        /// reference.
        /// </summary>
        public IEdmxTypeReference Type => EdmxTypeReferenceV3.Create(model, property.Type);

        /// <summary>
        /// The parent set is not consulted in V3; only the property's own annotation counts.
        /// </summary>
        public bool IsFilterable([NotNull] IEdmxEntitySet parent)
        {
            return GetBooleanSapAnnotation(property, "filterable");
        }

        public bool IsSortable([NotNull] IEdmxEntitySet parent)
        {
            return GetBooleanSapAnnotation(property, "sortable");
        }

        public bool IsUpdatable([NotNull] IEdmxEntitySet parent) => false;

        public bool IsInsertable([NotNull] IEdmxEntitySet parent) => false;

        /// <summary>
        /// True unless an annotation named FC_KeepInContent holds the string "false". Its namespace
        /// is not checked, unlike in IsAttribute below.
        /// </summary>
        [CanBeNull]
        public bool KeepInContent
            => !model.DirectValueAnnotations(property).Any(a => a.Name == "FC_KeepInContent"
                && a.Value is IEdmStringValue value && value.Value == "false");

        public bool IsAttribute
            => !model.DirectValueAnnotations(property).Any(a => a.Name == "isAttribute"
                && a.NamespaceUri == Namespaces.mx.NamespaceName && a.Value is IEdmStringValue value && value.Value == "false");

        public ElementDocumentation Documentation => GetDocumentation(property);

        public override string ToString() => property.ToString();

        /// <summary>
        /// Two wrappers made from the same EDM property are equal, which keeps hashing and lookups
        /// working across the fresh instances Create hands out.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is EdmxPropertyV3 other && property.Equals(other.property);
        }

        public override int GetHashCode()
        {
            return property.GetHashCode();
        }

        internal static EdmxPropertyV3 Create([NotNull] IEdmModel model, [NotNull] IEdmProperty property)
        {
            return property switch
            {
                IEdmNavigationProperty navigationProperty => new EdmxNavigationPropertyV3(model, navigationProperty),
                _ => new EdmxPropertyV3(model, property),
            };
        }
    }
}
