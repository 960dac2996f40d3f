/*
 * Grid data source that fetches objects from the database along an entity path, optionally
 * narrowed by an XPath constraint. Each property sits in an undo-aware wrapper and every setter
 * goes through UndoManager.PropDo, so an edit becomes one labelled, undoable step. The class feeds
 * the shared pipelines for usages, property controls, JSON export, postprocessing and checking
 * from the same state. Path editing is validated by the nested Config, which allows only a single
 * reference association owned from the other side.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    [ModelClassAttribute("Forms", "GridDatabaseSource", OldQualifiedNames = new[] { "Forms$QuerySource" })]
    [UINameAttribute("Database")]
    public class GridDatabaseSource : GridBaseSource, ICanRemoveFromContext, IXPathConstraintContextProvider
    {
        // Undo-aware backing stores, created in the constructor with this source as owner; the
        // defaults are no constraint, context not applied, nothing removed from context.
        private readonly UndoAware<bool> _applyContext;
        private readonly UndoAware<bool> _removeAllFromContext;
        private readonly UndoAware<XPathConstraint> _xPathConstraint;
        private readonly UndoAwareList<EntityIdentifier> removeFromContextIds;

        // Forwards an EntityWidget container to the main constructor with no entity path.
        [UsedImplicitlyAttribute]
        protected GridDatabaseSource(EntityWidget container) : this((IGridBaseSourceContainer)container)
        {
        }

        public GridDatabaseSource(IGridBaseSourceContainer container, EntityPath entityPath = null) : base(container, entityPath)
        {
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
            _applyContext = new UndoAware<bool>(this, false);

            _removeAllFromContext = new UndoAware<bool>(this, false);
            removeFromContextIds = new UndoAwareList<EntityIdentifier>(this);
        }

        [ModelPropertyAttribute("XPathConstraint", RetentionType.Shallow)]
        public XPathConstraint XPathConstraint
        {
            get { return _xPathConstraint.Value; }
            // The string is the label PropDo gives the undoable change; reads bypass the undo
            // manager.
            set { UndoManager.PropDo(this, "XPath constraint", () => _xPathConstraint.Value = value); }
        }

        [ModelPropertyAttribute("ApplyContext", RetentionType.Shallow)]
        public bool ApplyContext
        {
            get { return _applyContext.Value; }
            set { UndoManager.PropDo(this, "apply context", () => _applyContext.Value = value); }
        }

        // Adds the base usages, then the constraint's references tagged "XPath constraint", then
        // one usage for each entry in the remove-from-context list.
        public override void CollectUsages(UsagesInfo usages)
        {
            base.CollectUsages(usages);
            if (XPathConstraint != null)
            {
                XPathConstraint.CollectUsages(usages.Add, this, "XPath constraint");
            }

            foreach (var entityId in RemoveFromContextIds)
            {
                usages.AddUsage(this, entityId, "Remove from context");
            }
        }

        public override void CollectControls(IGroup grp)
        {
            base.CollectControls(grp);

            //Constraint group
            WidgetFormHelper.CollectConstraintsControls(this, grp, PointerUtil.New(() => XPathConstraint, v => XPathConstraint = v), PointerUtil.New(() => ApplyContext, v => ApplyContext = v));
        }

        // Writes only this source's own keys: type "xpath", the entity path text, and the
        // constraint only when one is set, trimmed with its line breaks removed.
        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            JsonWriterUtil.WriteProperty(writer, "type", "xpath");
            JsonWriterUtil.WriteProperty(writer, "path", EntityPath.ToString());
            if (XPathConstraint != null)
            {
                JsonWriterUtil.WriteProperty(writer, "constraint", FormExporter.TrimAndRemoveNewLines(XPathConstraint.ToString()));
            }
        }

        public override IEnumerable<ItemType> GetAllowedButtonTypes()
        {
            return AvailableButtonTypes.GetAllowedButtonTypesFor<GridDatabaseSource>();
        }

        // Declared with new rather than override, so it runs only when called through a
        // GridDatabaseSource reference. It resolves the constraint against the context built from
        // the current entity path.
        public new void Postprocess()
        {
            if (XPathConstraint != null)
            {
                XPathConstraint.Postprocess(GetXPathConstraintContext());
            }
        }

        // A failed base check returns false at once and skips the constraint checks. Otherwise any
        // constraint or context problems are only added to problems, and the method still returns
        // true.
        public override bool Check(IProblems problems)
        {
            if (!base.Check(problems))
            {
                return false;
            }

            if (XPathConstraint != null)
            {
                XPathConstraint.Check(problems, this);
            }

            //Constraint group
            ConstraintsUtil.CheckContextConstraints(this, problems, ApplyContext, RemoveFromContextIds.Any() || RemoveAllFromContext);

            // The context check above is told that removal is configured when the id list has any
            // entry or the remove-all flag is set.
            return true;
        }

        // This source always allows removing every object from context, so RemoveAllFromContext
        // applies.
        bool ICanRemoveFromContext.CanRemoveAllFromContext
        {
            get { return true; }
        }

        [ModelPropertyAttribute("RemoveAllFromContext", RetentionType.Shallow)]
        public bool RemoveAllFromContext
        {
            get { return _removeAllFromContext.Value; }
            set { UndoManager.PropDo(this, "remove all from context", () => _removeAllFromContext.Value = value); }
        }

        // Get-only; callers change the undo-aware list in place instead of replacing it.
        [ModelPropertyAttribute("RemoveFromContextIds", RetentionType.Shallow)]
        public IList<EntityIdentifier> RemoveFromContextIds
        {
            get { return removeFromContextIds; }
        }

        // With no entity path the enclosing entity is null. Otherwise the path's end point is
        // resolved relative to this source, and the constraint is checked against that entity.
        public XPathConstraintContext GetXPathConstraintContext()
        {
            var enclosingEntity = EntityPath == null ? null : EntityPath.EndPointId.ApplyResolve(this);
            return new XPathConstraintContext(this, enclosingEntity);
        }


        IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new Config();
        }

        // Path rules this source hands to the entity path editor.
        internal class Config : IEntityPathConfig
        {
            public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // Accepts a path only if it passes the shared persistability check, called here
                // with the flag set to true.
                return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
            }

            /// <summary>
            /// Allows one association step only. Example: a path with no steps ends at entity X,
            /// and the association links X to Y, so other is Y. It passes only if it is a reference
            /// with default ownership that Y owns, that is, it starts in Y.
            /// </summary>
            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                // A path that already has steps has followed an association, so one more is
                // refused.
                if (path.HasSteps)
                {
                    return Result.Failure("Following multiple associations is not allowed for this data source.");
                }
                var source = path.EndPointId.ApplyResolve(context);
                var other = association.OtherSide(source);

                // OtherSide gives null when the association has no other end for the resolved
                // source.
                if (other == null)
                {
                    return Result.Failure("Other side of association '{0}' does not exist.", association.Identifier);
                }

                var iscorrectAssociation = (association.Type == AssociationType.Reference)
                                           && (association.Owner == AssociationOwner.Default)
                                           && (other.IsOwnerOf(association));

                return Result.Conditional(iscorrectAssociation, string.Format("The association should be a reference that starts in {0}.", other.Identifier));
            }
        }
    }
}
