using System.Collections.Specialized;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The tab of a document that an extension edits: it shows the Eto controls of the extension's
    /// DocumentTabViewModel (a WebViewDocumentTabViewModel's page is shown by the IDE's web view, whose
    /// IWebView is handed to its InitWebView), tells the view model when the document changes and which
    /// element to focus.
    /// </summary>
    public class ExtensionDocumentTabbedEditor : TabbedEditor
    {
        private readonly ExtensionModel model;
        private readonly StackLayout layout;

        public ExtensionDocumentTabbedEditor(IDocument document, DocumentTabViewModelBase viewModel, ExtensionModel model, IProjectManager projectManager,
            IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IModelerSettingsManager modelerSettingsManager)
            : base(document, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager)
        {
            ViewModel = viewModel;
            this.model = model;
            if (viewModel is DocumentTabViewModel controlsTab)
            {
                // The view model's controls as they are and as the extension adds or removes them later.
                layout = new StackLayout();
                foreach (var item in controlsTab.Controls)
                    layout.Items.Add(item);
                controlsTab.Controls.CollectionChanged += OnControlsChanged;
                Content = layout;
            }
            else if (viewModel is WebViewDocumentTabViewModel webViewTab)
            {
                var webView = new WebViewAdapter();
                Content = webView;
                webViewTab.InitWebView(webView);
            }
        }

        /// <summary>
        /// The extension's view model of this tab.
        /// </summary>
        public DocumentTabViewModelBase ViewModel { get; }

        public override void RebuildContents() => ViewModel.OnDocumentChanged();

        public override void FocusElement(FocusInfo focusInfo)
        {
            if (focusInfo.Element is IStorageObject element && ExtensionModel.ApiInterfaceOf(element.GetType()) != null)
                ViewModel.FocusElement((IElement)model.Wrap(element, typeof(IElement)));
        }

        protected override void OnClosed()
        {
            if (ViewModel is DocumentTabViewModel controlsTab)
                controlsTab.Controls.CollectionChanged -= OnControlsChanged;
        }

        private void OnControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.OldItems?.Cast<StackLayoutItem>() ?? Enumerable.Empty<StackLayoutItem>())
                layout.Items.Remove(item);
            foreach (var item in e.NewItems?.Cast<StackLayoutItem>() ?? Enumerable.Empty<StackLayoutItem>())
                layout.Items.Add(item);
        }
    }
}
