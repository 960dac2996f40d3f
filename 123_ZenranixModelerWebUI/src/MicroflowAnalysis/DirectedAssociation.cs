using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.WebUI.MicroflowAnalysis
{
	/// <summary>
	/// An association followed from one of its entities; equal when both ids are equal, so a set
	/// keeps each followed direction once. The association id may be null for a path step without
	/// an association.
	/// </summary>
	public sealed record DirectedAssociation(EntityIdentifier FromEntityId, AssociationIdentifier AssociationId);
}
