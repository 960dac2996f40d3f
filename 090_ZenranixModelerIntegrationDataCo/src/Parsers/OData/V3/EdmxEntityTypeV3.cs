/*
 * Adapts a V3 entity type, exposing its name, key and properties as Edmx wrappers. Properties
 * combine the type's own declared properties with the structural properties inherited through its
 * base-type chain. The result is a lazy LINQ pipeline, so nothing is materialised until it is
 * enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Enumerable = System.Linq.Enumerable;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    /// <summary>
    /// Edmx type that wraps an instance of <see cref="IEdmEntityType"/>
    /// </summary>
    internal class EdmxEntityTypeV3 : EdmxTypeV3, IEdmxEntityType
    {
        [NotNull]
        private readonly IEdmEntityType elementType;

        public EdmxEntityTypeV3([NotNull] IEdmModel model, [NotNull] IEdmEntityType elementType)
            : base(model, elementType)
        {
            this.elementType = elementType;
        }

        public string Name => elementType.Name;

        public string Namespace => elementType.Namespace;

        public string FullName => elementType.FullName();

        /// <summary>
        /// If Key() returns null, an empty sequence is returned instead, so callers can always
        /// enumerate the key.
        /// </summary>
        public IEnumerable<IEdmxProperty> Key =>
            elementType.Key()?.Select(property => EdmxPropertyV3.Create(model, property)) ??
            Enumerable.Empty<IEdmxProperty>();

        public bool HasStream => false;

        public IEnumerable<IEdmxProperty> Properties
        {
            get
            {
                var properties = GetProperties(elementType);

                // Walks from the direct base up to the root. For C : B : A the order is A's
                // structural properties, then B's, then all of C's declared properties.
                for (var entityType = elementType.BaseEntityType(); entityType != null; entityType = entityType.BaseEntityType())
                {
                    // Structural properties of each base type are prepended, so the root base
                    // type's come first; navigation properties come only from this type.
                    properties = GetProperties(entityType, EdmPropertyKind.Structural).Concat(properties);
                }

                return properties;
            }
        }

        /// <summary>
        /// With no kind, every declared property is returned; with a kind, only those whose
        /// PropertyKind matches. Each one is wrapped by EdmxPropertyV3.Create.
        /// </summary>
        private IEnumerable<EdmxPropertyV3> GetProperties(IEdmEntityType entityType, EdmPropertyKind? kind = null)
        {
            var properties = entityType.DeclaredProperties;

            if (kind.HasValue)
            {
                properties = Enumerable.Where(properties, p => p.PropertyKind == kind);
            }

            return Enumerable.Select(properties, declaredProperty => EdmxPropertyV3.Create(model, declaredProperty));
        }
    }
}
