/*
 * Whether an association navigates both ways or only from parent to child.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public enum AssociationNavigability
    {
        BothDirections,
        ParentToChild,
    }
}
