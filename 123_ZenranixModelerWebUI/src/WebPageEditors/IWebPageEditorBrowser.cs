using System;
using System.Windows;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Common;


// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.WebUI.WebPageEditors
{

    /// <summary>
    /// An abstraction of a 'browser' that connects to our internal MxAPI.
    /// This implementation can be a real browser, like Chromium, however, it can also be backed by a WPF Web Control
    /// </summary>
    public interface IWebPageEditorBrowser : IDisposable
    {

        /// <summary>
        /// Called when the browser control is closed.
        /// </summary>
        event Action OnBrowserClosed;
        
        /// <summary>
        /// Called when the selection changed inside the page, either because the user clicked on an element in the browser or because we changed the selection in code.
        /// </summary>
        event Action<Guid, string> SelectionChanged; 

        /// <summary>
        /// Called when the user double clicks in an element
        /// </summary>
        event Action<Guid> OnElementDoubleClick; 

        /// <summary>
        /// Called when the user right clicks on an element. Allows us to open a context menu.
        /// </summary>
        event Action<Guid> OnElementContextMenu; 

        /// <summary>
        /// Called when an element is dragged-and-dropped from the palette onto an element in the page
        /// </summary>
        event Action<Guid, string, int, object> OnElementDragDrop;

        /// <summary>
        /// Called when a user starts dragging and element within the page.
        /// </summary>
        event Action<Guid> OnBrowserDragStart;

        /// <summary>
        /// Called when a key is pressed inside the editor 
        /// </summary>
        event Action<KeyEventArgs> OnBrowserKeyDown;

        /// <summary>
        /// Called when the 'Edit source' button on a dataview client template is pressed,
        /// second argument is a boolean that is 'true' when CTRL is pressed.
        /// </summary>
        event Action<Guid, bool> OnBrowserEditClientTemplate;

        /// <summary>
        /// Initializes the browser control, it also receives the initial state, the device type (eg mobile, phone) and the selected element that should be highlighted
        /// </summary>
        void Open(FormBase form, DeviceType initialDeviceType, [CanBeNull]string initialSelection, WebViewState webViewState);

        /// <summary>
        /// Update the selection of the browser. An element with the given ID within the browser will be highlighted.
        /// </summary>
        void SetSelection(string selectionId);

        /// <summary>
        /// Updates the currently selected device type mode (mobile, phone..)
        /// </summary>
        void SetDeviceType(DeviceType deviceType);

        /// <summary>
        /// Updates the state of the web view by setting the state of some client side components. For example: Tell the client side Data grid 1 which tab to select
        /// </summary>
        void SetViewState(WebViewState viewState);

        /// <summary>
        /// Enable inline HTML editing tools for an element.
        /// </summary>
        void StartInlineEditing(IDocumentObject element);

        /// <summary>
        /// Exit and discard inline HTML edits for an element.
        /// </summary>
        void StopInlineEditing(IDocumentObject element, bool applyChanges);

        /// <summary>
        /// Tells the browser to reload the model, for example after a model change.
        /// </summary>
        void ReloadModel();

        /// <summary>
        /// Reloads the client.
        /// </summary>
        void ReloadBrowser();

        /// <summary>
        /// Shows the developer tools (on supported browsers)
        /// </summary>
        void ShowDevTools();

        /// <summary>
        /// Returns the 'actual' control, the window that gets opened inside of the docking panel.
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// Returns the 'actual' WPF element, can be null if Control is also an WPF element
        /// </summary>
        UIElement Element { get; }
    }
}
