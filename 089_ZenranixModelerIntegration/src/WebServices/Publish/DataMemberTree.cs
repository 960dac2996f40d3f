using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using DomainModels = Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    /// <summary>
    /// Supplies the tree view with member nodes for one entity: the parameter's entity when a
    /// parameter is given, otherwise the operation's return type entity. The tree has a single root
    /// entity node. Its top-level members are built once in the constructor, and association nodes
    /// add their children when checked. BuildDataMembers converts the checked top-level nodes into
    /// saved DataMember objects.
    /// </summary>
    public class DataMemberTree : TreeModelBase
    {
        /// <summary>
        /// Set when building for a parameter; GetMemberNodes then leaves out attributes that cannot
        /// be written.
        /// </summary>
        readonly bool isParameter;

        readonly RootEntityNode rootEntityNode;
        readonly List<DataMemberNode> members;
        readonly TreeViewAdv treeView;

        public DataMemberTree(PublishedOperation operation, PublishedParameter parameter, TreeViewAdv treeView)
        {
            if (parameter != null)
            {
                isParameter = true;

                rootEntityNode = new RootEntityNode(parameter.DataType.Entity);
                members = GetMemberNodes(parameter.DataType.Entity);
            }
            else
            {
                isParameter = false;

                rootEntityNode = new RootEntityNode(operation.ReturnType.Entity);
                members = GetMemberNodes(operation.ReturnType.Entity);
            }

            this.treeView = treeView;
        }

        public override IEnumerable GetChildren(TreePath treePath)
        {
            // An empty path is the invisible top, whose only child is the root entity node.
            if (treePath.IsEmpty())
            {
                return ListUtil.New(rootEntityNode);
            }
            if (treePath.LastNode is RootEntityNode)
            {
                return members;
            }

            return ((DataMemberNode)treePath.LastNode).Children;
        }

        public override bool IsLeaf(TreePath treePath)
        {
            // Only attribute nodes are leaves, so association nodes stay expandable even while
            // unchecked and childless.
            return treePath.LastNode is DataAttributeNode;
        }

        public void RaiseStructureChanged()
        {
            OnStructureChanged(new TreePathEventArgs());
        }

        public void CheckChildren(DataAssociationNode associationNode)
        {
            // A node not shown in the tree view has no match, and nothing is expanded or checked.
            TreeNodeAdv main = treeView.FindNodeByTag(associationNode);
            if (main == null)
            {
                return;
            }

            main.Expand();

            foreach (TreeNodeAdv sub in main.Children)
            {
                // Only attribute children are checked; nested associations stay unchecked, so
                // checking one association does not cascade further down.
                DataAttributeNode subAttributeNode = sub.Tag as DataAttributeNode;
                if (subAttributeNode != null)
                {
                    subAttributeNode.IsChecked = true;
                }
            }
        }

        internal List<DataMemberNode> GetMemberNodes(DomainModels.Entity entity)
        {
            List<DataMemberNode> childMembers = new List<DataMemberNode>();

            if (entity == null)
            {
                return childMembers;
            }

            List<string> elementNames = new List<string>();

            foreach (DomainModels.Attr attribute in entity.GetAttributes(true, true, false))
            {
                // Names are reserved in order, attributes before associations. Each name is passed
                // to GetUniqueName together with every name taken so far.
                string attributeElementName = StringUtil.GetUniqueName(attribute.Name, elementNames);
                elementNames.Add(attributeElementName);

                // The skip follows the name reservation, so an attribute left out for a parameter
                // still takes its element name. Later members therefore get the same names as in a
                // return type tree.
                if (isParameter && !attribute.CanWrite().Successful)
                {
                    continue;
                }

                childMembers.Add(new DataAttributeNode(this, attribute, attributeElementName));
            }

            foreach (DomainModels.AbstractAssociation association in entity.GetAssociations(true, DomainModels.AssociationDirection.Both, DomainModels.AssociationType.Association | DomainModels.AssociationType.Aggregation, false))
            {
                string memberElementName = StringUtil.GetUniqueName(association.Name, elementNames);
                elementNames.Add(memberElementName);

                DomainModels.Entity otherSide = association.OtherSide(entity);
                // Without an entity on the far end, the object element name is empty.
                string objectElementName = otherSide == null ? "" : otherSide.Name;

                DataAssociationNode nextNode = new DataAssociationNode(this, entity, association, memberElementName, objectElementName);
                childMembers.Add(nextNode);
            }

            return childMembers;
        }

        public List<DataMember> BuildDataMembers(IDocumentObject container)
        {
            List<DataMember> dataMembers = new List<DataMember>();

            // Only top-level members are visited; each association node builds its own subtree,
            // and nodes returning null are dropped.
            foreach (DataMemberNode dataMemberNode in members)
            {
                DataMember dataMember = dataMemberNode.BuildDataMember(container);
                if (dataMember != null)
                {
                    dataMembers.Add(dataMember);
                }
            }

            return dataMembers;
        }
    }
}
