/*
 * Lists the directions in which an association can be navigated.
 */
namespace Zenranix.Modeler.Integration
{
	public enum AssociationNavigability
	{
		BothDirections,
		ParentToChild,
		ChildToParent
	}
}
