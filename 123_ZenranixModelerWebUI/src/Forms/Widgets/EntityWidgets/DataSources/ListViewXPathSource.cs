/*
 * Model element for a list view data source that retrieves objects along an entity path, with an
 * optional XPath constraint, search settings and a sort bar. Constraint handling matches the grid
 * XPath source. Its path config demands that a path with steps pass through at least one
 * list-valued association. Its export registers a retrieval query and flags whether the query
 * needs a parameter. Check also reports non-persistable entities while still returning true.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.RetrievalSchemas;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    [ModelClass("Forms", "ListViewXPathSource", SdkName = "Pages$ListViewXPathSource")]
    [UIName("XPath")]
    public sealed class ListViewXPathSource : SortableEntityPathSource, IHasUsages, IHaveListViewSearch, IXPathConstraintContextProvider
    {
        /// <summary>
        /// Resolved once for the class from the service locator; WriteProperties registers each
        /// source with it to get the exported query id.
        /// </summary>
        private static readonly IRetrievalQueriesRegistry retrievalQueriesRegistry = Utility.DIContainer.ServiceLocator.Resolve<IRetrievalQueriesRegistry>();

        private ListViewSearch search;

        [ModelProperty("Search", RetentionType.Hash, SdkName = "search")]
        public ListViewSearch Search
        {
            get
            {
                return search;
            }
            private set
            {
                // Null is rejected, and the assigned search is re-parented to this source.
                if (value == null) { throw new ArgumentNullException("value"); }
                search = value;
                search.Container = this;
            }
        }

        private class ListViewPathConfig : IEntityPathConfig
        {
            public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // Both the persistability check and the list check must succeed; And combines
                // their results.
                return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true).And(CheckHasList(context, enclosingEntity, entityPath));
            }

            private static Result CheckHasList(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // Tracks the entity each step starts from, beginning at the enclosing one, because
                // the association's data type is read from that side.
                var startingEntity = enclosingEntity;

                if (entityPath.HasSteps)
                {
                    // At least one of the steps should result in a list
                    bool hasList = false;
                    foreach (var step in entityPath.Steps)
                    {
                        var association = step.AssociationId.ResolveSystemAware(context, startingEntity);
                        // One list-valued step anywhere is enough. Example: if the first step's
                        // data type is not a list and the second's is, hasList ends true.
                        hasList |= (association.GetDataType(startingEntity).IsList);
                        startingEntity = step.EntityId.Resolve(context);
                    }

                    return Result.Conditional(hasList,
                        "The entity path of a list view must result in a list.");
                }

                // Without any steps the path is fine
                return Result.Success();
            }

            /// <summary>
            /// Any association is accepted here, unlike the grid source's config.
            /// </summary>
            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return Result.Success();
            }
        }

        private readonly UndoAware<XPathConstraint> _xPathConstraint;

        private ListViewXPathSource(IDataSourceContainer container, EntityRef entityRef)
            : base(container, entityRef)
        {
            // The search is created in the constructor, so Search is never null after
            // construction.
            search = new ListViewSearch(this);
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
        }

        [UsedImplicitly]
        private ListViewXPathSource(IDataSourceContainer container) 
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

        public override string GetHelpPageName()
        {
            return "data-sources";
        }

        public ListViewXPathSource(EntityWidget container, EntityPath entityPath) : this(container, entityPath == null ? null : entityPath.ToRef(null))
        {
        }

        public override void CollectControls(IGroup grp)
        {
            base.CollectControls(grp);
            CommonFormHelper.CollectXPathConstraintControlsHelper(
                grp, 
                this, 
                () => XPathConstraint, 
                x => XPathConstraint = x);
        }

        protected override LocalizableString GetDescriptionDetails()
        {
            // Only the first step's association is named. Example: first step over association
            // 'Order_Customer' gives ", by XPath over association 'Order_Customer'"; no steps
            // gives ", by XPath"; no path gives an empty string.
            return Localizations.NotI18n(EntityPath != null
                ? (EntityPath.HasSteps ? ", by XPath over association '" + EntityPath.Steps[0].AssociationId.Name + "'" : ", by XPath")
                : "");
        }

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            base.WriteProperties(context, writer);

            writer.WriteProperty("type", "xpath");
            writer.WriteProperty("path", this.EntityPath.ToString());
            // Registers this source with the retrieval query registry and writes the id it
            // returns.
            writer.WriteProperty("queryId", retrievalQueriesRegistry.Register(this, context));
            // True when the path has steps or the constraint text contains %CurrentObject%; a null
            // constraint counts as empty text. Example: no steps and constraint "[Name = 'x']"
            // gives false.
            writer.WriteProperty("hasParameter", EntityPath.HasSteps||(XPathConstraint?.ToString() ?? "").Contains("%CurrentObject%"));
            
            // Search and sort settings are written into the same object, after the base and query
            // properties.
            Search.WriteSearchProperties(writer);
            SortBar.WriteSortArrayProperty(writer);
        }

        public override bool Check(IProblems problems)
        {
            if (!base.Check(problems))
            {
                return false;
            }

            // A non-persistable entity adds an error at this source and at the entity, but the
            // remaining checks still run and the method returns true.
            var entity = EntityContainerUtil.GetEntity(this);
            if (!entity.Persistable)
            {
                problems.AddError(ProblemDescriptions.CE0506__XPATH_DATA_SOURCE_CANNOT_BE_BASED_ON_ENTITY_BECAUSE_IT_NOT_PERSISTABLE(EntityContainerUtil.GetEntity(this).ToString()))
                    .At(this)
                    .At(EntityContainerUtil.GetEntity(this));
            }

            Search.Check(problems);

            // Runs only when a constraint is set.
            XPathConstraint?.Check(problems, this);

            return true;
        }

        public void Postprocess()
        {
            if (this.XPathConstraint != null)
            {
                this.XPathConstraint.Postprocess(GetXPathConstraintContext());
            }
        }

        public XPathConstraintContext GetXPathConstraintContext()
        {
            // Builds the same context as the grid source: the path's endpoint entity plus fixed
            // settings.
            var entity = EntityPath.Apply(path => path.EndPointId.Resolve(this));

            return new XPathConstraintContext(this, entity, true, null, XPathHandlingType.ServerOnly);
        }


        IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new ListViewPathConfig();
        }        
    }
}
