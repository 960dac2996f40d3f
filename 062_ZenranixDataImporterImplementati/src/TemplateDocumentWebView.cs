/*
 * Hosts the data importer's bundled web page inside a Studio Pro document tab and relays commands
 * coming from that page. InitWebView checks that the page file exists, then subscribes to the
 * view's messages. It points the view at a file URL that carries the UI language and a route
 * chosen from the editing mode. Each incoming message is parsed into a command request and its
 * executor runs against the template document. Any non-null result is posted back under the same
 * message name.
 */
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Enums;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

namespace Zenranix.DataImporter.Implementations
{
    public class TemplateDocumentWebView : WebViewDocumentTabViewModel
    {
        private readonly ITemplate DataImporterDocument;
        private readonly bool IsDarkTheme;
        /// <summary>
        /// The path is resolved when the tab object is created, so StudioProServices must already
        /// be populated by then.
        /// </summary>
        private readonly string FilePath = StudioProServices.ExtensionFileService.ResolvePath(MxConstants.WEB_PATH);
        private readonly FileTypeSupported EditFileType;
        /// <summary>
        /// These options are shared by all tabs. The string enum converter lets enum values in
        /// incoming messages be read from their names as well as from numbers.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() },
        };
        /// <summary>
        /// Set only at the end of a successful InitWebView. The message handler posts its replies
        /// through it.
        /// </summary>
        private IWebView? webView;

        ///SA 2325 suppressed desc : All the properties are reflecting to typescript so need to make it public.
        ///SA 2326 suppressed desc : Raised for non made internal file data.
#pragma warning disable S2325 // Methods and properties that don't access instance data should be static
#pragma warning disable S2326 // Unused type parameters should be removed
        ///SA 2325 & 2326 suppressed reason : the class object of stating as dto is getting parsed within file.
        internal TemplateDocumentWebView(ITemplate aExcelDataImporterDocument, FileTypeSupported editFileType)
        {
            this.DataImporterDocument = aExcelDataImporterDocument;
            this.IsDarkTheme = StudioProServices.ConfigurationService.Configuration.Theme == ThemeSupport.Dark;
            this.EditFileType = editFileType;
        }
#pragma warning restore S2326 // Unused type parameters should be removed    
#pragma warning restore S2325 // Methods and properties that don't access instance data should be static

        public override void InitWebView(IWebView webView)
        {

            // When the bundled page is missing, the tab shows an error and logs it. It is then
            // left without an address and without a message handler.
            if (!CommonUtils.IsFileExists(FilePath))
            {
                StudioProUiServices.MessageBoxService.ShowError(MxExceptionConstants.EX_MESSAGE_001);
                StudioProServices.LogService.Error(MxExceptionConstants.EX_MESSAGE_001, null, nameof(InitWebView));

                return;
            }

            // The handler is subscribed before the address is assigned, so it is in place before
            // the page starts loading.
            webView.MessageReceived += WebView_MessageReceived;
            // The path is URL-encoded so that spaces and similar characters survive in the file
            // URI. The query carries the current language name, so a language named en-US gives
            // ...?lng=en-US.
            var uri = new Uri("file://" + HttpUtility.UrlPathEncode(FilePath), UriKind.Absolute);
            var uriBuilder = new UriBuilder(uri)
            {
                Query = $"lng={StudioProServices.ConfigurationService.Configuration.CurrentLanguage.Name}"
            };
            // The fragment selects the page's route: Excel opens #/excel and CSV opens #/csv. An
            // en-US Excel tab therefore loads ...?lng=en-US#/excel.
            switch (this.EditFileType)
            {
                case FileTypeSupported.EXCEL:
                    uriBuilder.Fragment = "/excel";
                    webView.Address = uriBuilder.Uri;
                    break;
                case FileTypeSupported.CSV:
                    uriBuilder.Fragment = "/csv";
                    webView.Address = uriBuilder.Uri;
                    break;
                default:
                    // Blank documents choose between the import mapping route and the plain data
                    // importer route using the template's UseAsMappingSource flag.
                    uriBuilder.Fragment = DataImporterDocument.UseAsMappingSource ? "/import-mapping" : "/data-importer";
                    webView.Address = uriBuilder.Uri;
                    break;
            }
                       
            this.webView = webView;
        }

        // SA 3168 reason we need to assign object as async result, so we can change the whole method to void instaed.
        // When it was return as void SYS.ERROR BLANK page appearing really heavy with Async & await conflict.
        private async void WebView_MessageReceived(object? sender, MessageReceivedEventArgs e)
        {
            try
            {
                var node = e.Data;

                // A message with no data is ignored.
                if (node == null)
                {
                    return;
                }

                var dtoRequest = JsonSerializer.Deserialize<PostMessageCommandRequest>(node, options);

                var command = dtoRequest.Command;

                var postMessageCommandExecutor = command.Executor;

                // Commands without an executor get no reply.
                if (postMessageCommandExecutor == null)
                {
                    return;
                }

                // Only OpenUrl runs asynchronously and is awaited; every other command code uses
                // the synchronous Execute. In both cases the template document and this tab are
                // passed in.
                if (command.Code != CommandCode.OpenUrl)
                {
                    var executorResult = postMessageCommandExecutor.Execute(DataImporterDocument, this);
                    if (executorResult != null)
                    {
                        // The reply is posted under the incoming message's name, and a null result
                        // sends nothing.
                        webView.PostMessage(e.Message, executorResult);
                    }
                }
                else
                {
                    var executorResult = await postMessageCommandExecutor.ExecuteAsync(DataImporterDocument, this);
                    if (executorResult != null)
                    {
                        webView.PostMessage(e.Message, executorResult);
                    }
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
