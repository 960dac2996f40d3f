using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Base for anything shown in a dockable tab; Focus moves keyboard focus into the content, for
    /// example when its tab is activated.
    /// </summary>
    public interface ITabContent : IDockableWindowContent
    {
        void Focus();
    }

    /// <summary>
    /// An object of this class represents the editor for a tabbed document. This editor handles all interplay with user interface elements like undo, redo, copy and
    /// paste, check and selection of elements inside the document.
    /// </summary>
    public interface ITabbedEditor : ITabContent, IEditActionHandler, ISelectionHandler
    {
        /// <summary>
        /// Raised when the active tools in the editor have changed. Does not signal changes to <see cref="ToolboxTab.AddToolboxItem"/> entries
        /// that were shown before (see also: <see cref="ToolboxTab.ShouldBeVisible"/>.
        /// </summary>
        event Action ToolsChanged;

        /// <summary>
        /// The document this editor is bound to. ITabbedEditorManager.GetEditor and EditDocument
        /// look editors up by document, so keep it fixed while the editor is open.
        /// </summary>
        IDocumentBase Document { get; }

        /// <summary>
        /// The title of the editor used to show to the user.
        /// </summary>
        LocalizableString Title { get; }

        /// <summary>
        /// Determines if there are unsaved changes to this document.
        /// </summary>
        /// <value>True if this document has unsaved changes.</value>
        bool IsModified { get; }

        /// <summary>
        /// Separate from IsModified; a document can be protected whether or not it has unsaved
        /// changes.
        /// </summary>
        bool IsProtected { get; }

        /// <summary>
        /// Whether the editor is in a mode where toolbox selections are not active (e.g. dragging)
        /// </summary>
        bool IsInNeutralMode { get; }

        /// <summary>
        /// Narrower than IsInNeutralMode, whose summary names dragging only as one example.
        /// </summary>
        bool IsDragging { get; }

        /// <summary>
        /// Raised whenever the editor for this document becomes visible or hidden.
        /// </summary>
        void OnTabVisibilityChanged(bool isVisible);

        /// <summary>
        /// Rebuilds the designer contents. This is done when the document is first loaded, but can be used to refresh
        /// the contents if needed.
        /// </summary>
        void RebuildContents();

        /// <summary>
        /// Focuses the specified element, selecting it and scrolling it into view.
        /// </summary>
        void FocusElement(FocusInfo focusInfo);

        /// <summary>
        /// Starts editing the passed object. Editing may always be done using a dialog (modal editor), in some cases also
        /// through an inline editor.
        /// </summary>
        void EditProperties(object obj);

        /// <summary>
        /// Saves the document that is currently associated to this editor.
        /// </summary>
        void Save(IProgressInfo info = null, bool raiseEvents = true);

        /// <summary>
        /// Discards the unsaved changes of the document that is currently associated to this editor.
        /// </summary>
        void Discard(IProgressInfo info = null);

        /// <summary>
        /// Returns what tools are ready for the selected document. The tools need to be displayed within the editor,
        /// Hence it will also alter the editor contents.
        /// </summary>
        /// <returns>The tools available for the given selected element.</returns>
        /// <seealso cref="ISelectionHandler"/>
        IEnumerable<ToolboxTab> GetTools();

        /// <summary>
        /// Determines if this document has editor properties that can be modified with this editor.
        /// </summary>
        bool CanEditProperties(object obj);

        /// <summary>
        /// Connector data of this editor; CanActivateConnectorNodes and ActivateConnectorNode below
        /// govern activating its data source nodes.
        /// </summary>
        IConnectorData GetConnectorData();

        /// <summary>
        /// Determines if this document contains data sources that can be activated via a right menu command.
        /// </summary>
        bool CanActivateConnectorNodes();

        /// <summary>
        /// Activate the given data node, so show it as required. E.g. doubleclick on a source in a data source tree.
        /// </summary>
        /// <param name="obj">node to activate</param>
        /// <seealso cref="CanActivateConnectorNodes"/>
        void ActivateConnectorNode(object obj);

        /// <summary>
        /// Prepares the editor to be closed. Is called after the tab to close the editor is removed from the tabs
        /// within the tabbed pane. 
        /// </summary>
        void OnTabClosed();
    }
}
