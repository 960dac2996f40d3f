namespace Zenranix.Modeler.DomainModels.Paths
{
	/// <summary>
	/// Enum PathAssociationType
	/// </summary>
	public enum PathAssociationType
	{
		/// <summary>
		/// Only single references.
		/// </summary>
		Ref,

		/// <summary>
		/// Only reference sets.
		/// </summary>
		RefSet,

		/// <summary>
		/// Either kind of association.
		/// </summary>
		RefOrRefSet,

		/// <summary>
		/// The arbitrary
		/// </summary>
		Arbitrary
	}
}
