/*
 * Holds the saved form of one association picked for a published web service parameter or return
 * type, and the members picked beneath it on the entity at the far end.
 * DataAssociationNode.BuildDataMember creates it from the editing tree, passing the association
 * identifier, element name, optional flag and container entity. It then fills ChildMembers with
 * the child members that node builds. Afterwards the instance answers usage collection, problem
 * checks and validity checks by handling its own identifier and recursing into each child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Descriptors;
using Zenranix.Modeler.Storage.Persistence;
using Zenranix.Modeler.Projects;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [ModelClass("WebServices", "DataAssociation")]
    public class DataAssociation : DataMember
    {
        #region Serialized

        /// <summary>
        /// Persisted through the AssociationId property; Association resolves it again on each
        /// read.
        /// </summary>
        private DomainModels.AssociationIdentifier associationId;
        /// <summary>
        /// Set only by the main constructor; the two container-only constructors pass null, and
        /// unlike the identifier it carries no ModelProperty attribute.
        /// </summary>
        readonly DomainModels.Entity containerEntity;
        readonly List<DataMember> childMembers;

        public DataAssociation(IDocumentObject container, DomainModels.AssociationIdentifier associationId, string elementName, bool isOptional, DomainModels.Entity containerEntity, string objectElementName) :
            base(container, elementName, isOptional)
        {
            this.associationId = associationId;
            this.containerEntity = containerEntity;
            this.childMembers = new List<DataMember>();
            this.ObjectElementName = objectElementName;
        }

        [UsedImplicitly]
        public DataAssociation(IDocumentObject container) :
            this(container, null, "", false, null, "")
        {
        }

        [UsedImplicitly]
        public DataAssociation(DataAssociation association) :
            this(association.Container, null, "", false, null, "")
        {
        }

        /// <summary>
        /// Returns the live list rather than a copy, which is how
        /// DataAssociationNode.BuildDataMember adds the members it builds.
        /// </summary>
        [ModelProperty("ChildMembers", RetentionType.Normal)]
        public List<DataMember> ChildMembers
        {
            get
            {
                return childMembers;
            }
        }

        #endregion

        #region Persistable

        [ModelProperty("Association", RetentionType.Normal)]
        public DomainModels.AssociationIdentifier AssociationId
        {
            get
            {
                return associationId;
            }
            set
            {
                associationId = value;
            }
        }

        [ModelProperty("ObjectElementName", RetentionType.Normal)]
        public string ObjectElementName
        {
            get;
            set;
        }

        public DomainModels.AbstractAssociation Association
        {
            get
            {
                return Common.IdentifierUtil.ApplyResolve(associationId, this);
            }
        }

        public DomainModels.Entity ContainerEntity
        {
            get
            {
                return containerEntity;
            }
        }

        #endregion

        /// <summary>
        /// Flattens the nested members depth first: whatever base.AllMembers yields, followed by
        /// each child's own AllMembers in list order. A child association therefore contributes its
        /// entire subtree.
        /// </summary>
        public override IEnumerable<DataMember> AllMembers
        {
            get
            {
                var childMembers = from c in ChildMembers
                                   from m in c.AllMembers
                                   select m;

                return base.AllMembers.Concat(childMembers);
            }
        }

        public override void CollectUsages(Usages usages)
        {
            // The association registers its own usage before recursing, so the identifier counts
            // as used even when no child member refers to anything.
            usages.AddUsage(this, AssociationId, "");
            foreach (DataMember childMember in ChildMembers)
            {
                childMember.CollectUsages(usages);
            }
        }

        /// <summary>
        /// Checks only the children; the association identifier itself raises no problem here.
        /// </summary>
        internal override void Check(Problems problems)
        {
            foreach (DataMember childMember in ChildMembers)
            {
                childMember.Check(problems);
            }
        }

        internal override bool IsValid(DomainModels.Entity entity)
        {
            // Uses the same association filter as DataMemberTree.GetMemberNodes, so only
            // associations that could be offered in the tree are recognised.
            List<DomainModels.AbstractAssociation> associations = entity.GetAssociations(true, DomainModels.AssociationDirection.Both, DomainModels.AssociationType.Association | DomainModels.AssociationType.Aggregation, false);
            DomainModels.AbstractAssociation current = associations.FirstOrDefault(a => a.Identifier.Equals(associationId));
            if (current == null)
            {
                return false;
            }

            DomainModels.Entity nextEntity = current.OtherSide(entity);
            // With no entity on the other side the children cannot be tested, so the association
            // alone counts as valid.
            if (nextEntity == null)
            {
                return true;
            }

            // An empty child list passes, because All returns true for no elements.
            return childMembers.All(c => c.IsValid(nextEntity));
        }

    }
}
