/*
 * Connects one database connection document to its web view tab. Each message from the page is
 * parsed into a DatabaseConfigurationDto and dispatched by action type. Links, dev tools, pop-ups,
 * page loading and the edit-connection dialog are handled directly on the calling thread. All
 * other actions go through ExecuteAsBackgroundTask, which runs ExecuteCommand on the thread pool
 * and posts the ResultDto back. Document details are re-read and posted when the page asks to
 * connect and after the edit dialog closes.
 */
using Zenranix.DatabaseConnector.Extension.Analytics;
using Zenranix.DatabaseConnector.Extension.Commands;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Factory;
using Zenranix.DatabaseConnector.Extension.ModalDialog;
using Zenranix.DatabaseConnector.Extension.Services;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System.Web;

namespace Zenranix.DatabaseConnector.Extension;

public class MxWebViewer
{
    public WebViewDocumentTabViewModel WebViewDocumentTab { get; }
    private readonly bool IsDarkTheme;
    private readonly IDatabaseConnection DatabaseConnectionDocument;
    /// <summary>
    /// Initial count 1, so at most one background command of this viewer runs at a time; later ones
    /// wait in WaitAsync.
    /// </summary>
    private readonly System.Threading.SemaphoreSlim Semaphore = new System.Threading.SemaphoreSlim(1);

    public MxWebViewer(bool aIsDarkTheme, IDatabaseConnection aDatabaseConnectionDocument)
    {
        IsDarkTheme = aIsDarkTheme;
        DatabaseConnectionDocument = aDatabaseConnectionDocument;
        WebViewDocumentTab = new DatabaseConnectorWebViewDocumentTabViewModel(ReceivedMessageFromWebViewer, IsDarkTheme);
    }

    private void ReceivedMessageFromWebViewer(MessageReceivedEventArgs e, IWebView wv)
    {
        // The same DTO object parsed here is passed on and filled in by the handlers below.
        var dto = JsonUtils.GetPopupMessageDTO(e.Data.ToString());
        switch (dto.ActionType)
        {
            case ActionTypes.OPENLINK:
                ProcessUtils.OpenLinkInBrowser(dto.UrlKey);
                break;
            case ActionTypes.CONNECT_DATABASE:
                ReadDocumentAndPostDetailsToUI(wv, dto);
                break;
            case ActionTypes.OPEN_DEV_TOOLS:
                FeatureFlagUtils.openDevTools(wv);
                break;
            case ActionTypes.EDIT_CONNECTION:
                var connectionDialog = new MxConnectionModelDialog(IsDarkTheme, null, DatabaseConnectionDocument);
                connectionDialog.ShowDialog();
                // Closed without saving, the page first gets an unknown result for
                // EDIT_CONNECTION; either way the document is then re-read and posted with the
                // save flag.
                if (!connectionDialog.IsDialogClosedOnSave)
                {
                    PostMessageUtils.PostMessageToWebView(ActionUtils.GetUnknownResult(), wv, ActionTypes.EDIT_CONNECTION.ToString());
                }
                dto.IsDialogClosedOnSave = connectionDialog.IsDialogClosedOnSave;
                ReadDocumentAndPostDetailsToUI(wv, dto);
                break;
            case ActionTypes.SET_POPUP_MESSAGE:
                var popupMessage = dto;
                PopupMessageDialogUtils.ShowMessageBox(popupMessage.Type, popupMessage.Message);
                break;
            case ActionTypes.LOAD_UI:
                LoadUI(wv);
                break;
            default:
                // Every action type not listed above, including save, test and get-product-name,
                // runs as a command.
                ExecuteAsBackgroundTask(dto, wv);
                break;
        }
    }

    private void LoadUI(IWebView wv)
    {
        var dtoJson = JsonUtils.GetJson(new DatabaseConfigurationDto()
        {
            IsDarkTheme = IsDarkTheme,
        });
        // Without a web server the page is the local file and only needs the theme posted; with
        // one, setting the address reloads the served page with theme and language in the query.
        if(ExtensionState.GetInstance.WebServerBaseUrl == null)
        {
            wv.PostMessage(dtoJson, null);
        }
        else
        {
            var uriBuilder = new UriBuilder(UriUtils.GetReactWebUri("/edit-document"))
            {
                Query = $"theme={ThemeUtils.GetTheme(IsDarkTheme)}&lng={UriUtils.GetStudioProLanguage()}"
            };
            wv.Address = uriBuilder.Uri;
        }
    }

    /// <summary>
    /// Method to Execute command in background
    /// </summary>
    /// <param name="aDatabaseConfigurationDTO"></param>
    private async void ExecuteAsBackgroundTask(DatabaseConfigurationDto aDatabaseConfigurationDTO, IWebView wv)
    {
        ResultDto resultDTO = null;
        // The semaphore is released once the command's Task.Run finishes and before posting, so
        // the next command can start while this result is sent.
        await Semaphore.WaitAsync();
        await Task.Run(() =>
        {
            resultDTO = ExecuteCommand(aDatabaseConfigurationDTO);
        });
        Semaphore.Release();

        try
        {
            PostMessageUtils.PostMessageToWebView(resultDTO, wv, aDatabaseConfigurationDTO.ActionType.ToString());
        }
        catch (ObjectDisposedException)
        {
            //Ignore while closing the app during load data. 
        }
    }

