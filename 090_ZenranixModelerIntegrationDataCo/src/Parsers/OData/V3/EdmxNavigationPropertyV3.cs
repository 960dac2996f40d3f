/*
 * Adapts a V3 navigation property and adds the declaring and target entity types, the multiplicity
 * and the partner to the base property wrapper. The association name is read by reflection from an
 * Association property on the runtime object, and each reflective step yields null if that member
 * is missing.
 */
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxNavigationPropertyV3 : EdmxPropertyV3, IEdmxNavigationProperty
    {
        [NotNull]
        private readonly IEdmNavigationProperty navigationProperty;

        public EdmxNavigationPropertyV3([NotNull] IEdmModel model, [NotNull] IEdmNavigationProperty navigationProperty)
            : base(model, navigationProperty)
        {
            this.navigationProperty = navigationProperty;
        }

        public IEdmxEntityType DeclaringEntityType => new EdmxEntityTypeV3(model, navigationProperty.DeclaringEntityType());

        public IEdmxEntityType Target => new EdmxEntityTypeV3(model, navigationProperty.ToEntityType());

        /// <summary>
        /// Casts the library's multiplicity enum straight to EdmxMultiplicity, so both enums must
        /// keep matching underlying values.
        /// </summary>
        public EdmxMultiplicity MultiplicityOfThisSide => (EdmxMultiplicity)navigationProperty.Multiplicity();

        /// <summary>
        /// Null when the partner's declaring type does not list the partner among its navigation
        /// properties; otherwise a new wrapper over the partner.
        /// </summary>
        [CanBeNull]
        public IEdmxNavigationProperty Partner =>
            !navigationProperty.Partner.DeclaringEntityType().NavigationProperties().Contains(navigationProperty.Partner)
                ? null
                : new EdmxNavigationPropertyV3(model, navigationProperty.Partner);

        public (string Namespace, string Name) QualifiedAssociationName
        {
            get
            {
                // If the runtime type has no Association property, association and both returned
                // names end up null.
                var association = navigationProperty.GetType().GetProperty("Association")?.GetValue(navigationProperty);
                var associationType = association?.GetType();
                var associationName = (string)associationType?.GetProperty("Name")?.GetValue(association);
                var proxyNamespace = (string)associationType?.GetProperty("Namespace")?.GetValue(association);

                return (proxyNamespace, associationName);
            }
        }
    }
}
