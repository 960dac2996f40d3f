/*
 * Abstract base for document-template widgets that show an attribute reached by a path from the
 * enclosing entity. The path is kept as an attribute reference in an undo-aware field and
 * converted to and from an AttributePath on each access. Accepts validates a path against the
 * enclosing entity through a nested config that takes allowed attribute types from the subclass,
 * and Check reports the same validation as problems. The connector methods build a member tree of
 * the enclosing entity, with attributes and reference associations, for the editor to pick a path
 * from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "AttributeWidget", SdkName = "DocumentTemplates$AttributeWidget")]
    public abstract class AttributeWidget : Widget, IAttributePathContainerView, IAttributePathContainer, IDescribable
    {
        private readonly UndoAware<AttributeRef> _attributeRef;

        [ModelProperty("AttributePath", RetentionType.Mandatory)]
        internal AttributePath OldAttributePath { get; set; }

        /// <summary>
        /// Reads as null when no reference is stored; the setter hands the current reference to
        /// RefsUtil.FromPath together with the new path.
        /// </summary>
        public AttributePath AttributePath
        {
            get { return AttributeRefStorage?.ToPath(); }
            set { AttributeRefStorage = RefsUtil.FromPath(AttributeRefStorage, value); }
        }

        [Browsable(false)]
        public IAttributePathContainer Element
        {
            get { return this; }
        }

        [ModelProperty("AttributeRef", RetentionType.FullyQualified, SdkName = "attributeRef", Optional = true)]
        private AttributeRef AttributeRefStorage
        {
            get { return _attributeRef.Value; }
            // The reference is given this widget as its container; null clears it.
            set
            {
                _attributeRef.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// Computed on every read from the enclosing entity's identifier and the current path.
        /// </summary>
        [ModelProperty("AttributePath", RetentionType.Ignore, SdkName = "attributePathRuntime")]
        private string AttributePathWithStartpoint
        {
            get { return GetAttributePathWithStartpoint(); }
        }

        private string GetAttributePathWithStartpoint()
        {
            return AttributePathUtil.ToStringWithStartpoint(FindEnclosingEntity().Identifier, AttributePath);
        }

        protected AttributeWidget(IWidgetContainer container) : base(container)
        {
            _attributeRef = new UndoAware<AttributeRef>(this, null);
        }

        /// <summary>
        /// Base checks come first; a missing path gives CE0399, otherwise any validation failure is
        /// reported on the "Attribute (path)" property.
        /// </summary>
        internal override void Check(IProblems problems)
        {
            base.Check(problems);
            if (AttributePath == null)
            {
                problems.AddError(ProblemDescriptions.CE0399__NO_ATTRIBUTE_PATH_SPECIFIED).At(this);
            }
            else
            {
                problems.AddErrorIfFailed(Accepts(AttributePath)).AtProperty(this, "Attribute (path)");
            }
        }

        public abstract List<Type> GetAllowedTypes();
        
        public virtual Result Accepts(object obj)
        {
            if (!(obj is AttributePath path))
            {
                return Result.Failure((LocalizableString)"Widget only accepts an attribute (path).");
            }
            // A fresh config is built per call, so AllowedTypes reflects GetAllowedTypes at the
            // time of the check.
            return new AttributeWidgetConfig(this).CheckAttribute(this, path, FindEnclosingEntity());
        }

        /// <summary>
        /// Does not call Accepts; non-path objects are ignored.
        /// </summary>
        public virtual void Drop(object obj)
        {
            if (obj is AttributePath path)
            {
                // Wrapped in PropDo under the property name "attribute" so the change can be
                // undone.
                UndoManager.PropDo(this, "attribute", () => AttributePath = obj as AttributePath);
            }
        }

        /// <summary>
        /// The drop location plays no part: the dropped path is the widget's attribute.
        /// </summary>
        public void Drop(object obj, System.Drawing.Point location)
        {
            Drop(obj);
        }

        public Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            var node = GetAttributePathsNode(AttributePath);
            // A failure from GetAttributePathsNode passes through unchanged; success wraps the
            // single root node in a one-element list.
            return node.Then(x => (IReadOnlyList<INode>)new INode[] { x });
        }

        /// <summary>
        /// The connector form the editor calls: the nodes on success; on failure null, with the
        /// reason in disableReason.
        /// </summary>
        public List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes(ref string disableReason)
        {
            var nodes = GetConnectorNodes();
            if (nodes.Successful)
            {
                // OfType keeps only nodes of the editor's Node type; disableReason is left
                // untouched on success.
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Zenranix.Modeler.Controls.Tree.Node>(nodes.Value));
            }
            disableReason = nodes.ErrorMessage;
            return null;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            // An attribute widget holds no drop zones of its own.
            yield break;
        }

        public Result<Node> GetAttributePathsNode(AttributePath targetPath)
        {
            var reasons = LocalizableString.Empty;
            // On failure FindEnclosingEntity fills reasons, which becomes the failure message.
            var enclosingEntity = FindEnclosingEntity(ref reasons);
            if (enclosingEntity == null)
            {
                return Result.Failure<Node>(reasons);
            }

            // Attributes are listed, and only reference associations may be followed.
            var config = new MemberTreeConfig
            {
                IncludeAttributes = true,
                AllowedAssociationTypes = AllowedAssociationType.Reference

            };
            // The current path goes in with the config, so the tree is built around the attribute
            // already chosen.
            var node = enclosingEntity.GetMemberTree(targetPath, config);
            return Result.Success(node);
        }

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            // The type description shows only the type. More detailed ones add the name and,
            // when set, the attribute path.
            if (descriptionType <= DescriptionType.Type) return LocalizableDescription.Type(GetType());
            var baseDescription = LocalizableDescription.Type(GetType()).Concat(" '" + Name + "'");
            if (AttributePath == null) return baseDescription;
            // For example, a widget named Price with a path gives the type description, then
            // 'Price', then the path description in brackets.
            return baseDescription.Concat(" [" + AttributePath.GetDescription() + "]");
        }

        private class AttributeWidgetConfig : IAttributePathConfig
        {
            private readonly AttributeWidget attributeWidget;

            public AttributeWidgetConfig(AttributeWidget attributeWidget)
            {
                this.attributeWidget = attributeWidget;
            }

            /// <summary>
            /// Looks at the association from the entity at the current end of the path.
            /// </summary>
            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                var startEntity = IdentifierUtil.Resolve(path.EndPointId, context);
                var otherSide = association.OtherSide(startEntity);
                // Because && binds tighter than ||, this rejects an association with no other
                // side, or one whose owner setting is Default and whose other side owns it.
                if (otherSide == null || association.Owner == AssociationOwner.Default && otherSide.IsOwnerOf(association, true))
                {
                    // The failure carries an empty message.
                    return Result.Failure((LocalizableString)"");
                }

                return Result.Success();
            }

            public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // Every attribute path is accepted here; only associations and allowed types
                // restrict the choice.
                return Result.Success();
            }

            /// <summary>
            /// Read from the widget on each access rather than captured once.
            /// </summary>
            public IEnumerable<Type> AllowedTypes => attributeWidget.GetAllowedTypes();
        }
    }
}
