/*
 * Model element for a grid data source that retrieves objects of an entity path, filtered by an
 * optional XPath constraint. The constraint lives in an undo-aware field and is used by the
 * editing controls, usage collection, post-processing, checks and JSON export; each of these skips
 * it when it is null. Post-processing resolves it against the context built by
 * GetXPathConstraintContext. The nested Config limits which paths and associations the entity path
 * editor accepts for this source.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    [ModelClass("Forms", "GridXPathSource", SdkName = "Pages$GridXPathSource")]
    [UIName("XPath")]
    public sealed class GridXPathSource : GridBaseSource, IHasUsages, IXPathConstraintContextProvider
    {
        private readonly UndoAware<XPathConstraint> _xPathConstraint;

        /// <summary>
        /// Path rules for this source: the path must pass the persistability check, and an
        /// association may only be added to a path that has no steps yet.
        /// </summary>
        internal class Config : IEntityPathConfig
        {
            public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
            }

            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                // Once the path has a step, any further association is refused, so the path never
                // gets a second step through this check.
                if (path.HasSteps)
                {
                    return Result.Failure(ProblemDescriptions.CE0805__FOLLOWING_MULTIPLE_ASSOCIATIONS_NOT_ALLOWED_FOR_THIS_DATA_SOURCE);
                }

                // Resolves the entity at the current end of the path and looks up the entity on
                // the far side of the association from it.
                var entity = path.EndPointId.Resolve(context);
                var other = association.OtherSide(entity);
                
                // No far-side entity fails with a message naming the association.
                if (other == null)
                {
                    return Result.Failure("Other side of association '{0}' does not exist.", association.Identifier);
                }

                // Accepted only for a reference with default owner whose far-side entity owns it;
                // any other combination fails with a message naming that entity.
                return Result.Conditional(
                    association.Type == AssociationType.Reference
                        && association.Owner == AssociationOwner.Default
                        && other.IsOwnerOf(association),
                    string.Format("The association should be a reference that starts in {0}.", other.Identifier));
            }
        }

        private GridXPathSource(IDataSourceContainer container, EntityRef entityRef) : base(container, entityRef)
        {
            // Starts with no constraint.
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
        }	

        /// <summary>
        /// Starts with a null entity reference.
        /// </summary>
        [UsedImplicitly]
        private GridXPathSource(IDataSourceContainer container) 
            :this(container, null)
        {}

        [ModelProperty("XPathConstraint", RetentionType.Hash, SdkName = "xPathConstraint", Optional = true)]
        public XPathConstraint XPathConstraint
        {
            get
            {
                return _xPathConstraint.Value;
            }
            set
            {
                _xPathConstraint.Value = value;
            }
        }

        /// <summary>
        /// Wraps the callback in UsagesInfo and defers to the public overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(new UsagesInfo(addUsage));
        }

        public void CollectUsages(UsagesInfo usages)
        {
            if (XPathConstraint != null)
            {
                XPathConstraint.CollectUsages(usages.Add, this, "XPath constraint");
            }
        }

        /// <summary>
        /// A null path gives a null entity reference; otherwise the path is converted with
        /// ToRef(null).
        /// </summary>
        public GridXPathSource(EntityWidget container, EntityPath entityPath) : this(container, entityPath == null ? null : entityPath.ToRef(null))
	    { }

        public override void CollectControls(IGroup grp)
        {
            base.CollectControls(grp);
            // The constraint editor reads and writes through the property, so edits land in the
            // undo-aware field.
            CommonFormHelper.CollectXPathConstraintControlsHelper(
                grp,
                this,
                () => this.XPathConstraint,
                v => this.XPathConstraint = v);
            
            // Search bar controls follow, built over the inherited Search.
            new SearchBarFormPart(this.Search).CollectControls(grp);
        }	     

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            base.WriteProperties(context, writer);
          
            // Marks the exported source as XPath-based, followed by the path text.
            writer.WriteProperty("type", "xpath");
            writer.WriteProperty("path", this.EntityPath.ToString());
            if (XPathConstraint != null)
            {
                // The constraint text goes through FormExporter.TrimAndRemoveNewLines before it is
                // written.
                writer.WriteProperty("constraint", FormExporter.TrimAndRemoveNewLines(XPathConstraint.ToString()));
            }
        }	   
        
		public override IEnumerable<ItemType> GetAllowedButtonTypes()
        {
            return AvailableButtonTypes.GetAllowedButtonTypesFor<GridXPathSource>();
        }   

        public void Postprocess()
        {
            if (this.XPathConstraint != null)
            {
                // Uses the same context the constraint checks and editors rely on, built fresh
                // from the current path.
                this.XPathConstraint.Postprocess(GetXPathConstraintContext());
            }
        }

        public override bool Check(IProblems problems)
        {
            // A failed base check stops here with false. Otherwise constraint problems are only
            // added, and the result stays true.
            if (!base.Check(problems)) { return false; }
            if (XPathConstraint != null)
            {
                XPathConstraint.Check(problems, this);
            }

            return true;
        }

        public XPathConstraintContext GetXPathConstraintContext()
        {
            // A null entity path gives a null entity in the context.
            var entity = EntityPath?.EndPointId.Resolve(this);

            return new XPathConstraintContext(this, entity, true, null, XPathHandlingType.ServerOnly);
        }


        IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new Config();
        }
	}
}
