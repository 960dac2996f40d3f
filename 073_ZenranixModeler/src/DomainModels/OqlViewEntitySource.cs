/*
 * Links a view entity to a separate document that holds its OQL query, and checks that the two
 * stay consistent. The source stores only an undo-aware identifier of that document and resolves
 * it against the container entity on each use. Every member that reads the query therefore gets
 * null when the identifier is unset or no longer resolves to a view entity source document.
 * Postprocessing, usage collection, column listing and the runtime query property all go through
 * that resolution. Check runs validations that stop early once a prerequisite fails, and the
 * extension method creates and links the document when resolution finds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Oql;
using Zenranix.Modeler.DomainModels.View.Entities.Oql;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "OqlViewEntitySource", SdkName = "DomainModels$OqlViewEntitySource")]
    public sealed class OqlViewEntitySource : ViewEntitySource, IPostprocess, IHasUsages
    {
        /// <summary>
        /// Kept in an undo-aware wrapper, so that assigning a new document identifier (as the
        /// name-sync action and the extension method do) can be undone.
        /// </summary>
        private readonly UndoAware<ViewEntitySourceDocumentIdentifier> _sourceDocumentId;

        public ViewEntitySourceDocument ViewEntitySourceDocument
        {
            get
            {
                // Resolves afresh on every read and yields null when no identifier is set, the
                // document is missing, or the identifier resolves to some other document type.
                return this.SourceDocumentId?.ResolveAsDocument(this.Container) as ViewEntitySourceDocument;
            }
        }
        
        [ModelProperty("Oql", RetentionType.Deprecated)]
        public OqlQuery OldOql { get; set; }

        public OqlViewEntitySource(IEntity container) : base(container)
        {
            _sourceDocumentId = new UndoAware<ViewEntitySourceDocumentIdentifier>(this, null);
        }

        [ModelProperty("SourceDocument", RetentionType.Runtime, SdkName = "sourceDocument", Optional = true)]
        public ViewEntitySourceDocumentIdentifier SourceDocumentId
        {
            get => _sourceDocumentId.Value;
            set => _sourceDocumentId.Value = value;
        }

        /// <summary>
        /// Exposed to the runtime only; it reads the query from the resolved document on each
        /// access and is null when nothing resolves.
        /// </summary>
        [ModelProperty("OqlRuntime", RetentionType.RuntimeOnly, SdkName = "oqlRuntime")]
        private OqlQuery OqlRuntime => GetOqlRuntime();

        public override EntityKey GetKey()
        {
            return null;
        }

        protected override string GetSourceDocumentName()
        {
            return this.SourceDocumentId?.ToString();
        }

        protected override string GetSourceType()
        {
            return "oql";
        }

        public OqlQueryContext GetOqlQueryContext()
        {
            return new OqlQueryContext(this) { ViewEntityId = Container.Identifier };
        }

        /// <summary>
        /// Reached only through IHasUsages. Unlike the public CollectUsages below, it first reports
        /// the usages inside the OQL query and then the document link itself.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            this.ViewEntitySourceDocument?.Oql?.CollectUsages(addUsage, this, "OQL Query");
            addUsage(this, this.SourceDocumentId, "Source document", null, null);
        }

        public void Postprocess()
        {
            this.ViewEntitySourceDocument?.Oql?.PostProcess(GetOqlQueryContext());
        }

        /// <summary>
        /// Checks run in order of dependency. A name mismatch is reported but does not stop the
        /// method, while a disabled OQL version 2 setting, a missing query or a failed query check
        /// each end it, because the later checks need a valid query.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (SourceDocumentId != null && Container.Name != SourceDocumentId.Name)
            {
                problems.AddError(ProblemDescriptions.CE6784__OQL_ENTITY_NAME_OUT_OF_SYNC)
                    .At(this)
                    .AddTasks((registry, factory) =>
                    {
                        registry.RegisterAction("Sync View Entity name", () =>
                        {
                            // Resolved again when the action runs, since the document may have
                            // been removed after the problem was raised; in that case the action
                            // does nothing.
                            var viewEntityDocument = SourceDocumentId.ResolveAsDocument(Container) as ViewEntitySourceDocument;

                            if (viewEntityDocument == null)
                            {
                                return;
                            }

                            // The identifier carries the document name, so after a successful
                            // rename it is replaced to keep its Name equal to the entity name; a
                            // failed rename leaves the link unchanged.
                            if (viewEntityDocument.RenameTabbedDocument(Container.Name))
                            {
                                UndoManager.JustDo(this, () => SourceDocumentId = viewEntityDocument.Identifier);
                            }
                        });
                    });
            }

            if (!GetProject().Settings.RuntimeSettings.UseOQLVersion2)
            {
                problems.AddError(ProblemDescriptions.CE6779__OQL_VIEW_ENTITY_IN_DOMAIN_MODEL(Container.Name))
                    .At(GetProject().Settings.RuntimeSettings)
                    .At(Container.Source);
                return;
            }

            var oql = (this.SourceDocumentId?.ResolveAsDocument(this.Container) as ViewEntitySourceDocument)?.Oql;

            if (oql == null)
            {
                problems.AddError(ProblemDescriptions.CE6775__VIEW_ENTITY_REQUIRES_OQL_QUERY).At(this);
                return;
            }

            if (!oql.Check(problems, this, GetOqlQueryContext()))
            {
                return;
            }

            var circularDependencies = oql.FindCycle(Container);

            if (circularDependencies != null)
            {
                problems.AddError(ProblemDescriptions.CE3349__CIRCULAR_DEPENDENCY_OQL(circularDependencies.Separated(", which refers to ")))
                    .At(Container);
            }

            // Because of the else-if, the out-of-sync error appears only when every non-reference
            // column has an attribute type. A non-empty result from the helper counts as out of
            // sync.
            if (this.GetOqlColumns(includeUnknown: false).Any(column => !column.IsReference() && column.AttributeType == null))
            {
                problems.AddError(ProblemDescriptions.CE0638__COLUMN_MUST_HAVE_SUPPORTED_ATTRIBUTE_TYPE).At(this);
            }
            else if((OqlHelpers.PopulateAttributesAndAssociationsFromOql(this).Any()))
            {
                problems.AddError(ProblemDescriptions.CE6770__OQL_ENTITY_OUT_OF_SYNC).At(this);
            }

            // Every association of the view entity must come from the OQL query; any association
            // with another kind of source is flagged, and all of them go into one error.
            var unknownAssociations =
                Container.GetAssociations().Where(a => !(a.Source is OqlViewAssociationSource)).ToArray();

            if (unknownAssociations.Any())
            {
                problems.AddError(ProblemDescriptions.CE6771__OQL_ENTITY_UNABLE_TO_CREATE_ASSOCIATIONS)
                    .AtMany(unknownAssociations);
            }
        }

        /// <summary>
        /// Columns whose type is not known are dropped unless includeUnknown is true. With no
        /// resolvable query the result is an empty sequence rather than null.
        /// </summary>
        public IEnumerable<QueryColumn> GetOqlColumns(bool includeUnknown = false)
        {
            var oql = (this.SourceDocumentId?.ResolveAsDocument(this.Container) as ViewEntitySourceDocument)?.Oql;
            return oql?.GetQueryColumns(this).Where(c => includeUnknown || c.Type.IsKnown)
                   ?? Enumerable.Empty<QueryColumn>();
        }

        public override string AnalyticsDescription => "oql view";

        private OqlQuery GetOqlRuntime()
        {
            return this.ViewEntitySourceDocument?.Oql;
        }

        /// <summary>
        /// Reports only the document link, not the usages inside the query.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, this.SourceDocumentId, "Source document", null, null);
        }
    }

    internal static class OqlViewEntitySourceExtensions
    {
        /// <summary>
        /// Returns the linked document when it resolves. Otherwise it creates a document named
        /// after the entity in the entity's module, adds it, and records its identifier through the
        /// undo manager so the new link can be undone.
        /// </summary>
        internal static INamedDocument EnsureViewEntitySourceDocumentExists(this OqlViewEntitySource oqlViewEntitySource)
        {
            var viewEntitySourceDocument = oqlViewEntitySource.SourceDocumentId?.ResolveAsDocument(oqlViewEntitySource.Container);

            if (viewEntitySourceDocument != null)
            {
                return viewEntitySourceDocument;
            }

            var module = oqlViewEntitySource.GetModule();

            var viewEntitySourceDoc = new ViewEntitySourceDocument(module, oqlViewEntitySource.Container.Name);
            module.AddDocument(viewEntitySourceDoc);

            UndoManager.JustDo(oqlViewEntitySource, () => oqlViewEntitySource.SourceDocumentId = viewEntitySourceDoc.Identifier);

            return viewEntitySourceDoc;
        }        
    }
}