    /// <summary>
    /// Method to Read document details and post connection details to UI
    /// </summary>
    /// <param name="wv"></param>
    /// <param name="aDatabaseConfigurationDto"></param>
    public void ReadDocumentAndPostDetailsToUI(IWebView wv, DatabaseConfigurationDto aDatabaseConfigurationDto)
    {
        MxReadDocument readDocument = new MxReadDocument(DatabaseConnectionDocument);
        readDocument.ReadDatabaseDocumentNameAndQueryNameList(aDatabaseConfigurationDto);
        aDatabaseConfigurationDto.AdditionalConnectionProperties = readDocument.ReadAdditionalConnectionPropertiesFromDocument();
        // Enum.Parse throws ArgumentException when the stored DatabaseType text is no
        // DatabaseTypes member name, and nothing is posted.
        aDatabaseConfigurationDto.DatabaseType = (DatabaseTypes)Enum.Parse(typeof(DatabaseTypes), DatabaseConnectionDocument.DatabaseType);
        aDatabaseConfigurationDto.IsDarkTheme = IsDarkTheme;
        aDatabaseConfigurationDto.IsModuleOrJavaActionPresent = ModelUtils.IsModulePresent();
        if (DatabaseConnectionDocument.LastSelectedQuery != null)
        {
            aDatabaseConfigurationDto.QueryName = DatabaseConnectionDocument.LastSelectedQuery.Name;
        }
        var dtoJson = JsonUtils.ConvertToCamelCaseJson(aDatabaseConfigurationDto);
        // The action type string is the message name and the camel-case JSON its payload.
        wv.PostMessage(aDatabaseConfigurationDto.ActionType.ToString(), dtoJson);
    }

    /// <summary>
    /// Method to execute command based on action type
    /// </summary>
    /// <param name="aDatabaseConfigurationDTO"></param>
    /// <returns></returns>
    public ResultDto ExecuteCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO)
    {
        var resultDTO = new ResultDto();
        var errorMessage = string.Empty;
        var startTime = DateTime.Now;
        try
        {
            resultDTO.ActionType = aDatabaseConfigurationDTO.ActionType;
            // Other actions first fill the DTO from the stored document; save, test and
            // get-product-name use the DTO as sent by the page.
            if (aDatabaseConfigurationDTO.ActionType != ActionTypes.SAVE_CONNECTION &&
                aDatabaseConfigurationDTO.ActionType != ActionTypes.TEST_CONNECTION &&
                aDatabaseConfigurationDTO.ActionType != ActionTypes.GET_PRODUCT_NAME)
            {
                var readDocument = new MxReadDocument(DatabaseConnectionDocument);
                readDocument.ReadDatabaseConfigurationFromDocument(aDatabaseConfigurationDTO);
            }

            var mxCommand = MxDatabaseCommandsFactory.GetMxCommand(aDatabaseConfigurationDTO, DatabaseConnectionDocument);
            mxCommand.Execute();

            // From here resultDTO is the command's own object; if anything earlier throws, the
            // fresh ResultDto with only ActionType set is returned.
            resultDTO = mxCommand.ResultDTO;

            // A successful live-preview command also stores the reported product name as the
            // DatabaseProductName additional property, using the model shared through
            // ExtensionState.
            if (mxCommand is MxLivePreviewCommandBase && resultDTO.IsSuccess && DatabaseConnectionDocument != null)
            {
                var additionalPropertyService = new MxAdditionalPropertyService(DatabaseConnectionDocument, ExtensionState.GetInstance.Model);
                additionalPropertyService.CreateOrUpdateProperty("DatabaseProductName", resultDTO.DatabaseProductName);
            }
        }
        catch (Exception e)
        {
            StudioProServices.LogService.Error(e.Message, e);
            if (e is MxDbException)
            {
                resultDTO.IsConnectionSuccess = false;
            }
            if (e is MxException mxException)
            {
                resultDTO.TranslationMessageData = mxException.translationMessageDto;
            }

            // A non-empty errorMessage later marks the result failed and becomes its Title.
            errorMessage = ErrorMessageUtils.ReadResourcesErrorMessage(e.Message);
        }

        resultDTO.IsLivePreviewEnabled = true;
        var duration = DateTime.Now - startTime;
        // TimeSpan.Seconds is only the seconds part, 0 to 59: a run of 75 seconds records 15.
        resultDTO.Duration = duration.Seconds;
        if (!string.IsNullOrEmpty(errorMessage))
        {
            resultDTO.IsSuccess = false;
            resultDTO.Title = errorMessage;
        }

        // Metrics are sent on every call, failed ones included.
        MxMetrics.SendEvent(aDatabaseConfigurationDTO, resultDTO);

        return resultDTO;
    }
}
