/*
 * Builds and edits the check-box tree of an entity's data members. BuildTree creates a fresh
 * DataMemberNodeFactory and a root node, and the factory then produces the child nodes. Entity
 * children are expanded eagerly up to a fixed depth and made lazy below it or when they repeat an
 * ancestor's entity. Checked nodes are always built at once. RefreshDataMember later copies the
 * check states back into the model's ChildMembers lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Eto.Drawing;


namespace Zenranix.Modeler.Integration
{
    public class DataEntityNode : DataMemberNode
    {
        /// <summary>
        /// The root's children are built at depth 1, so unchecked entity nodes at depths 1 to 3 are
        /// expanded eagerly and deeper ones are made lazy.
        /// </summary>
        const int MAX_NON_LAZY_DEPTH = 3;

        /// <summary>
        /// The protected constructor is for child nodes that have a parent; the private one below
        /// is used only by BuildTree for the root.
        /// </summary>
        protected DataEntityNode(IDataEntityBase element, DataMemberNode parent, DataMemberNodeFactory factory,bool optimizedXml = false) : base(element, parent, GetIcon(element),factory,optimizedXml)
        {
            DataEntity = element;
        }

        DataEntityNode(IDataEntityBase element, DataMemberNodeFactory factory,bool optimizedXml = false) : base(element, GetIcon(element),factory,optimizedXml)
        {
            DataEntity = element;
        }

        public override string Name => Entity != null ? Entity.Identifier.ToString() : string.Empty;

        /// <summary>
        /// In optimized output the item name takes the place of the exposed name for duplicate
        /// checks.
        /// </summary>
        public override string TopLevelName => OptimizedXml ? ExposedItemName : ExposedName;

        public IDataEntityBase DataEntity { get; }
        public override string ExposedName
        {
            get { return DataMember.ExposedName; }
            set
            {
            }
        }

        public string ExposedItemName
        {
            get { return DataEntity.GetExposedItemName();  }
            set
            {
                // Edits are ignored when CanSetExposedItemName fails, for example on the root.
                if (CanSetExposedItemName.Failed) { return; }
                DataEntity.ExposedItemName = value;
            }
        }

        IEntity Entity => DataEntity.Entity;

        protected override Result ValidateTopLevelName
        {
            get
            {
                // CheckIf takes a lambda, so the exposed-name check runs only for non-optimized
                // output; the item name is always checked.
                var result = Result.CheckIf(!OptimizedXml,()=> WsdlUtil.CheckExposedName($"member '{Name}'", ExposedName, "exposed name"));
                result = result.And(WsdlUtil.CheckExposedName($"member '{Name}'", ExposedItemName, "exposed item name"));
                return result.And(Result.Conditional(!HasDuplicateTopLevelName(), (LocalizableString)$"Member '{Name}' has an exposed'{(OptimizedXml?" item":"")}' name '{TopLevelName}' that already exists."));
            }
        }

        public override Result CanSetExposedName
        {
            get
            {
                // These conditions combine, so a root node in optimized output reports both
                // failures.
                var result = Result.Conditional(!IsRoot, (LocalizableString)"The exposed name of the root entity cannot be set.");
                result = result.And(Result.Conditional(!OptimizedXml, (LocalizableString)"This service has optimized output, so exposed names of associations are not relevant"));
                return result.And(CanBeChanged("The exposed name"));
            }
        }

        public override Result CanSetExposedItemName 
            => Result.Conditional(!IsRoot, (LocalizableString)"The exposed item name of the root entity cannot be set.").And(CanBeChanged("The exposed item name"));

        static Image GetIcon(IDataEntityBase dataEntity)
        {
            // The cast throws for any IDataEntityBase that does not derive from DataEntityBase.
            return ((DataEntityBase)dataEntity).EtoImage;
        }

        public DataMemberNodeFactory Factory => factory;

        public static DataEntityNode BuildTree(IDataEntityBase rootDataEntity,bool optimizedXml = false)
        {
            var factory = new DataMemberNodeFactory();

            var rootNode = new DataEntityNode(rootDataEntity, factory, optimizedXml);
            // The root starts at depth 1; the factory stays shared by every node created under it.
            rootNode.InitChildren(1);
            return rootNode;
        }

        public void RefreshDataMember()
        {
            // Each child is matched to the existing model member through Compare, not by
            // reference.
            this.Children.ForEach(child =>
            {
                var existingChildDataMember = DataEntity.ChildMembers.FirstOrDefault(m => m.Compare(child.Object));
                if (child.IsChecked && child is DataEntityNode dataEntityChildNode)
                {
                    // A checked entity child is synchronized before it is attached, so its own
                    // ChildMembers list already reflects its subtree.
                    dataEntityChildNode.RefreshDataMember();
                }
                // When a child is checked but has no matching member, the child's data member is
                // added; when it is unchecked but one exists, it is removed. All other cases leave
                // the list unchanged.
                if (child.IsChecked && existingChildDataMember == null)
                {
                    DataEntity.ChildMembers.Add(child.DataMember);
                }
                if (!child.IsChecked && existingChildDataMember != null)
                {
                    DataEntity.ChildMembers.Remove(child.DataMember);
                }
            });
        }

        void InitChildren(int depth)
        {
            // The lazy path captures depth in a closure, so the factory runs only when the
            // children are first needed.
            if (ShouldMakeLazy(depth))
            {
                MakeLazy(() => CreateChildNodes(depth).OfType<INode>().ToList());
            }
            else
            {
                AddRange(CreateChildNodes(depth));
            }
        }

        List<Node<IDataMember>> CreateChildNodes(int depth)
        {
            var newNodes = new List<Node<IDataMember>>();
            // Checked children are sorted first, since true sorts above false in descending order.
            // Node types other than attribute or entity nodes are dropped.
            factory.CreateChildren(this).OrderByDescending(child => child.IsChecked).ForEach(child =>
            {
                switch (child)
                {
                    case DataAttributeNode attributeNode:
                        newNodes.Add(attributeNode);
                        break;
                    case DataEntityNode dataEntityChild:
                        {
                            // Entity children are initialized one level deeper, which builds the
                            // eager part of the tree recursively.
                            dataEntityChild.InitChildren(depth + 1);
                            newNodes.Add(dataEntityChild);
                            break;
                        }

                }
            });
            return newNodes;
        }

        bool ShouldMakeLazy(int depth)
        {
            // Example: an unchecked node at depth 4 becomes lazy. A checked node is never lazy,
            // even at depth 5 or when it repeats an ancestor's entity.
            return (depth > MAX_NON_LAZY_DEPTH || HasAncestorWithSameSource()) && !IsChecked;
        }

        protected override bool RefersToSameSource(DataMemberNode other)
        {
            // Two entity nodes count as the same source when their data members have equal
            // identifiers, even if they are different objects.
            return other is DataEntityNode otherDataEntityNode && otherDataEntityNode.DataMember.DataMemberId == DataMember.DataMemberId;
        }
    }
}
