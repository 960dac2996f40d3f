namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Linq;

	/// <summary>
	/// Enum AssociationNavigability
	/// </summary>
	public enum AssociationNavigability
	{
		/// <summary>
		/// Both directions
		/// </summary>
		BothDirections,
		/// <summary>
		/// Association from parent to child
		/// </summary>
		ParentToChild,
		/// <summary>
		/// Association from child to parent
		/// </summary>
		ChildToParent
	}
}
