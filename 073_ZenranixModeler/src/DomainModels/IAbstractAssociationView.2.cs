/*
 * Internal, deletable view contract that exposes its AbstractAssociation.
 */
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Modeler.Common;

	internal interface IAbstractAssociationView : IDeletable
	{
		AbstractAssociation AbstractAssociation
		{
			get;
		}
	}
}
