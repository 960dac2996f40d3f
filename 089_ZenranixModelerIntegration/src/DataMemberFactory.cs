/*
 * Builds data members from an entity: one data attribute for each attribute the entity returns,
 * optionally kept only if it validates. If requested, it then adds one data association for each
 * child association whose other side resolves, each filled recursively with members of that other
 * side. All methods are lazy iterators, so nothing is built until the result is enumerated. A
 * seenAssociations list, shared through the recursion, stops any association from being expanded
 * twice.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	public static class DataMemberFactory
	{
		private static IEnumerable<IDataAttribute> CreateDataAttributes(IDocumentObject container, IEntity entity)
		{
			if (entity != null)
			{
				foreach (IAttr attribute in entity.GetAttributes(true, true))
				{
					yield return new DataAttribute(container, attribute.Identifier);
				}
			}
			yield break;
		}

		private static IEnumerable<IDataAttribute> CreateValidDataAttributes(IDocumentObject container, IEntity entity)
		{
			return CreateDataAttributes(container, entity).Where(dataAttribute => dataAttribute.IsValid(entity));
		}

		public static IEnumerable<IDataAssociation> CreateDataAssociations(IDocumentObject container, IEntity entity, bool includeOnlyValidAttributes = true, bool includeDataAssociations = false, List<AssociationIdentifier> seenAssociations = null)
		{
			if (entity == null)
			{
				yield break;
			}

			// Created once at the top-level call and then passed down, so every nested level
			// checks and adds to the same list.
			if (seenAssociations == null)
			{
				seenAssociations = new List<AssociationIdentifier>();
			}

			foreach (IAssociation association in entity.GetAssociations(true, AssociationDirection.Child))
			{
				if (seenAssociations.Contains(association.Identifier))
				{
					continue;
				}

				// Recorded before recursing, so the same association met again deeper in the tree
				// is skipped instead of recursing without end.
				seenAssociations.Add(association.Identifier);

				IEntity otherSide = association.OtherSide(entity);
				if (otherSide == null)
				{
					continue;
				}

				var da = new DataAssociation(container, association.Identifier, otherSide.Identifier);
				// The new association becomes the container of the other side's members, which are
				// built with the same flags and the same seen list.
				da.ChildMembers.AddRange(CreateDataMembers(da, otherSide, includeOnlyValidAttributes, includeDataAssociations, seenAssociations));
				yield return da;
			}
			yield break;
		}

		public static IEnumerable<IDataMember> CreateDataMembers(IDocumentObject container, IEntity entity, bool includeOnlyValidAttributes = true, bool includeDataAssociations = false, List<AssociationIdentifier> seenAssociations = null)
		{
			IEnumerable<IDataAttribute> dataAttributes = includeOnlyValidAttributes
			                                             	? CreateValidDataAttributes(container, entity)
			                                             	: CreateDataAttributes(container, entity);

			foreach (var dataAttribute in dataAttributes)
			{
				yield return dataAttribute;
			}

			if (!includeDataAssociations)
			{
				yield break;
			}

			foreach (IDataAssociation dataAssociation in CreateDataAssociations(container, entity, includeOnlyValidAttributes, includeDataAssociations, seenAssociations))
			{
				yield return dataAssociation;
			}
			yield break;
		}
	}
}
