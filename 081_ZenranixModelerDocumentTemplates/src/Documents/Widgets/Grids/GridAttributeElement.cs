/*
 * Base for grid elements that point at one attribute reached from the entity of an enclosing
 * widget. The attribute is stored as an undo-aware AttributeRef, shown to the property grid as an
 * AttributePath, and changed inside an undo step. GetAttributePathsNode finds the entity widget
 * through the abstract FindMetaObjectWidget, resolves its entity and builds a member tree of
 * attributes plus reference and reference-set associations. GetConnectorNodes wraps that tree for
 * selectors and reports failures through disableReason.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    public abstract class GridAttributeElement<TContainer> :Box<TContainer>, IAttributePathContainerView, IAttributePathContainer where TContainer : class, IDocumentObject
    {
        /// <summary>
        /// Undo-aware backing store for the attribute reference; it starts as null.
        /// </summary>
        private readonly UndoAware<AttributeRef> _attributeRef;

        protected GridAttributeElement(TContainer container) :base(container)
        {
            _attributeRef = new UndoAware<AttributeRef>(this, null);
        }

        [ModelProperty("AttributeRef", RetentionType.Private)]
        private AttributeRef AttributeRefStorage      
        {
            get => _attributeRef.Value;
            // Every non-null ref assigned here gets this element as its Container. Assigning null
            // just clears the value.
            set { _attributeRef.Value = value; if (value != null) value.Container = this; }
        }

        public virtual void Drop(object obj, System.Drawing.Point location)
        {
            // The cast gives null for anything that is not an AttributePath, so such a drop clears
            // the attribute.
            AttributePath = obj as AttributePath;
        }

        public List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes(ref string disableReason)
        {
            var node = GetAttributePathsNode(AttributePath);

            if (node.Successful)
            {
                // On success the list holds exactly one node, the root of the member tree.
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Zenranix.Modeler.Controls.Tree.Node>(new INode[] { node.Value }));
            }
            disableReason = node.ErrorMessage;
            return null;
        }

        [Category("Data source")]
        [DisplayName("Attribute (path)"), Editor(typeof(AttributePathSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public AttributePath AttributePath
        {
            // Null when no reference is stored.
            get => AttributeRefStorage?.ToPath();
            set
            {
                UndoManager.PropDo(this, "attribute", () => AttributeRefStorage = AttributeRefStorage.FromPath(value));
            }
        }

        [Browsable(false)]
        public IAttributePathContainer Element
        {
            get { return this; }
        }

        protected abstract IEntityPathContainer FindMetaObjectWidget();
        public abstract Result Accepts(object attributePath);

        public Result<Node> GetAttributePathsNode(AttributePath currentPath)
        {
            var klass = FindMetaObjectWidget();

            // The two failures give different messages: the widget has no entity path, or its
            // path's end point doesn't resolve to an entity.
            if (klass.EntityPath != null)
            {
                var entity = klass.EntityPath.EndPointId.Resolve(this);
                if (entity != null)
                {
                    var membersOptions = new MemberTreeConfig
                    {
                        IncludeAttributes = true,
                        AllowedAssociationTypes = AllowedAssociationType.Reference | AllowedAssociationType.ReferenceSet
                    };

                    return Result.Success(entity.GetMemberTree(currentPath, membersOptions));
                }
                return Result.Failure<Node>(Description.Type(klass) + " is connected to an unknown entity.");
            }
            return Result.Failure<Node>(Description.Type(klass) + " is not connected to an entity.");
        }
    }
}
