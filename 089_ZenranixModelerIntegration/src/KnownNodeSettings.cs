/*
 * Holds the fixed set of node setting flags used for web service data trees.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
	public static class KnownNodeSettings
	{
		/// <summary>
		/// Enables contract-first mode, expandable associations, visibility of several member kinds
		/// and inclusion of inherited attributes and associations.
		/// </summary>
		public static NodeSettings WebService => NodeSettings.IsContractFirst | NodeSettings.IsAssociationExpandable | NodeSettings.IsAutonumberVisible | NodeSettings.IsReferenceSetVisible | NodeSettings.IsBothReferenceDirectionVisible | NodeSettings.IsOptionalityVisible | NodeSettings.IsExposedNameVisible | NodeSettings.IsExposedItemNameVisible | NodeSettings.IsBinaryVisible | NodeSettings.AssociationsHaveEntityTypes | NodeSettings.IncludeInheritedAttributes | NodeSettings.IncludeInheritedAssociations;
	}
}
