using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    /// <summary>
    /// A widget that shows objects of an entity (a data view, list view, grid, image viewer...):
    /// its data source says which objects.
    /// </summary>
    [ModelClass("Forms", "EntityWidget", SdkName = "Pages$EntityWidget")]
    public abstract class EntityWidget : ConditionallyVisibleWidget, IDataSourceContainer, IEntityContainer
    {
        private readonly UndoAware<DataSources.DataSource> _dataSource;

        protected EntityWidget(IWidgetContainer container) : base(container)
        {
            _dataSource = new UndoAware<DataSources.DataSource>(this, null);
        }

        [ModelProperty("DataSource", RetentionType.Owned, SdkName = "dataSource", IsPublic = true)]
        public DataSources.DataSource DataSource
        {
            get { return _dataSource.Value; }
            set
            {
                _dataSource.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [CanBeNull]
        public EntityIdentifier EntityId => DataSource?.EntityId;

        [CanBeNull]
        public IEntity Entity => EntityId.ApplyResolve(this);

        public IEntity GetEntity() => Entity;

        /// <summary>
        /// The widgets of the same document whose data source listens to this widget (any entity
        /// widget can be a listen target).
        /// </summary>
        public IEnumerable<EntityWidget> ListeningWidgets =>
            this.GetDocument()?.GetAllStorageObjects<ListenTargetSource>()
                .Where(source => source.ListenTargetWidget == this)
                .Select(source => source.Container as EntityWidget)
                .Where(widget => widget != null)
                .ToList() ?? new List<EntityWidget>();

        /// <summary>
        /// The path of an entity path source; null for other sources.
        /// </summary>
        [CanBeNull]
        public EntityPath EntityPath => (DataSource as EntityPathSource)?.EntityPath;

        /// <summary>
        /// The kinds of data source the widget takes.
        /// </summary>
        public abstract IList<Type> AllowedDataSources { get; }

        public IEnumerable<Type> GetAllowedDataSources() => AllowedDataSources;

        /// <summary>
        /// Whether the widget shows a list of objects (a grid) or one object (a data view).
        /// </summary>
        public abstract bool DataSourceIsList { get; }

        public virtual bool UsesPartialObjects => false;

        public virtual bool AllowForceFullObjects => false;

        /// <summary>
        /// The data source a new widget starts with.
        /// </summary>
        protected abstract DataSources.DataSource GetDefaultDataSource();

        /// <summary>
        /// The widget's name qualified by the page, layout or snippet it stands in (as the
        /// retrieval queries name widgets); the name alone outside a document.
        /// </summary>
        public string GetFriendlyId()
        {
            var form = GetDocument() as FormBase;
            return form == null ? Name : form.Identifier.FullName + "." + Name;
        }

        /// <summary>
        /// Fills the widget from the entity with the page generators (EntityWidgetHelper asks
        /// first); a widget without generated contents keeps what it has.
        /// </summary>
        public virtual void GenerateContents(IEntity entity)
        {
        }

        /// <summary>
        /// Gives the widget its default data source when it has none.
        /// </summary>
        public void InitializeDataSource()
        {
            if (DataSource == null)
                DataSource = GetDefaultDataSource();
        }

        public IDocumentObject GetVariableScope() => this;

        /// <summary>
        /// Whether the role of the check may see what the widget shows; the problems go to info.
        /// </summary>
        public virtual bool CheckSecurity(ISecurityCheckInfo info)
        {
            return true;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (DataSource == null)
                problems.LegacyAddError("No data source is selected for {0}.", Description.TypeAndName(this)).At(this);
            else
                DataSource.Check(problems);
        }
    }
}
