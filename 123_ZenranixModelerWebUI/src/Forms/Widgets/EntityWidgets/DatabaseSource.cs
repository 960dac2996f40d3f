/*
 * Grid data source that reads entities from the database, adding an XPath constraint, an
 * apply-context flag and remove-from-context settings to what GridBaseSource provides. Each
 * setting lives in an undo-aware holder created in the constructor. Public setters go through
 * UndoManager.PropDo, so each change becomes a named undoable step. Usage collection, checking and
 * postprocessing run the base logic first and then visit the XPath constraint when one is set;
 * that constraint's context comes from GetXPathConstraintContext. Paths chosen for the source are
 * judged by DatabasePathConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.ContextControls.EntityContextControls;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    [UINameAttribute("Database")]
    [ModelClass("Forms", "QuerySource")]
    public class DatabaseSource : GridBaseSource, ICanRemoveFromContext, IXPathConstraintContextProvider, IPostprocess
    {
        private readonly UndoAware<bool> _applyContext;
        private readonly UndoAware<bool> _removeAllFromContext;
        private readonly UndoAware<XPathConstraint> _xPathConstraint;

        /// <summary>
        /// Exposed as-is by RemoveFromContextIds, which has no setter, so callers change the
        /// removal list by editing this undo-aware list in place.
        /// </summary>
        private readonly UndoAwareList<EntityIdentifier> removeFromContextIds;

        /// <summary>
        /// The cast means the given EntityWidget must also implement IGridBaseSourceContainer, or
        /// construction fails with an InvalidCastException.
        /// </summary>
        [UsedImplicitly]
    	protected DatabaseSource(EntityWidget container)
    		: this((IGridBaseSourceContainer)container)
    	{
        }

        public DatabaseSource(IGridBaseSourceContainer container, EntityPath entityPath = null)
			: base(container, entityPath)
		{
            // Unlike the two flags below, the constraint holder gets no explicit initial value.
            _xPathConstraint = new UndoAware<XPathConstraint>(this);
            _applyContext = new UndoAware<bool>(this, false);
            _removeAllFromContext = new UndoAware<bool>(this, false);
            removeFromContextIds = new UndoAwareList<EntityIdentifier>(this);
        }

        [ModelProperty("XPathConstraint", RetentionType.Small)]
        public XPathConstraint XPathConstraint {
            get { return _xPathConstraint.Value; }
            set { UndoManager.PropDo(this, "XPath constraint", () => { _xPathConstraint.Value = value; }); }
        }

        [ModelProperty("ApplyContext", RetentionType.Small)]
        public bool ApplyContext {
            get { return _applyContext.Value; }
            set { UndoManager.PropDo(this, "apply context", () => { _applyContext.Value = value; }); }
        }

        public override void CollectUsages(UsagesInfo usages) {
            base.CollectUsages(usages);

            if (XPathConstraint != null) {
                XPathConstraint.CollectUsages(this, "XPath constraint", usages);
            }
            // Every identifier in the removal list is reported as a usage, so references to those
            // entities are tracked like any other dependency.
            foreach (EntityIdentifier entityId in RemoveFromContextIds) {
                usages.AddUsage(this, entityId, "Remove from context");
            }
        }

        public override void CollectControls(IGroup grp) {
            base.CollectControls(grp);

            // The getter/setter pointers route the shared constraint controls through the public
            // properties, so edits made there stay undoable.
            WidgetFormHelper.CollectConstraintsControls(this, grp,
                PointerUtil.New(
                    () => XPathConstraint,
                    v => { XPathConstraint = v; }),
                PointerUtil.New(
                    () => ApplyContext,
                    v => { ApplyContext = v; })
                );
        }

        public override IEnumerable<ItemType> GetButtonTypes() {
            // Extends the inherited button types with the set meant for sources that are not
            // reference sets.
            return base.GetButtonTypes().Concat(GridViewHelper.NotReferenceSetbuttonTypes);
        }

        public void Postprocess() {
            if (XPathConstraint != null) {
                XPathConstraint.Postprocess(GetXPathConstraintContext());
            }
        }

        /// <summary>
        /// Returns false only when the base check fails; problems found in the XPath constraint are
        /// recorded but still yield true.
        /// </summary>
        public override bool Check(IProblems problems) {
            if (!base.Check(problems)) {
                return false;
            }

            if (XPathConstraint != null) {
                XPathConstraint.Check(problems, this);
            }
            return true;
        }

        /// <summary>
        /// Always true, so removing everything from context is offered for every database source.
        /// </summary>
        bool ICanRemoveFromContext.CanRemoveAllFromContext {
            get { return true; }
        }

        [ModelProperty("RemoveAllFromContext", RetentionType.Small)]
        public bool RemoveAllFromContext {
            get { return _removeAllFromContext.Value; }
            set { UndoManager.PropDo(this, "remove all from context", () => { _removeAllFromContext.Value = value; }); }
        }

        [ModelProperty("RemoveFromContextIds", RetentionType.Small)]
        public IList<EntityIdentifier> RemoveFromContextIds {
            get { return removeFromContextIds; }
        }

        public XPathConstraintContext GetXPathConstraintContext() {
            // With no entity path the context is built with a null entity rather than failing.
            IEntity entity = EntityPath == null ? null : EntityPath.EndPointId.ApplyResolve(this);
            return new XPathConstraintContext(this, entity, true);
        }

        public override IEntityPathConfig GetEntityPathConfig() {
            return new DatabasePathConfig();
        }

    }

    class DatabasePathConfig : IEntityPathConfig {
        /// <summary>
        /// Path validity is delegated entirely to the shared persistability check, with its flag
        /// set to true.
        /// </summary>
        public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath) {
            return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
        }

        public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association) {
            // A path with steps rejects every association, with an empty failure message.
            if (path.HasSteps) {
                return Result.Failure("");
            }
            IEntity entity = path.EndPointId.ApplyResolve(context);
            IEntity otherEnd = association.OtherSide(entity);
            if (otherEnd == null) {
                return Result.Failure("Other side of association '{0}' does not exist.", association.Identifier);
            }
            // Valid only for a default-owned reference that the other end owns, meaning it starts
            // at the other end and points to the path's end entity.
            bool valid = association.Type == AssociationType.Reference && association.Owner == AssociationOwner.Default && otherEnd.IsOwnerOf(association);
            return Result.Conditional(valid, String.Format("The association should be a reference that starts in {0}.", otherEnd.Identifier));
        }
    }
}
