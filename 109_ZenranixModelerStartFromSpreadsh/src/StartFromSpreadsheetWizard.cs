/*
 * Opens the import wizard as a modal web view dialog and closes it later on request from the web
 * routes. Start refuses to open when no target module exists. CloseDialog sets the dialog's shared
 * state flag before closing, and the dialog's closing handler reads that flag to decide whether to
 * ask for confirmation. The dialog loads the importer page from the extension web server, passing
 * the theme, the server address and the language in the query, and sizes itself to fit the screen.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;


namespace Zenranix.Modeler.StartFromSpreadsheet;


[Export(typeof(StartFromSpreadsheetWizard))]
public class StartFromSpreadsheetWizard
{
    /// <summary>
    /// These services are injected into the fields by MEF after construction, so they are unset
    /// inside the constructor.
    /// </summary>
    [Import]
    private IDialogService dialogService = null!;
    [Import]
    private IAnalyticsService analyticsService = null!;
    [Import]
    private IMessageBoxService messageBoxService = null!;
    [Import]
    private IConfigurationService configurationService = null!;

    /// <summary>
    /// Holds the last dialog shown, and CloseDialog does nothing until Start has created one.
    /// </summary>
    private StartFromSpreadsheetWizardDialog? currentDialog;
    private string TITLE = Localizations.I18n("Import from Spreadsheet");

    public void Start(IModel model, ThemeSupport theme, Uri webServerBaseUrl)
    {
        // The same module lookup runs in Start and in the request handlers, so all of them work on
        // the same module.
        var module = Utils.GetMyFirstModule(model);
        if (module == null)
        {
            messageBoxService.ShowError(Localizations.I18n("Could not find module named 'MyFirstModule' or any other user-created module."));
            return;
        }

        currentDialog = new StartFromSpreadsheetWizardDialog(TITLE, theme, analyticsService, messageBoxService, configurationService, webServerBaseUrl);
        dialogService.ShowDialog(currentDialog);
    }

    public void CloseDialog(bool skipDialogCloseConfirmation = false)
    {
        if (currentDialog is { } dialog)
        {
            // The flag is set before closing because the closing handler reads it synchronously.
            dialog.StartFromSpreadsheetState.ShouldSkipDialogCloseConfirmation = skipDialogCloseConfirmation;
            dialogService.CloseDialog(dialog);
        }
    }
}

internal sealed class StartFromSpreadsheetWizardDialog : WebViewModalDialogViewModel
{
    public StartFromSpreadsheetState StartFromSpreadsheetState { get; }
    private readonly IAnalyticsService analyticsService;
    private readonly IMessageBoxService messageBoxService;
    private readonly UriBuilder uriBuilder;

    private string yesAnswer = Localizations.I18n("Yes");
    private string noAnswer = Localizations.I18n("No");

    public StartFromSpreadsheetWizardDialog(string title, ThemeSupport theme, IAnalyticsService analyticsService, IMessageBoxService messageBoxService, IConfigurationService configurationService, Uri webServerBaseUrl) : base(title)
    {
        this.analyticsService = analyticsService;
        this.messageBoxService = messageBoxService;

        this.StartFromSpreadsheetState = new StartFromSpreadsheetState();

        // Every theme other than Dark maps to Light.
        var themeQueryPart = theme == ThemeSupport.Dark ? "Dark" : "Light";
        this.uriBuilder = new UriBuilder
        {
            Host = webServerBaseUrl.Host,
            Port = webServerBaseUrl.Port,
            Path = $"/component/data-importer/index.html",
            Query = $"mode=ui&uiEntryPoint=dialog&theme={themeQueryPart}&webServerUrl={Uri.EscapeDataString(webServerBaseUrl.ToString())}&lng={configurationService.Configuration.CurrentLanguage.Name}"
        };

        var display = Eto.Forms.Screen.DisplayBounds;
        var width = (int)display.Width;
        var height = (int)display.Height;

        // Each side is capped by the screen. For a 1024 by 768 display, the dialog becomes 1024
        // wide and 685 high.
        var preferredWidth = 1200 > width ? width : 1200;
        var preferedHeight = 685 > height ? height : 685;

        this.Width = preferredWidth;
        this.Height = preferedHeight;
        // The handler is attached once per dialog, and each dialog has its own state object.
        this.OnClosing += OnDialogClosing;
    }

    public override void InitWebView(IWebView webView)
    {
        webView.Address = this.uriBuilder.Uri;
    }

    private void OnDialogClosing(CancelEventArgs cancelEventArgs)
    {
        // A close requested with the skip flag set, as after a successful import, skips the
        // question.
        if (this.StartFromSpreadsheetState.ShouldSkipDialogCloseConfirmation)
            return;

        var answer = messageBoxService.ShowQuestion(
            Localizations.I18n("Are you sure you want to create an app without using your own data?"),
            null, new string[] { yesAnswer, noAnswer }, noAnswer);
        // Only a Yes answer sends the cancel event.
        if (answer == yesAnswer)
        {
            var properties = new Dictionary<string, string> {
                { "version", "1" }};
            analyticsService.SendEvent("data_import_cancel", properties);
        }
        // A No answer cancels the close and keeps the wizard open.
        cancelEventArgs.Cancel = answer == noAnswer;
    }
}
