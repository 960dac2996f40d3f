using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// A data source that gives the objects at the end of an entity path: the entity itself
    /// (database, direct) or the objects over associations from the context object.
    /// </summary>
    [ModelClass("Forms", "EntityPathSource", SdkName = "Pages$EntityPathSource")]
    public abstract class EntityPathSource : DataSource, ISourceVariableContainer
    {
        private readonly UndoAware<EntityRef> _entityRef;
        private readonly UndoAware<PageVariable> _sourceVariable;

        /// <summary>
        /// Derived cache of the variable the path starts from; rebuilt on postprocess and insert,
        /// unlike the undo-tracked storage below.
        /// </summary>
        [CanBeNull]
        private PageVariable sourceVariable;

        protected EntityPathSource(IDataSourceContainer container, EntityRef entityRef) : base(container)
        {
            _entityRef = new UndoAware<EntityRef>(this, null);
            _sourceVariable = new UndoAware<PageVariable>(this, null, false);
            if (entityRef != null)
                UndoManager.JustDo(this, () => EntityRef = entityRef);
        }

        protected EntityPathSource(IDataSourceContainer container, EntityPath entityPath) : this(container, (EntityRef)null)
        {
            if (entityPath != null)
                UndoManager.JustDo(this, () => EntityPath = entityPath);
        }

        [ModelProperty("EntityRef", RetentionType.Owned, SdkName = "entityRef", Optional = true, IsPublic = true)]
        public EntityRef EntityRef
        {
            get { return _entityRef.Value; }
            set
            {
                _entityRef.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The path the objects are found over; null when none is chosen yet.
        /// </summary>
        [CanBeNull]
        public EntityPath EntityPath
        {
            get { return EntityRef?.ToPath(); }
            set
            {
                EntityRef = value?.ToRef(this);
                OnEntityPathChanged();
            }
        }

        public override EntityIdentifier EntityId => EntityPath?.EndPointId;

        /// <summary>
        /// The entity the path starts from: that of the source variable when there is one, else
        /// that of the nearest enclosing data container.
        /// </summary>
        [CanBeNull]
        public IEntity GetSourceEntity()
        {
            if (SourceVariable != null)
                return SourceVariable.Type.EntityId?.Resolve(this);
            return Container.FindEnclosingEntity();
        }

        public override bool IsEmpty => EntityRef == null;

        public override object GetConnectorObject() => EntityPath;

        /// <summary>
        /// Whether the source can take its object from a page variable (a parameter or the object
        /// of an enclosing widget).
        /// </summary>
        public virtual bool SupportsSourceVariables => false;

        public virtual bool ContainsPageVariable => false;

        /// <summary>
        /// The page variable (a parameter, or the object of an enclosing widget) the path starts
        /// from, for the sources that support one; null when there is none or it is ambiguous.
        /// </summary>
        [CanBeNull]
        public PageVariable SourceVariable
        {
            get { return sourceVariable; }
            set { this.SetSourceVariable(value, v => sourceVariable = v); }
        }

        /// <summary>
        /// The chosen variable as stored; a default variable is not stored.
        /// </summary>
        [ModelProperty("SourceVariable", RetentionType.ContainerElement, SdkName = "sourceVariable", Optional = true)]
        private PageVariable SourceVariableStorage
        {
            get { return _sourceVariable.Value; }
            set
            {
                _sourceVariable.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        PageVariable ISourceVariableContainer.SourceVariableStorage
        {
            get { return SourceVariableStorage; }
            set { SourceVariableStorage = value; }
        }

        bool ISourceVariableContainer.RequiresPath => true;

        IPath ISourceVariableContainer.SelectedPath => EntityPath;

        /// <summary>
        /// The path starts at one object, so only a variable that holds one object can be its
        /// start, and only for the sources that support variables.
        /// </summary>
        bool IPageVariableContainer.CanUseVariable(PageVariable variable)
        {
            return SupportsSourceVariables && variable.Type.IsObject;
        }

        void IPostprocess.Postprocess()
        {
            // Only the storage is persisted; the variable in use is derived from it after loading.
            sourceVariable = this.DeriveSourceVariable();
        }

        void IPostInsert.OnPostInsert()
        {
            this.UpdateVariableStorage();
        }

        /// <summary>
        /// Whether the steps of the path are checked against the allowed association types.
        /// </summary>
        protected virtual bool CheckStepsForSources => true;

        public abstract IEntityPathConfig GetEntityPathConfig();

        protected virtual void OnEntityPathChanged()
        {
        }

        public virtual void CollectUsages(UsagesInfo usages)
        {
            if (EntityPath != null)
                foreach (var identifier in EntityPath.Identifiers)
                    usages.AddUsage(this, identifier, "Entity (path)");
        }

        public override bool Check(IProblems problems)
        {
            if (!base.Check(problems))
                return false;
            if (EntityPath == null)
            {
                problems.LegacyAddError("No entity is selected for the data source of this widget.").At(this);
                return false;
            }
            var result = GetEntityPathConfig().IsValidPath(this, this.FindEnclosingEntity(), EntityPath);
            if (CheckStepsForSources && result.Failed)
            {
                problems.AddErrorIfFailed(result).At(this);
                return false;
            }
            return true;
        }

        protected override LocalizableString GetDescriptionDetails()
        {
            return EntityPath != null && EntityPath.HasSteps
                ? Localizations.I18n(", over association '{0}'", EntityPath.GetDescription())
                : LocalizableString.Empty;
        }

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            if (EntityPath == null)
                return;
            writer.WriteProperty("entity", EntityPath.EndPointId?.FullName);
            if (EntityPath.HasSteps)
                writer.WriteProperty("path", EntityPath.ToString());
        }
    }
}
