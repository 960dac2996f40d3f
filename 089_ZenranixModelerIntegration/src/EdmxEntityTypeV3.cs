using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Library;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <inheritdoc />
    internal class EdmxEntityTypeV3 : EdmxTypeV3, IEdmxEntityType
    {
        [NotNull]
        private readonly IEdmEntityType elementType;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxEntityTypeV3"/> class.
        /// </summary>
        /// <param name="elementType">The element type.</param>
        public EdmxEntityTypeV3([NotNull] IEdmEntityType elementType) : base(elementType)
        {
            this.elementType = elementType;
        }

        /// <inheritdoc />
        public string Name => elementType.Name;

        /// <inheritdoc />
        public string FullName => elementType.FullName();

        /// <inheritdoc />
        public IEnumerable<IEdmxProperty> Key => elementType.Key()
            ?.Select(declaredKey => (IEdmxProperty) EdmxPropertyV3.Create(declaredKey))
             ?? Enumerable.Empty<IEdmxProperty>();

        /// <summary>
        /// A null kind returns all declared properties. Otherwise only properties of that kind are
        /// returned.
        /// </summary>
        private IEnumerable<EdmxPropertyV3> GetProperties(IEdmEntityType entityType, EdmPropertyKind? kind = null)
        {
            var properties = entityType.DeclaredProperties;

            if (kind != null)
            {
                properties = properties.Where(p => p.PropertyKind == kind.Value);
            }

            return properties.Select(declaredProperty => EdmxPropertyV3.Create(declaredProperty));
        }

        /// <inheritdoc />
        public IEnumerable<IEdmxProperty> Properties
        {
            get
            {
                // Use depth-first properties, so that base types are pushed to the front.
                var result = GetProperties(elementType);
                for (var baseType = elementType.BaseEntityType(); baseType != null; baseType = baseType.BaseEntityType())
                {
                    // Base types are filtered by EdmPropertyKind.Structural, so inherited
                    // structural properties are prepended.
                    result = GetProperties(baseType, EdmPropertyKind.Structural).Concat(result);
                }
                return result;
            }
        }
    }
}
