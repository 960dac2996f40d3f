/*
 * Is the editing tree node for one association of an entity, built by
 * DataMemberTree.GetMemberNodes. Its children are created lazily: checking the node fills them
 * from the entity on the far end of the association, and unchecking it discards them.
 * BuildDataMember turns the checked parts of this subtree into a DataAssociation. It returns
 * nothing when no checked member survives underneath.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using DomainModels = Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class DataAssociationNode : DataMemberNode
    {
        /// <summary>
        /// The entity the association is seen from; OtherSide and GetDataType are evaluated
        /// relative to it.
        /// </summary>
        readonly DomainModels.Entity containerEntity;

        readonly DomainModels.AbstractAssociation association;
        readonly List<DataMemberNode> children;

        public DataAssociationNode(DataMemberTree model, DomainModels.Entity containerEntity, DomainModels.AbstractAssociation association, string elementName, string objectElementName) :
            base(model, elementName)
        {
            this.containerEntity = containerEntity;
            this.association = association;
            this.children = new List<DataMemberNode>();
            this.ObjectElementName = objectElementName;
        }

        public override List<DataMemberNode> Children
        {
            get
            {
                return children;
            }
        }

        public DomainModels.AbstractAssociation Association
        {
            get
            {
                return association;
            }
        }

        /// <summary>
        /// Shows the association identifier, not the possibly adjusted ElementName.
        /// </summary>
        public override string Name
        {
            get
            {
                return association.Identifier.ToString();
            }
        }

        public override string Type
        {
            get
            {
                return association.GetDataType(containerEntity).ToString();
            }
        }

        public override Image Image
        {
            get
            {
                return ImageRegistry.Get(association);
            }
        }

        public override bool IsChecked
        {
            get
            {
                return base.IsChecked;
            }
            set
            {
                // Children is rebuilt on every assignment, so unchecking throws away the children
                // and every check made on them, and checking again starts from fresh nodes.
                base.IsChecked = value;

                Children.Clear();
                if (value)
                {
                    CreateChildMembers();
                }

                // The structure change is raised before CheckChildren, so the tree view reflects
                // the rebuilt list before its nodes are searched and walked.
                Model.RaiseStructureChanged();
                Model.CheckChildren(this);
            }
        }

        public string ObjectElementName
        {
            get;
            set;
        }

        public void CreateChildMembers()
        {
            // A null far-end entity leaves the node without children, and BuildDataMember then
            // drops it.
            DomainModels.Entity entity = association.OtherSide(containerEntity);
            if (entity != null)
            {
                Children.AddRange(Model.GetMemberNodes(entity));
            }
        }

        internal override DataMember BuildDataMember(IDocumentObject container)
        {
            if (!IsChecked)
            {
                return null;
            }

            // The new association becomes the container of every child member built below.
            DataAssociation dataAssociation = new DataAssociation(container, this.Association.Identifier, ElementName, IsOptional, this.containerEntity, ObjectElementName);

            foreach (DataMemberNode child in Children)
            {
                DataMember childMember = child.BuildDataMember(dataAssociation);
                if (childMember != null)
                {
                    dataAssociation.ChildMembers.Add(childMember);
                }
            }

            // For example, a checked association whose children are all unchecked yields no child
            // members and is dropped entirely, instead of being saved empty.
            if (!dataAssociation.ChildMembers.Any())
            {
                return null;
            }

            return dataAssociation;
        }
    }
}
