using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.DataImporter.Implementations.Documents
{
    /// <summary>
    /// The "add Data Importer document" modal: the web page asks for a name (ModalWebLoaded),
    /// creates the template (DocumentCreator) and closes (CloseFlowSelectionModal).
    /// </summary>
    internal static class CreateDocument
    {
        /// <summary>
        /// Blocks until the modal closes; returns the created template, or null when none was
        /// created.
        /// </summary>
        public static ITemplate ShowAddDocumentModal(IFolderBase folderBase, IModel model)
        {
            ExtensionState.GetInstance.Model = model;
            ExtensionState.GetInstance.Module = ModelUtils.GetModuleFromFolderBase(folderBase);
            var modal = new CreateDocumentModal(folderBase, model);
            StudioProUiServices.DialogService.ShowDialog(modal);
            return modal.CreatedDocument;
        }
    }

    /// <summary>
    /// Web view of the new-document modal; commands run with (model, this modal, target folder).
    /// </summary>
    internal class CreateDocumentModal : WebViewModalDialogViewModel
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() },
        };
        private readonly IFolderBase folderBase;
        private readonly IModel model;
        private IWebView webView;

        /// <summary>
        /// Set by DocumentCreator once the template is in the model.
        /// </summary>
        public ITemplate CreatedDocument { get; set; }

        public CreateDocumentModal(IFolderBase folderBase, IModel model) : base("Add Data Importer")
        {
            this.folderBase = folderBase;
            this.model = model;
            Height = 320;
            Width = 600;
        }

        public override void InitWebView(IWebView webView)
        {
            var filePath = StudioProServices.ExtensionFileService.ResolvePath(MxConstants.WEB_PATH);
            if (!CommonUtils.IsFileExists(filePath))
            {
                StudioProUiServices.MessageBoxService.ShowError(MxExceptionConstants.EX_MESSAGE_001);
                StudioProServices.LogService.Error(MxExceptionConstants.EX_MESSAGE_001);
                return;
            }

            webView.MessageReceived += WebView_MessageReceived;
            webView.Address = new UriBuilder(new Uri("file://" + HttpUtility.UrlPathEncode(filePath), UriKind.Absolute))
            {
                Fragment = "/create-document",
                Query = $"lng={StudioProServices.ConfigurationService.Configuration.CurrentLanguage.Name}"
            }.Uri;
            this.webView = webView;
        }

        private async void WebView_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                if (e.Data == null)
                {
                    return;
                }

                var command = JsonSerializer.Deserialize<PostMessageCommandRequest>(e.Data, options)?.Command;
                var executor = command?.Executor;
                if (executor == null)
                {
                    return;
                }

                var result = await executor.ExecuteAsync(model, this, folderBase);
                if (result != null)
                {
                    webView?.PostMessage(e.Message, result);
                }
            }
            catch (Exception ex)
            {
                // The handler is async void, so an exception leaving it would go unobserved.
                StudioProServices.LogService.Error("Error while handling a message from the web page", ex, nameof(WebView_MessageReceived));
            }
        }
    }
}
