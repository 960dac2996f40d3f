/*
 * Builds the data members for an entity: its attributes first, optionally only the valid ones, and
 * then, if asked, one DataAssociation for each association, whose children are built recursively
 * for the entity on the other side. A single seenAssociations list is shared through the whole
 * recursion, so each association identifier is expanded at most once in the tree, which stops
 * cycles. The results are lazy iterators.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.WebServices
{
    public static class DataMemberFactory
    {
        private static IEnumerable<DataAttribute> CreateDataAttributes(IDocumentObject container, IEntity entity)
        {
            // A null entity yields an empty sequence instead of throwing.
            if (entity != null)
                foreach (IAttr attribute in entity.GetAttributes(true, true))
                    yield return new DataAttribute(container, attribute.Identifier);
        }

        private static IEnumerable<DataAttribute> CreateValidDataAttributes(IDocumentObject container, IEntity entity)
        {
            // Validity is checked against the same entity the attributes were read from.
            return CreateDataAttributes(container, entity).Where(dataAttribute => dataAttribute.IsValid(entity));
        }

        public static IEnumerable<DataAssociation> CreateDataAssociations(IDocumentObject container, IEntity entity, bool includeOnlyValidAttributes = true, bool includeDataAssociations = false, List<AssociationIdentifier> seenAssociations = null)
        {
            if (entity != null)
            {
                // Created only at the top-level call and then passed down, so every recursive
                // level adds to and reads from this one list.
                if (seenAssociations == null)
                    seenAssociations = new List<AssociationIdentifier>();
                foreach (IAssociation association in entity.GetAssociations(true, AssociationDirection.Both))
                {
                    // For example, an association between A and B that was expanded from A is
                    // skipped when B's associations are walked; without this, cyclic models would
                    // recurse forever.
                    if (seenAssociations.Contains(association.Identifier))
                        continue;
                    // Recorded before recursing, so the nested call for the other side already
                    // sees it.
                    seenAssociations.Add(association.Identifier);
                    IEntity otherSide = association.OtherSide(entity);
                    // An association with no other side is still marked as seen but produces
                    // nothing.
                    if (otherSide == null)
                        continue;
                    var dataAssociation = new DataAssociation(container, association.Identifier, otherSide.Identifier);
                    // The recursion keeps the same flags and seen list, and AddRange enumerates
                    // the children at this point.
                    dataAssociation.ChildMembers.AddRange(CreateDataMembers(container, otherSide, includeOnlyValidAttributes, includeDataAssociations, seenAssociations));
                    yield return dataAssociation;
                }
            }
        }

        public static IEnumerable<DataMember> CreateDataMembers(IDocumentObject container, IEntity entity, bool includeOnlyValidAttributes = true, bool includeDataAssociations = false, List<AssociationIdentifier> seenAssociations = null)
        {
            // Attributes always come before associations in the result.
            foreach (DataAttribute attribute in includeOnlyValidAttributes ? CreateValidDataAttributes(container, entity) : CreateDataAttributes(container, entity))
                yield return attribute;
            if (includeDataAssociations)
                foreach (DataAssociation association in CreateDataAssociations(container, entity, includeOnlyValidAttributes, includeDataAssociations, seenAssociations))
                    yield return association;
        }
    }
}
