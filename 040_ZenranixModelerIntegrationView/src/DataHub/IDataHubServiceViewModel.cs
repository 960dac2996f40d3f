using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    /// <summary>
    /// Configuration ViewModel for the Modeler UI.
    /// When nested connections are added, the configuration needs to be extended
    /// with additional information.
    /// </summary>
    public interface IDataHubServiceViewModel : IDisposable
    {
        /// <summary>
        /// Tree of entity sources that can be dragged from this service.
        /// </summary>
        Controls.Tree.TreeViewModel<EntitySourceInfo> TreeViewModel { get; }
        DataHubServiceSummaryViewModel ServiceSummaryViewModel { get; }
        /// <summary>
        /// Unlike the other members, this text can be set from outside.
        /// </summary>
        string ConnectionInfo { get; set; }

        /// <summary>
        /// True either if no project is available or if the service is used in the current project.
        /// </summary>
        bool IsUsedInProject { get; }

        /// <summary>
        /// This is only available when the data hub service is used. Indicates if there is a newer version
        /// available than the data hub service currently used in the project.
        /// </summary>
        bool IsUpdateAvailable { get; }

        /// <summary>
        /// Display name of the service.
        /// </summary>
        string Name { get; }
        string SecondaryInfo { get; }

        /// <summary>
        /// Gets the service catalog url of this service.
        /// </summary>
        Uri ServiceCatalogUrl { get; }

        /// <summary>
        /// Gets the current expanded state of the tree-view. This will be stored and restored when the tree-view is rebuilt.
        /// </summary>
        bool Expanded { get; set; }

        #region Show all elements link

        /// <summary>
        /// True if downloading all entities failed.
        /// </summary>
        bool ShowAllFailed { get; }

        /// <summary>
        /// Gets the message format to indicate that the "Show all entities" failed.
        /// </summary>
        string ShowAllErrorMessage { get; }

        /// <summary>
        /// Gets the label text to indicate to the user that they have not all entities.
        /// </summary>
        string ShowAllLabelText { get; }

        /// <summary>
        /// Indicates whether query for all entities was clicked and the download has been finished.
        /// </summary>
        bool ShowAllIsVisible { get; }

        #endregion

        /// <summary>
        /// Gets the version of the data hub service.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the application id of the data hub service.
        /// </summary>
        string ApplicationId { get; }

        /// <summary>
        /// Gets the currently consumed services. This property is usually an empty list for the DataHub 2.0.
        /// This property may contain less services than a ConsumedMicrofloService has connected, as only services
        /// that are connected to the listener service are returned.
        /// </summary>
        [NotNull]
        IList<RemoteEntitySourceDocument> ConsumedServiceDocuments { get; set; }

        /// <summary>
        /// Updates the treenodes to match the latest data hub service specification.
        /// </summary>
        void UpdateTreeNodes();

        /// <summary>
        /// Refreshes the view model's state; UpdateTreeNodes covers only the tree.
        /// </summary>
        void Update();

        /// <summary>
        /// Invoked by the view when this configuration should download all entities of the service.
        /// </summary>
        Task ShowAllEntitiesAsync();

        /// <summary>
        /// Shows a popup for displaying info about update status.
        /// </summary>
        /// <param name="imageView">The image view that triggered the popup.</param>
        void ToggleInfoPopup(ImageView imageView);

        /// <see cref="System.Windows.Forms.ContextMenuStrip.Opening"/>
        void CollectMenuItems(IList<MenuItemModel> items);

        /// <summary>
        /// Opens this service's page in the catalog.
        /// </summary>
        void OpenCatalog();
    }
}
