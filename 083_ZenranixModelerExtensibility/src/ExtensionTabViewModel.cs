using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// An extension's tab in the IDE's dock: its title as the extension sets it, and for a WebViewTabViewModel the IDE's
    /// web view, handed to it when the tab is made.
    /// </summary>
    public class ExtensionTabViewModel : Core.View.MainWindow.TabViewModel
    {
        public ExtensionTabViewModel(TabViewModelBase tab)
        {
            Tab = tab;
            Title = tab.Title;
            ((System.ComponentModel.INotifyPropertyChanged)tab).PropertyChanged += (sender, e) => Title = tab.Title;
            if (tab is WebViewTabViewModel webViewTab)
            {
                var webView = new WebViewAdapter();
                Content = webView;
                webViewTab.InitWebView(webView);
            }
        }

        /// <summary>
        /// The extension's view model of this tab.
        /// </summary>
        public TabViewModelBase Tab { get; }
    }
}
