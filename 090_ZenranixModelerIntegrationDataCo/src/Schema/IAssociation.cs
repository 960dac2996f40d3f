/*
 * Links a parent and a child entity, naming the navigation property on each end, with cardinality,
 * owner and navigability. Update and create permissions are given separately for the parent side
 * and the child side. Only PlatformSupport can be set.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IAssociation
    {
        string Name { get; }

        string QualifiedName { get; }

        IEntity Parent { get; }

        string ParentNavigationProperty { get; }

        IEntity Child { get; }

        string ChildNavigationProperty { get; }

        AssociationType Type { get; }

        AssociationOwner Owner { get; }

        ElementDocumentation Documentation { get; }

        AssociationNavigability Navigability { get; }

        PlatformSupport PlatformSupport { get; set; }

        string Id { get; }

        bool UpdatableFromChild { get; }

        bool UpdatableFromParent { get; }

        bool CreatableFromChild { get; }

        bool CreatableFromParent { get; }
    }
}
