using System;
using System.Windows;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    /// <summary>
    /// Allows us to cache 'instances' of a web page browser, that is required by chromium because only one instance can be created / destroyed for the duration of the process.
    /// It needs to be created again between application exit and login screen, like 3 times.
    /// This pool is used because, it is not safe for all dockable browsers to have their own instance of chromium on its UI thread
    /// </summary>
    public interface IWebPageEditorPool
    {
        /// <summary>
        /// Returns a cached browser or creates a new one if none are available
        /// </summary>
        IWebPageEditorBrowser GetWebBrowserControl();

        /// <summary>
        /// Makes browsers invisible when switching from a web form to a non web form
        /// </summary>
        void SetVisible(IWebPageEditorBrowser browser, bool isVisible);
    }

    /// <summary>
    /// Object that contains the current state of the web view, it contains state that isn't 'in the page'.
    /// For example: Which tab is open in a Data grid 1
    /// </summary>
    public struct WebViewState
    {
        /// <summary>
        /// The state of all of the list views
        /// It is a dictionary key = container id, value = view key.
        /// This dictionary won't include items that don't exist in the current form
        /// </summary>
        [UsedImplicitly] public object listView;

        /// <summary>
        /// The state of all of the tab containers.
        /// It is a dictionary key = container id, value = selected tab page id.
        /// This dictionary won't include items that don't exist in the current form
        /// </summary>
        [UsedImplicitly] public object tabContainer;
    }
}
