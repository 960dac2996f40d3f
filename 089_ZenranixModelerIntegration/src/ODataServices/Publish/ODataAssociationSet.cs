/*
 * Turns a pair of published association ends into the two ends of an OData association set. It
 * decides which side is parent and which is child, sets their multiplicities, and gives them role
 * names that differ from each other. The constructor needs the first side; the second may be null,
 * in which case its end is kept but marked as not exposed. FindFrom and FindTo then map a
 * published end back to the opposite end or to the matching end.
 */
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ODataAssociationSet
    {
        public ODataAssociationSet(PublishedAssociationEnd side1, PublishedAssociationEnd side2)
        {
            var association = side1.Association;
            var service = side1.Container.Container;
            var exposedNameEnd1 = side1.Container.EntitySet;
            // The set whose entity type matches side1's entity; First throws if the service has no
            // such set.
            var exposedNameEnd2 = service.EntitySets.First(es => es.EntityType.EntityId == side1.EntityId);

            // With equal exposed names this end gets the suffix, e.g. both sides named Orders give
            // end1 Orders_2 and end2 Orders.
            var end1 = new ODataAssociationEnd
            {
                Container = this,
                Role = UniqueExposedName(side1, side2, true),
                EntityName = exposedNameEnd2.EntityType.ExposedName,
                EntitySet = exposedNameEnd2.ExposedName,
                IsExposed = true,
                AssociationEnd = side1
            };
            var end2 = new ODataAssociationEnd
            {
                Container = this,
                Role = UniqueExposedName(side2, side1, false),
                EntityName = exposedNameEnd1.EntityType.ExposedName,
                EntitySet = exposedNameEnd1.ExposedName,
                IsExposed = side2 != null,
                AssociationEnd = side2
            };
            ODataAssociationEnd parentEnd;
            ODataAssociationEnd childEnd;
            // Side1 becomes the child when there is no association or when its entity is a
            // specialization of the association's child entity.
            if (association == null || side1.Entity.IsSpecializationOf(association.ChildEntity))
            {
                parentEnd = end2;
                childEnd = end1;
            }
            else
            {
                parentEnd = end1;
                childEnd = end2;
            }
            // The parent end is ZeroOrOne only for one-to-one associations; otherwise, including a
            // null association, it is ZeroOrMore.
            parentEnd.Multiplicity = association != null && association.GetMultiplicity() == MultiplicityType.OneToOne
                ? EndMultiplicity.ZeroOrOne
                : EndMultiplicity.ZeroOrMore;
            // The child end is ZeroOrMore only for many-to-many associations; otherwise it is ZeroOrOne.
            childEnd.Multiplicity = association != null && association.GetMultiplicity() == MultiplicityType.ManyToMany
                ? EndMultiplicity.ZeroOrMore
                : EndMultiplicity.ZeroOrOne;

            // Only fills roles that are still null, as happens for an end without a published
            // side; the clash check below runs afterwards, so it also catches names chosen here.
            InitRoles(parentEnd, childEnd);
            if (parentEnd.Role == childEnd.Role)
            {
                parentEnd.Role = parentEnd.Role + "_2";
            }

            ParentEnd = parentEnd;
            ChildEnd = childEnd;
            Name = side1.ExposedAssociationName;
        }

        /// <summary>
        /// A ZeroOrMore end takes its entity set name as role, any other end its entity name.
        /// </summary>
        private static void InitRoles(params ODataAssociationEnd[] ends)
        {
            foreach (var end in ends)
            {
                if (end.Role == null)
                    end.Role = end.Multiplicity == EndMultiplicity.ZeroOrMore ? end.EntitySet : end.EntityName;
            }
        }

        public string Name { get; set; }
        public ODataAssociationEnd ParentEnd { get; set; }
        public ODataAssociationEnd ChildEnd { get; set; }

        /// <summary>
        /// Returns the end opposite to the given published end, or null when neither end holds it.
        /// </summary>
        public ODataAssociationEnd FindFrom(PublishedAssociationEnd associationEnd)
        {
            if (ParentEnd.AssociationEnd == associationEnd)
                return ChildEnd;
            if (ChildEnd.AssociationEnd != associationEnd)
                return null;
            return ParentEnd;
        }

        /// <summary>
        /// Returns the end that holds the given published end itself, or null when neither does.
        /// </summary>
        public ODataAssociationEnd FindTo(PublishedAssociationEnd associationEnd)
        {
            if (ParentEnd.AssociationEnd == associationEnd)
                return ParentEnd;
            if (ChildEnd.AssociationEnd != associationEnd)
                return null;
            return ChildEnd;
        }

        private static string UniqueExposedName(PublishedAssociationEnd thisSide, PublishedAssociationEnd otherSide, 
            bool isSecond)
        {
            if (thisSide == null)
            {
                return null;
            }
            if (otherSide == null || thisSide.ExposedName != otherSide.ExposedName)
            {
                return thisSide.ExposedName;
            }
            if (isSecond)
            {
                return thisSide.ExposedName + "_2";
            }
            return thisSide.ExposedName;
        }
    }
}
