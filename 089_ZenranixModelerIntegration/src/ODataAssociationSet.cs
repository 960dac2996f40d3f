/*
 * Models one association between published resources as a parent end and a child end. The
 * constructor works out both ends from the first side's context, chooses which one is the parent,
 * sets multiplicities and fills in missing roles. FindFrom and FindTo then find ends by the
 * association member that produced them.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public class ODataAssociationSet
    {
        public ODataAssociationSet(DataAssociation side1, DataAssociation side2)
        {
            var association = side1.Association;
            var publishedODataService = side1.FindContaining<PublishedODataService>();
            var resource = side1.FindContaining<PublishedODataResource>();
            // First throws if the entity that side1 points to is not published.
            var side1Resource = publishedODataService.Resources.First(r => r.DataEntity.EntityId == side1.EntityId);

            var side1End = new ODataAssociationEnd
            {
                Container = this,
                Role = AssociationUtil.UniqueExposedName(side1, side2, true),
                EntityName = side1Resource.ExposedName,
                EntitySet = side1Resource.Path,
                IsExposed = true,
                DataAssociation = side1
            };
            // side2 may be null. Its end then has no role, is not exposed, and takes its entity
            // from the resource that contains side1.
            var side2End = new ODataAssociationEnd
            {
                Container = this,
                Role = side2 != null ? AssociationUtil.UniqueExposedName(side2, side1, false) : null,
                EntityName = resource.ExposedName,
                EntitySet = resource.Path,
                IsExposed = side2 != null,
                DataAssociation = side2
            };

            // side1 becomes the child end when there is no association or when its entity
            // specializes the association's child entity. Otherwise it becomes the parent end.
            var (parentEnd, childEnd) = (association == null || side1.Entity.IsSpecializationOf(association.ChildEntity)) ? (side2End, side1End) : (side1End, side2End);
            // A one-to-many association gives a ZeroOrMore parent and a ZeroOrOne child.
            // One-to-one gives ZeroOrOne on both ends, and many-to-many gives ZeroOrMore on both
            // ends.
            parentEnd.Multiplicity = association != null && (association.GetMultiplicity() == MultiplicityType.OneToOne)
                    ? EndMultiplicity.ZeroOrOne
                    : EndMultiplicity.ZeroOrMore;
            childEnd.Multiplicity = association != null && (association.GetMultiplicity() == MultiplicityType.ManyToMany)
                    ? EndMultiplicity.ZeroOrMore
                    : EndMultiplicity.ZeroOrOne;

            InitRoles(parentEnd, childEnd);

            ParentEnd = parentEnd;
            ChildEnd = childEnd;
            Name = side1.ExposedAssociationName;
        }

        /// <summary>
        /// A missing role is filled with the entity set for a ZeroOrMore end and with the entity
        /// name otherwise. This runs after multiplicities are set because it depends on them.
        /// </summary>
        private static void InitRoles(params ODataAssociationEnd[] ends)
        {
            foreach (var item in ends)
            {
                if (item.Role == null)
                {
                    item.Role = item.Multiplicity == EndMultiplicity.ZeroOrMore ? item.EntitySet : item.EntityName;
                }
            }
        }

        public string Name { get; set; }
        public ODataAssociationEnd ParentEnd { get; set; }
        public ODataAssociationEnd ChildEnd { get; set; }

        /// <summary>
        /// Returns the end opposite the given member, or null when this set does not contain the
        /// member. Members are compared by reference.
        /// </summary>
        public ODataAssociationEnd FindFrom(IDataAssociation dataAssociation)
        {
            if (ParentEnd.DataAssociation == dataAssociation)
            {
                return ChildEnd;
            }
            if (ChildEnd.DataAssociation == dataAssociation)
            {
                return ParentEnd;
            }
            return null;
        }

        /// <summary>
        /// Returns the end that the given member itself produced, or null when this set does not
        /// contain the member.
        /// </summary>
        public ODataAssociationEnd FindTo(IDataAssociation dataAssociation)
        {
            if (ParentEnd.DataAssociation == dataAssociation)
            {
                return ParentEnd;
            }
            if (ChildEnd.DataAssociation == dataAssociation)
            {
                return ChildEnd;
            }
            return null;
        }
    }
}
