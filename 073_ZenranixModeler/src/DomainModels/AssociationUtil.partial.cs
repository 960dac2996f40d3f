/*
 * Extension methods that work out an association's owner and multiplicity from its type and owner,
 * and test its navigability through its capabilities.
 */
using System;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DomainModels
{
	public static class AssociationUtil
	{
		public static AssociationOwner GetOwner(this IAssociation association)
		{
			// Only a ReferenceSet reports its stored owner. Every other type reports Default.
			if (association.Type == AssociationType.ReferenceSet)
			{
				return association.Owner;
			}
			return AssociationOwner.Default;
		}

		public static MultiplicityType GetMultiplicity(this IAssociation association)
		{
			// Type is checked before owner, so a ReferenceSet gives ManyToMany whatever its owner.
			// Otherwise an owner of Both gives OneToOne, and any other owner gives OneToMany.
			if (association.Type == AssociationType.ReferenceSet)
			{
				return MultiplicityType.ManyToMany;
			}
			else if (association.Owner == AssociationOwner.Both)
			{
				return MultiplicityType.OneToOne;
			}
			return MultiplicityType.OneToMany;
		}

		public static bool IsOneWayNavigable(this IAssociation association)
		{
			return association.Capabilities.Navigability == Navigability.ParentToChild;
		}
	}

}
