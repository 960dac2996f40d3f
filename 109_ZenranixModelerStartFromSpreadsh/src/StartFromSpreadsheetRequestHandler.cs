/*
 * Serves the local routes that the import web view calls and applies each request to the open app
 * model. Every route is wrapped so that it runs only while an app is open and receives that app's
 * model. generateDomainModel parses the posted spreadsheet JSON, builds the domain model in the
 * target module and answers with JSON naming what it created. generateOverviewPages reuses the
 * generator stored by that call, so it has to come after it. The other routes build the data
 * snapshot, finish or cancel the wizard, open links and forward usage events.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Diagnostics;
using System.ComponentModel.Composition;

using Zenranix.Modeler.StartFromSpreadsheet.Model;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;


namespace Zenranix.Modeler.StartFromSpreadsheet;


/// <summary>
/// Exported through MEF as a web server extension, so the host builds it with the constructor
/// marked for importing.
/// </summary>
[Export(typeof(WebServerExtension))]
public class StartFromSpreadsheetRequestHandler : WebServerExtension
{
    private readonly IDockingWindowService windowService;
    private readonly ILogService log;
    private readonly IAnalyticsService analyticsService;
    private readonly IMessageBoxService messageBoxService;

    private readonly StartFromSpreadsheetWizard startFromSpreadsheetWizard;
    private readonly IPageGenerationService pageGenerationService;
    private readonly INavigationManagerService navigationManagerService;

    /// <summary>
    /// This state spans requests: it is replaced by each domain model request and read by the
    /// overview page request.
    /// </summary>
    private DomainModelGenerator generator;
    /// <summary>
    /// This flag is set by the overview page request and chooses the success message, which clears
    /// it again.
    /// </summary>
    private bool generatedOverviewPages = false;

    [ImportingConstructor]
    public StartFromSpreadsheetRequestHandler(
        IDockingWindowService windowService,
        ILogService logService,
        IAnalyticsService analyticsService,
        IMessageBoxService messageBoxService,
        StartFromSpreadsheetWizard startFromSpreadsheetWizard,
        IPageGenerationService pageGenerationService,
        INavigationManagerService navigationManagerService,
        IExtensionFileService fileService
    )
    {
        this.windowService = windowService;
        log = logService;
        this.analyticsService = analyticsService;
        this.messageBoxService = messageBoxService;

        this.startFromSpreadsheetWizard = startFromSpreadsheetWizard;
        this.pageGenerationService = pageGenerationService;
        this.navigationManagerService = navigationManagerService;
    }

    public override void InitializeWebServer(IWebServer webServer)
    {
        // Each key becomes a route path, and each value is a synchronous handler that takes the
        // request, the response and the model.
        var router = new Dictionary<string, RouterValueAction>
        {
            ["generateDomainModel"] = OnGenerateDomainModelReceived,
            ["generateDatabase"] = OnGenerateDatabaseReceived,
            ["generateOverviewPages"] = OnGenerateOverviewPagesReceived,
            ["cancel"] = OnCancelReceived,
            ["success"] = OnSuccessReceived,
            ["analytics"] = OnAnalyticsEventReceived,
            ["openlink"] = OnOpenLinkReceived
        };

        foreach (var (endpoint, handleRequest) in router)
        {
            HandleWebRequestAsync handleRequestWrapper = (HttpListenerRequest request, HttpListenerResponse response, CancellationToken cancellationToken) =>
            {
                // The current app is checked on every request, not at registration, because an app
                // can be opened or closed while the server is running.
                if (CurrentApp == null) { throw new InvalidOperationException("No app open"); }
                handleRequest(request, response, CurrentApp);
                // The handlers finish their work before returning, so an already completed task is
                // returned.
                return Task.CompletedTask;
            };

            webServer.AddRoute(endpoint, handleRequestWrapper);
        }
    }

    /// <summary>
    /// OnGenerateOverviewPagesReceived takes object as its first parameter, and it still matches
    /// this delegate because parameters are contravariant.
    /// </summary>
    private delegate void RouterValueAction(HttpListenerRequest request, HttpListenerResponse response, IModel model);

    private void OnGenerateDomainModelReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        try
        {
            // Utils.GetMyFirstModule also returns null when the app has no module outside the app
            // store. The exception thrown then ends up in the 500 branch.
            var module = Utils.GetMyFirstModule(model) ?? throw new Exception(Localizations.I18n("'MyFirstModule' not found in the app"));

            using var sr = new StreamReader(request.InputStream);
            // The whole body is read into one string before parsing starts.
            var jsonStringParser = new SpreadsheetJsonParser(sr.ReadToEnd());
            var data = jsonStringParser.Parse();

            // The generator is kept in a field, so a later generateOverviewPages request works on
            // the entities created here.
            generator = new DomainModelGenerator(model, module, log, pageGenerationService, navigationManagerService);
            generator.GenerateDomainModel(data);
            // The ids of the created entities and associations are sent back so the web view can
            // refer to them in its next requests.
            var metaData = new SpreadsheetMetadata
            {
                ModuleName = module.Name,
                EntityIds = generator.CreatedEntityIds,
                AssociationIds = generator.CreatedAssociationIds
            };

            using var ms = new MemoryStream();
            var jsonStringCreator = new SpreadsheetJsonCreator(data, metaData, log);
            // The response JSON is written to a memory stream and sent as a whole only after it is
            // complete.
            jsonStringCreator.CreateGenerateDomainModelResponseJson(ms);
            HttpListenerResponseUtils.SendJsonAndClose(response, ms);
        }
        catch (InvalidDataException ex)
        {
            // InvalidDataException is caught before the general handler, so bad input gets 400 and
            // every other failure gets 500.
            log.Error(ex.Message, ex);
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.BadRequest);
        }
        catch (Exception ex)
        {
            log.Error(ex.Message, ex);
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.InternalServerError);
        }
    }

    private void OnGenerateDatabaseReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        try
        {
            using var sr = new StreamReader(request.InputStream);
            var json = sr.ReadToEnd();

            log.Info("Creating snapshot");

            // The posted JSON goes straight to the snapshot creator without being parsed here.
            var snapshotCreator = new SnapshotCreator(log, model);
            snapshotCreator.Create(json);

            log.Info("Done creating snapshot");

            // 204 tells the caller that it succeeded and that no body is returned.
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.NoContent);
        }
        catch (Exception ex)
        {
            log.Error(ex.Message, ex);
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.InternalServerError);
        }
    }

    private void OnGenerateOverviewPagesReceived(object sender, HttpListenerResponse response, IModel model)
    {
        try
        {
            var module = Utils.GetMyFirstModule(model) ?? throw new Exception(Localizations.I18n("'MyFirstModule' not found in the app"));
            // This throws when no domain model request has run, and the client then gets 500.
            if (generator == null)
                throw new Exception(Localizations.I18n("No Domain Model was generated"));

            log.Info("Generating overview pages");

            generator.GenerateOverviewPages();

            log.Info("Done generating overview pages");

            // The flag is set only after generation finishes without an exception.
            generatedOverviewPages = true;

            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            log.Error(ex.Message, ex);
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.InternalServerError);
        }
    }

    private void OnSuccessReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        // The response is sent before the dialog closes, so the web view gets its answer while it
        // is still loaded.
        HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.OK);
        // With the confirmation skipped, closing does not ask whether to continue without the
        // user's data.
        startFromSpreadsheetWizard.CloseDialog(skipDialogCloseConfirmation: true);

        log.Info("Data Import is successful");

        var moduleToOpen = Utils.GetMyFirstModule(model);
        if (moduleToOpen != null)
        {
            // The domain model of the module found for the import is opened in an editor.
            windowService.TryOpenEditor(moduleToOpen.DomainModel);
        }
        else
        {
            log.Error("Could not find module to open after success");
        }

        // The message mentions overview pages only when that request succeeded during this import.
        var successText = generatedOverviewPages
            ? Localizations.I18n("Your spreadsheet has been successfully imported. We have generated the app based on it, including the domain model, overview pages and your data.")
            : Localizations.I18n("Your spreadsheet has been successfully imported. We have generated the app based on it, including the domain model and your data.");

        messageBoxService.ShowInformation(
            successText,
            linkText: Localizations.I18n("Learn more about this feature"),
            linkUri: new Uri("https://docs.zenranix.com/refguide/app-from-spreadsheet/")
        );

        // The flag is cleared, so a later import does not report pages it did not generate.
        generatedOverviewPages = false;
    }

    private void OnCancelReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        // Closing here does not skip the confirmation, so the closing handler can ask the user and
        // keep the dialog open.
        startFromSpreadsheetWizard.CloseDialog();
        HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.OK);
    }

    private void OnOpenLinkReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        using var stream = new StreamReader(request.InputStream);
        string url = stream.ReadToEnd();

        // The request body is taken as the whole URL.
        var parsedUri = new Uri(url);
        // Only http and https links are opened, and any other scheme, such as file, gets 400.
        if (parsedUri.Scheme != Uri.UriSchemeHttp && parsedUri.Scheme != Uri.UriSchemeHttps)
        {
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.BadRequest);
            return;
        }

        // The normalized absolute form is passed on rather than the raw body text.
        var uri = parsedUri.AbsoluteUri;
        var processInfo = new ProcessStartInfo(uri)
        {
            UseShellExecute = true
        };
        // The response is sent before the shell starts the link with its default handler.
        HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.OK);
        Process.Start(processInfo);
    }

    private void OnAnalyticsEventReceived(HttpListenerRequest request, HttpListenerResponse response, IModel model)
    {
        // The camel case policy maps eventName and eventData to names they already have.
        var options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        };
        AnalyticsData deserializedData = JsonSerializer.Deserialize<AnalyticsData>(request.InputStream, options);
        // A body of JSON null deserializes to null and gets 400.
        if (deserializedData == null)
        {
            HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.BadRequest);
            return;
        }
        // A missing eventData becomes an empty dictionary, so SendEvent never receives null.
        deserializedData.eventData ??= new Dictionary<string, string>();

        // A missing event name sends no event, but the response is still 200.
        if (deserializedData.eventName != null)
        {
            analyticsService.SendEvent(deserializedData.eventName, deserializedData.eventData);
        }
        HttpListenerResponseUtils.SendNoBodyAndClose(response, (int)HttpStatusCode.OK);
    }
}
