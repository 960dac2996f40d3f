/*
 * Links a parent and a child entity through navigation properties, with type, owner, navigability
 * and create or update flags. Id is recomputed on every read from both remote ids and both
 * property names, so changing any of them changes the Id.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Association : IAssociation
{
    public string Id
    {
        get
        {
            // A missing entity or remote id becomes null, which renders as empty text; with no
            // Parent this gives "/Orders_Customers/Customer".
            return ODataIdGenerator.GenerateAssociationId(Parent?.RemoteIdentifier?.GetRemoteIdAsString(), ParentNavigationProperty, Child?.RemoteIdentifier?.GetRemoteIdAsString(), ChildNavigationProperty);
        }
    }

    public string Name { get; set; }
    public string QualifiedName { get; set; }

    public IEntity Parent { get; set; }
    public string ParentNavigationProperty { get; set; }
    public IEntity Child { get; set; }
    public string ChildNavigationProperty { get; set; }

    public AssociationType Type { get; set; }

    public AssociationOwner Owner { get; set; }

    public AssociationNavigability Navigability { get; set; }

    public bool UpdatableFromChild { get; set; }
    public bool UpdatableFromParent { get; set; }
    public bool CreatableFromChild { get; set; }
    public bool CreatableFromParent { get; set; }

    public PlatformSupport PlatformSupport { get; set; }

    public ElementDocumentation Documentation { get; set; }
}
