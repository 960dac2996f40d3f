using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// Represents an abstract for all data sources.
    /// </summary>
    [ModelClass("Forms", "DataSource", SdkName = "Pages$DataSource")]
    public abstract class DataSource : DocumentObject<IDataSourceContainer>
    {
        public const bool DEFAULT_FORCE_FULL_OBJECTS = false;
        private readonly UndoAware<bool> _forceFullObjects;

        /// <summary>
        /// Gets the entity identifier.
        /// </summary>
        /// <value>The entity identifier.</value>
        public abstract EntityIdentifier EntityId { get; }

        /// <summary>
        /// Gets a value indicating whether this data source is empty.
        /// </summary>
        public abstract bool IsEmpty { get; }

        /// <summary>
        /// Gets the connector object for this data source.
        /// </summary>
        public abstract object GetConnectorObject();

        /// <summary>
        /// Writes the properties of a data source.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="writer">The writer.</param>
        public abstract void WriteProperties(IExportContext context, JsonWriter writer);

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <value>The entity referenced.</value>
        public IEntity Entity
        {
            get { return EntityId.Resolve(this); }
        }

        /// <summary>
        /// Check the document.
        /// </summary>
        /// <param name="problems">The problems.</param>
        public virtual bool Check(IProblems problems)
        {
            // The container is expected to be set. If the cast gives null, the next line throws.
            var container = Container as IDataSourceContainer;
            var allowedDataSourceTypes = container.GetAllowedDataSources();
            // A widget only accepts the source types its container lists, and a wrong type is
            // reported against the widget rather than the source.
            var result = allowedDataSourceTypes.Contains(GetType());
            if (!result)
            {
                var widget = this.FindContaining<Widget>();
                var widgetDescription = Description.TypeAndName(widget);
                var dataSourceDescription = Description.Type(this);
                problems.AddError(
                        ProblemDescriptions.CE6705__WIDGET_CANNOT_HAVE_DATA_SOURCE_OF_TYPE(
                                widgetDescription,
                                dataSourceDescription))
                    .At(widget);

                // Returning early keeps the online sync-mode check from running for a source type
                // the widget cannot hold.
                return false;
            }

            // EntityId could be undefined
            if (Entity != null && OfflineUtil.IsEntityWithSyncMode(Entity, OfflineEntitySyncMode.Online))
            {
                var widget = this.FindContaining<Widget>();
                var exportable = widget as IExportAsPluginWidget;
                // A widget that cannot be exported as a plugin widget, or is not exportable at
                // all, cannot use an online-sync entity.
                var widgetCanHaveOnlineDataSource = exportable != null && exportable.ExportCondition != PluginWidgetCondition.Never;
                if (!widgetCanHaveOnlineDataSource)
                {
                    var widgetDescription = Description.TypeAndName(widget);
                    problems.AddError(
                            ProblemDescriptions.CE6798__WIDGET_CANNOT_HAVE_ONLINE_DATA_SOURCE(Entity.Name,
                                widgetDescription)).At(widget);
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the data source description, including entity.
        /// </summary>
        public LocalizableString GetDescription()
        {
            return LocalizableStringExtensions.Concat(
                            Localizations.NotI18n("["),
                            EntityId == null ? Localizations.I18n("Unknown") : Localizations.NotI18n(EntityId.Name),
                            GetDescriptionDetails(),
                            Localizations.NotI18n("]"));
        }

        /// <summary>
        /// Gets the description details.
        /// </summary>
        protected virtual LocalizableString GetDescriptionDetails() { return LocalizableString.Empty; }

        /// <summary>
        /// Creates the data source from type.
        /// </summary>
        /// <summary>
        /// The page, layout or snippet the source stands in.
        /// </summary>
        public FormBase GetForm()
        {
            return GetDocument() as FormBase;
        }

        public static DataSource FromType(IDataSourceContainer container, Type type)
        {
            // The type must have a constructor that takes only an IDataSourceContainer; subclasses
            // supply one for this purpose.
            return (DataSource)TypeUtil.InvokeConstructor(type, new[] { typeof(IDataSourceContainer) }, new object[] { container });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSource" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        protected DataSource(IDataSourceContainer container)
            : base(container)
        {
            // The flag is undo-aware, so changes to it can be undone, and it starts as
            // DEFAULT_FORCE_FULL_OBJECTS, which is false.
            _forceFullObjects = new UndoAware<bool>(this, DEFAULT_FORCE_FULL_OBJECTS);
        }

        /// <summary>
        /// Whether or not the datasource should retrieve full objects from the database. False indicates that only
        /// the attributes from the grid are retrieved, with their initial values.
        /// </summary>
        [ModelProperty(   "ForceFullObjects", RetentionType.Default, SdkName = "forceFullObjects")]
        public bool ForceFullObjects
        {
            get { return _forceFullObjects.Value; }
            set { _forceFullObjects.Value = value; }
        }

        /// <summary>
        /// Adds the source's properties to the property group of its widget; the sources that have
        /// properties of their own add them.
        /// </summary>
        public virtual void CollectControls(IGroup grp)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-sources";
        }
    }
}
