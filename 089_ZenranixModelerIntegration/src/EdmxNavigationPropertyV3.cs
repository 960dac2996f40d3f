/*
 * Wraps an OData v3 IEdmNavigationProperty and adds navigation details to EdmxPropertyV3:
 * declaring and target entity types, multiplicity, partner and the association's qualified name.
 * Each getter builds a new wrapper. Multiplicity is a plain enum cast, so EdmxMultiplicity values
 * must match the library's values numerically.
 */
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <inheritdoc />
    public class EdmxNavigationPropertyV3 : EdmxPropertyV3, IEdmxNavigationProperty
    {
        [NotNull]
        private readonly IEdmNavigationProperty navigationProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxNavigationPropertyV3"/> class.
        /// </summary>
        /// <param name="navigationProperty">The navigation property.</param>
        public EdmxNavigationPropertyV3([NotNull] IEdmNavigationProperty navigationProperty) : base(navigationProperty)
        {
            this.navigationProperty = navigationProperty;
        }

        /// <inheritdoc />
        public IEdmxEntityType DeclaringEntityType => new EdmxEntityTypeV3(navigationProperty.DeclaringEntityType());

        /// <inheritdoc />
        public IEdmxEntityType Target => new EdmxEntityTypeV3(navigationProperty.ToEntityType());

        /// <inheritdoc />
        public EdmxMultiplicity Multiplicity => (EdmxMultiplicity)navigationProperty.Multiplicity();

        /// <inheritdoc />
        public IEdmxNavigationProperty Partner => new EdmxNavigationPropertyV3(navigationProperty.Partner);

        public (string PackageName, string ElementName) QualifiedAssociationName
        {
            get
            {
                var type = navigationProperty.GetType();
                // The association is read by reflection from a property named Association on the
                // runtime type. If that property is missing, the null-conditional chain leaves
                // both tuple parts null instead of throwing.
                var association = type.GetProperty("Association")?.GetValue(navigationProperty);
                
                var assocationType = association?.GetType();
                var assocationName = (string) assocationType?.GetProperty("Name")?.GetValue(association);
                var assocationSchema = (string) assocationType?.GetProperty("Namespace")?.GetValue(association);

                // Order is namespace, then name; NavigationPropertyNode joins them as
                // "schema.name" and compares these tuples to match nodes.
                return (assocationSchema, assocationName);
            }
        } 
    }
}
