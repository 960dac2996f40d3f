/*
 * Wraps a navigation property and resolves its declaring and target entity types, its partner and
 * its multiplicity. It also derives an association name that both ends of a partnered pair compute
 * identically.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxNavigationPropertyV4 : EdmxPropertyV4, IEdmxNavigationProperty
{
    [NotNull] private readonly IEdmNavigationProperty navigationProperty;

    public EdmxNavigationPropertyV4([NotNull] IEdmModel model, [NotNull] IEdmNavigationProperty navigationProperty) : base(model, navigationProperty)
    {
        this.navigationProperty = navigationProperty;
    }

    public IEdmxEntityType DeclaringEntityType => new EdmxEntityTypeV4(model, navigationProperty.DeclaringEntityType());

    public IEdmxEntityType Target => new EdmxEntityTypeV4(model, navigationProperty.ToEntityType());

    /// <summary>
    /// This side's multiplicity is read from the partner, which points back here; without a partner
    /// it is taken as Many.
    /// </summary>
    public EdmxMultiplicity MultiplicityOfThisSide =>
        (EdmxMultiplicity?)navigationProperty.Partner?.TargetMultiplicity() ?? EdmxMultiplicity.Many;

    [CanBeNull] public IEdmxNavigationProperty Partner => navigationProperty.Partner is not null ? new EdmxNavigationPropertyV4(model, navigationProperty.Partner) : null;

    public (string Namespace, string Name) QualifiedAssociationName
    {
        get
        {
            var ns = navigationProperty.DeclaringEntityType().Namespace;
            var partner = Partner;
            if (partner is null) return (ns, Name);

            var isCollectionSide = !navigationProperty.Type.IsCollection();
            var isToOneSide = MultiplicityOfThisSide is EdmxMultiplicity.One or EdmxMultiplicity.ZeroOrOne;

            // Example: Order.Customer (single-valued, with partner Customer.Orders, a collection)
            // gets (true,false) and puts the partner first. Customer.Orders gets (false,true) and
            // puts itself first, so both ends yield Orders_Customer. In any other case, whichever
            // name compares greater goes first.
            var nameThisFirst = (isCollectionSide, isToOneSide) switch
            {
                (true, false) => false,
                (false, true) => true,
                _ => string.Compare(Name, partner.Name) > 0
            };

            var name = nameThisFirst ? $"{Name}_{partner.Name}" : $"{partner.Name}_{Name}";
            return (ns, name);
        }
    }
}
