/*
 * Owner matters only for ReferenceSet; otherwise Default. Multiplicity: ReferenceSet is
 * ManyToMany, else owner Both gives OneToOne and anything else OneToMany.
 */
namespace Zenranix.Modeler.DomainModels
{
	public static class AssociationUtil
	{
		public static AssociationOwner GetOwner(this IAssociation association)
		{
			return association.Type == AssociationType.ReferenceSet ? association.Owner : AssociationOwner.Default;
		}

		public static MultiplicityType GetMultiplicity(this IAssociation association)
		{
			if (association.Type == AssociationType.ReferenceSet)
			{
				return MultiplicityType.ManyToMany;
			}
			return association.Owner == AssociationOwner.Both ? MultiplicityType.OneToOne : MultiplicityType.OneToMany;
		}
	}
}
