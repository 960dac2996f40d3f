/*
 * Feeds a data view its object from the context, either through an entity path or through a page
 * or snippet parameter bound as the source variable. Check runs the base checks first. It then
 * validates whichever parameter is bound: the document must be the matching kind, the parameter
 * must resolve, and a root path's entity must equal the parameter's entity. It ends with the
 * general source-variable check. Setting a form parameter looks up the matching available page
 * variable by name. Export writes the "direct" type tag, then the base properties, then an
 * operation id from the shared runtime operation registry.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// Represents the data view data source - it passes the entity from the context as the data source.
    /// </summary>
    [UINameAttribute("Context")]
    [ModelClassAttribute("Forms", "DataViewSource", SdkName = "Pages$DataViewSource")]
    public sealed class DataViewSource : EntityPathSource
    {
        /// <summary>
        /// Represents the runtime operation registry.
        /// </summary>
        private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = DIContainer.ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewSource" /> class.
        /// </summary>
        public DataViewSource(IDataSourceContainer container, EntityPath entityPath) : this(container, entityPath?.ToRef())
        {
        }

        /// <summary>
        /// Binds the parameter right after construction, running SetFormParameter through
        /// UndoManager.JustDo.
        /// </summary>
        public DataViewSource(IDataSourceContainer container, EntityPath entityPath, [NotNull] IFormParameter formParameter) : this(container, entityPath)
        {
            UndoManager.JustDo(this, () => SetFormParameter(formParameter));
        }

        /// <summary>
        /// Gets a value indicating whether the data source supports variable bindings.
        /// </summary>
        /// <value><c>true</c> if the data source supports variable bindings, <c>false</c> otherwise.</value>
        public override bool SupportsSourceVariables
        {
            get { return true; }
        }

        public override bool ContainsPageVariable => true;

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new Config();
        }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name.</value>
        [ModelProperty("PageParameter", RetentionType.Problem, SdkName = "pageParameter")]
        public LocalIdentifier<PageParameter> OldPageParameterId { get; set; }

        [ModelProperty("SnippetParameter", RetentionType.Problem, SdkName = "snippetParameter")]
        public LocalIdentifier<SnippetParameter> OldSnippetParameterId { get; set; }

        /// <summary>
        /// Returns the page parameter id when one is bound, otherwise the snippet parameter id, or
        /// null when there is no source variable. The cast gives both operands of ?? a common type.
        /// </summary>
        public ILocalIdentifier FormParameterId => (ILocalIdentifier)SourceVariable?.PageParameterId ?? SourceVariable?.SnippetParameterId;

        /// <summary>
        /// Checks this instance.
        /// </summary>
        public override bool Check(IProblems problems)
        {
            // Stops early when the base check fails, for example for a source type the container
            // does not allow. The parameter checks below then never run.
            if (!base.Check(problems))
            {
                return false;
            }

            // The three checks run in order, and the first failure reports its error and returns
            // false. The entity comparison applies only to a RootEntityPath, so a path with steps
            // skips it.
            if (SourceVariable?.PageParameterId is { } sourcePageParameterId)
            {
                if (!(this.GetDocument() is Page))
                {
                    problems.AddError(ProblemDescriptions.CE0477__DATA_VIEW_WITH_PAGE_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_PAGE).At(this);
                    return false;
                }

                var pageParameter = sourcePageParameterId.Resolve();
                if (pageParameter == null)
                {
                    problems.AddError(ProblemDescriptions.CE1152__MISSING_PAGE_PARAMETER(sourcePageParameterId.Name)).At(this);
                    return false;
                }

                // For example, a root path ending in Customer with a parameter typed Order gives
                // CE8115.
                if (EntityPath is RootEntityPath rootPath &&
                    pageParameter.Type.EntityId != rootPath.EndPointId)
                {
                    problems.AddError(
                            ProblemDescriptions.CE8115__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_PAGE_PARAMETER(
                                    ToModuleLocalString(rootPath.EndPointId),
                                    ToModuleLocalString(pageParameter.Type.EntityId),
                                    pageParameter.Name))
                        .At(this);
                    return false;
                }
            }
            else if (SourceVariable?.SnippetParameterId is { } sourceSnippetParameterId)
            {
                // Mirrors the page branch for snippets. It needs a Snippet document, a resolvable
                // parameter, and a matching entity for a root path.
                if (!(this.GetDocument() is Zenranix.Modeler.WebUI.Forms.Documents.Snippets.Snippet))
                {
                    problems.AddError(ProblemDescriptions.CE0479__DATA_VIEW_WITH_SNIPPET_PARAMETER_AS_DATA_SOURCE_CAN_ONLY_APPEAR_ON_SNIPPET).At(this);
                    return false;
                }

                var snippetParameter = sourceSnippetParameterId.Resolve();
                if (snippetParameter == null)
                {
                    problems.AddError(ProblemDescriptions.CE1153__MISSING_SNIPPET_PARAMETER(sourceSnippetParameterId.Name)).At(this);
                    return false;
                }

                if (EntityPath is RootEntityPath pathRoot &&
                    snippetParameter.Type.EntityId != pathRoot.EndPointId)
                {
                    problems.AddError(
                            ProblemDescriptions.CE8116__SELECTED_ENTITY_DOES_NOT_MATCH_ENTITY_SNIPPET_PARAMETER(
                                    ToModuleLocalString(pathRoot.EndPointId),
                                    ToModuleLocalString(snippetParameter.Type.EntityId),
                                    snippetParameter.Name))
                        .At(this);
                    return false;
                }
            }

            // Reached only when no parameter check failed. Each error it reports is attached to
            // this source.
            return this.CheckSourceVariable(e => problems.AddError(e).At(this));
        }

        /// <summary>
        /// Dispatches on the runtime type. A parameter that is neither a PageParameter nor a
        /// SnippetParameter leaves SourceVariable unchanged.
        /// </summary>
        public void SetFormParameter([NotNull] IFormParameter formParameter)
        {
            switch (formParameter)
            {
                case PageParameter pageParameter:
                    SetPageParameter(pageParameter);
                    break;
                case SnippetParameter snippetParameter:
                    SetSnippetParameter(snippetParameter);
                    break;
            }
        }

        public IFormParameter GetFormParameter()
        {
            // Reads the storage through the ISourceVariableContainer interface. The page parameter
            // is tried first and the snippet parameter only when that yields null.
            var sourceVariable = ((ISourceVariableContainer)this).SourceVariableStorage;
            return (IFormParameter)sourceVariable?.PageParameterId?.Resolve() ??
                sourceVariable?.SnippetParameterId?.Resolve();
        }

        public void SetPageParameter([NotNull] PageParameter pageParameter)
        {
            // Picks the first available page variable whose page parameter has the same name. When
            // none matches, FirstOrDefault yields null and the source variable is cleared.
            SourceVariable = PageVariable.GetAvailableFor(this)
                .FirstOrDefault(p => p.PageParameterId?.Name == pageParameter.Name);
        }

        public void SetSnippetParameter([NotNull] SnippetParameter snippetParameter)
        {
            // Same lookup as SetPageParameter, but it matches on the snippet parameter name.
            SourceVariable = PageVariable.GetAvailableFor(this)
                .FirstOrDefault(p => p.SnippetParameterId?.Name == snippetParameter.Name);
        }

        private string ToModuleLocalString(EntityIdentifier entity)
        {
            // Renders the entity relative to this source's module, or "not set" when the entity is
            // null, so the error messages always get a value.
            return entity?.ToString(this.GetModule()) ?? "not set";
        }

        /// <summary>
        /// Gets the data source description, including entity.
        /// </summary>
        protected override LocalizableString GetDescriptionDetails()
        {
            if (EntityPath == null)
            {
                return LocalizableString.Empty;
            }

            LocalizableString routeDetails = LocalizableString.Empty;
            // For a path with steps, only the part of the path description before the last '/' is
            // kept. For instance, a description "X/Y" becomes "X", which is shown as the
            // association route.
            if (EntityPath is StepsEntityPath)
            {
                var entityPathDescription = EntityPath.GetDescription();
                routeDetails = Localizations.I18n(", over association '{0}'", entityPathDescription.Substring(0, entityPathDescription.LastIndexOf('/')));
            }
            // The route text, which is empty for a root path, is followed by the source variable's
            // description.
            return routeDetails.Concat(PageVariable.GetDescription(SourceVariable));
        }

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            // The type tag is written before the base properties, and the operation id after them.
            // Registering this source with the export context produces that id.
            JsonWriterUtil.WriteProperty(writer, "type", "direct");
            base.WriteProperties(context, writer);
            JsonWriterUtil.WriteProperty(writer, "operationId", runtimeOperationRegistry.Register(this, context));
        }

        protected override bool CheckStepsForSources
        {
            get
            {
                return false;
            }
        }

        private DataViewSource(IDataSourceContainer container, EntityRef entityRef) : base(container, entityRef)
        {
        }

        /// <summary>
        /// DataSource.FromType builds sources reflectively through a constructor taking only an
        /// IDataSourceContainer. This one starts with a null entity reference.
        /// </summary>
        [UsedImplicitly]
        private DataViewSource(IDataSourceContainer container) : this(container, (EntityRef)null)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-sources";
        }

        /// <summary>
        /// Accepts every path as it is. Associations are limited to those that
        /// EntityPathConfigUtil.CheckSingleObject allows from the path.
        /// </summary>
        internal class Config : IEntityPathConfig
        {
            public Result IsValidPath(
                    IHasContext context,
                    IEntity enclosingEntity,
                    EntityPath entityPath)
            {
                return Result.Success();
            }

            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return EntityPathConfigUtil.CheckSingleObject(context, path, association);
            }
        }
    }
}
