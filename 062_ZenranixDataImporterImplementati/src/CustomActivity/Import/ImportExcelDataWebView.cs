/*
 * Registers the "Import data from file" microflow action and provides the modal dialog that edits
 * its properties through an embedded web page. The registrant chooses dark or light embedded icons
 * once, from the configured theme. Each properties request first stores the current app model in
 * the shared ExtensionState singleton and then creates the dialog. The dialog loads a local HTML
 * file at a fixed route and passes the IDE language. Messages the page posts back become commands
 * whose executors run against the action and the dialog, and any non-null result is posted back
 * under the incoming message name.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace Zenranix.DataImporter.Implementations.CustomActivity.Import
{
    /// <summary>
    /// Represents the view for the data importer activity in the Zenranix Studio Pro IDE.
    /// </summary>
    [Export(typeof(MicroflowActionViewExtension<>))]
    public class ImportExcelDataActivityRegistrant : MicroflowActionViewExtension<IImportExcelDataAction>
    {
        /// <summary>
        /// The theme is read once in the constructor, where the icons are chosen from it, and it is
        /// not evaluated again afterwards.
        /// </summary>
        private readonly bool IsDarkTheme;


        public override StudioProImage ActionSelectorIcon { get; }

        public override StudioProImage ToolboxImage { get; }

        [ImportingConstructor]
        public ImportExcelDataActivityRegistrant(StudioProServices studioProServices,StudioProUiServices studioProUiServices)
        {
            // Only the Dark theme selects the dark icons; every other theme value takes the light
            // branch.
            IsDarkTheme = StudioProServices.ConfigurationService.Configuration.Theme == ThemeSupport.Dark;
            if (IsDarkTheme)
            {
                // These are manifest resource names looked up in this extension's own assembly.
                ToolboxImage = new StudioProImage("Zenranix.DataImporter.Resources.activity-toolbox-icon-dark.png", Assembly.GetAssembly(typeof(ImportExcelDataActivityRegistrant)));
                ActionSelectorIcon = new StudioProImage("Zenranix.DataImporter.Resources.data-importer-icon-dark.png", Assembly.GetAssembly(typeof(ImportExcelDataActivityRegistrant)));

            }
            else
            {
                ToolboxImage = new StudioProImage("Zenranix.DataImporter.Resources.activity-toolbox-icon-light.png", Assembly.GetAssembly(typeof(ImportExcelDataActivityRegistrant)));
                ActionSelectorIcon = new StudioProImage("Zenranix.DataImporter.Resources.data-importer-icon-light.png", Assembly.GetAssembly(typeof(ImportExcelDataActivityRegistrant)));
            }
        }

        public override string Caption => "Import data from file";

        public override MicroflowActionCategory Category => new MicroflowActionCategory("Integration activities", 700);

        public override ModalDialogViewModelBase GetPropertiesViewModel(IImportExcelDataAction microflowAction)
        {
            // SaveDocument creates model objects through ExtensionState.GetInstance.Model, so the
            // model must be stored here before the dialog can save anything.
            ExtensionState.GetInstance.Model = CurrentApp;
            var microflowStructureViewExtension = microflowAction;
            var dialog = new ImportExcelDataActivityWebView("Properties of Data Importer Mapping", microflowStructureViewExtension)
            {
                Height = 301,
                Width = 670
            };
            return dialog;
        }
    }
    public class ImportExcelDataActivityWebView : WebViewModalDialogViewModel
    {
        /// <summary>
        /// Resolved once for each dialog instance, when the field initializer runs.
        /// </summary>
        private readonly string FilePath = StudioProServices.ExtensionFileService.ResolvePath(MxConstants.WEB_PATH);
        private readonly IImportExcelDataAction importExcelDataAction;
        private IWebView webView;
        /// <summary>
        /// The converter lets enum values in the page's JSON arrive as their names. The options
        /// instance is static and shared by every dialog.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions()
        {
            Converters =
                {
                    new JsonStringEnumConverter()
                }
        };

        public Action<IWebView> InitWebViewAction { get; set; }

        internal ImportExcelDataActivityWebView(string title, IImportExcelDataAction importExcelDataAction) : base(title)
        {
            this.importExcelDataAction = importExcelDataAction;
        }
        public override void InitWebView(IWebView webView)
        {
            // If the web file is missing, the error is shown and logged and the method returns
            // early, so no handler is attached and no address is set.
            if (!CommonUtils.IsFileExists(FilePath))
            {
                StudioProUiServices.MessageBoxService.ShowError(MxExceptionConstants.EX_MESSAGE_001);
                StudioProServices.LogService.Error(MxExceptionConstants.EX_MESSAGE_001);
                return;
            }
            webView.MessageReceived += WebView_MessageReceived;
            // UrlPathEncode escapes characters such as spaces in the local path. The fragment
            // selects the page's route, and the query passes the IDE's current language name.
            webView.Address = new UriBuilder(new Uri("file://" + System.Web.HttpUtility.UrlPathEncode(FilePath), UriKind.Absolute))
            {
                Fragment = "/custom-activity",
                Query = $"lng={StudioProServices.ConfigurationService.Configuration.CurrentLanguage.Name}"
            }.Uri;
            // Kept so the message handler can post replies back to this view.
            this.webView = webView;
        }

        /// <summary>
        /// This is an async void event handler, so every failure has to be caught and logged inside
        /// it.
        /// </summary>
        private async void WebView_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                if (e.Data == null)
                {
                    return;
                }
                // Either a null request or a null command yields null here, and the check below
                // then ignores the message.
                PostMessageCommand postMessage = JsonSerializer.Deserialize<PostMessageCommandRequest>(e.Data, options)?.Command;
                if (postMessage?.Executor != null)
                {
                    var executor = postMessage.Executor;

                    string result;

                    // Only TemplateSelector and OpenUrl are awaited through ExecuteAsync; every
                    // other code uses the synchronous Execute.
                    if (postMessage.Code is CommandCode.TemplateSelector or CommandCode.OpenUrl)
                    {
                        result = await executor.ExecuteAsync(importExcelDataAction, this);
                    }
                    else
                    {
                        result = executor.Execute(importExcelDataAction, this);
                    }
                    // A null result means the command sends no reply to the page.
                    if (result != null)
                    {
                        webView?.PostMessage(e.Message, result);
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
