/*
 * An association view that can be deleted and exposes its AbstractAssociation.
 */
#nullable disable
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels
{ 
	public interface IAbstractAssociationView : IDeletable
	{
		AbstractAssociation AbstractAssociation { get; }
	}
}
