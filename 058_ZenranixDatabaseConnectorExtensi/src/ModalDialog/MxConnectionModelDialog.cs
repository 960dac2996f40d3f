/*
 * Hosts the database connection wizard as a web page in a modal Studio Pro dialog and relays
 * messages between page and model. ShowDialog builds the view model, whose InitWebView callback
 * points the web view at the wizard and subscribes to its messages. The page then sends PAGE_LOAD,
 * which is answered with the existing connection's settings or with defaults for a new one. Later
 * messages are dispatched by action type. Saving and testing run through MxWebViewer on a
 * background task and post their results back.
 */
using System;
using System.Threading.Tasks;
using Zenranix.DatabaseConnector.Extension.Controls;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Library.Validation;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.DatabaseConnector.Extension.ModalDialog
{
    internal class MxConnectionModelDialog
    {
        /// <summary>
        /// Becomes true on each SAVE_CONNECTION request once the connection string check returns,
        /// even if the name checks then fail.
        /// </summary>
        public bool IsDialogClosedOnSave { get; private set; }
        private MxModalWebViewDialogViewModel ModalViewModel;
        private IWebView WebView;
        private readonly IFolderBase FolderBase;
        /// <summary>
        /// Null while a new connection is being created. CloseDialogAndSaveData sets it to the
        /// created document, and ShowDialog returns it.
        /// </summary>
        private IDatabaseConnection DatabaseConnectionDocument;
        private readonly bool IsDarkTheme;

        public MxConnectionModelDialog(bool aIsDarkTheme, IFolderBase aFolderBase, IDatabaseConnection aDatabaseConnectionDocument)
        {
            FolderBase = aFolderBase;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
            IsDarkTheme = aIsDarkTheme;
        }

        public IDatabaseConnection ShowDialog()
        {
            // An existing connection opens at 665 and a new one at 425. WebpageLoaded and tab
            // changes may resize the dialog afterwards.
            var height = DatabaseConnectionDocument == null ? 425 : 665;
            ModalViewModel = new MxModalWebViewDialogViewModel("Database Connection", InitWebView, height);
            StudioProUiServices.DialogService.ShowDialog(ModalViewModel);
            return DatabaseConnectionDocument;
        }

        /// <summary>
        /// Called through the view model's InitWebView override. The web view is stored because
        /// every later reply is posted to it.
        /// </summary>
        private void InitWebView(IWebView aWebView)
        {
            var uri = new UriBuilder(UriUtils.GetReactWebUri("/connection-wizard"));
            // Assigning Query replaces any query string from the base URI, leaving only the
            // language parameter.
            uri.Query = $"lng={UriUtils.GetStudioProLanguage()}";
            aWebView.Address = uri.Uri;
            aWebView.MessageReceived += WizardWebMessageReceived;
            WebView = aWebView;
            return;
        }
        /// <summary>
        /// Runs when the page sends PAGE_LOAD. An existing document is read into a DTO carrying its
        /// selection and a constants save message. A new connection gets a default DTO on the
        /// connection details tab, a height of 315, and a proposed name unique within the folder's
        /// module.
        /// </summary>
        private void WebpageLoaded()
        {
            DatabaseConfigurationDto databaseConfigurationDTO;
            if (DatabaseConnectionDocument != null)
            {
                var documentReader = new MxReadDocument(DatabaseConnectionDocument);
                databaseConfigurationDTO = documentReader.ReadDocument();
                databaseConfigurationDTO.ConstantsSaveMessage = ConnectionWizardUtils.GetConstantsSaveMessageForWizard(DatabaseConnectionDocument, databaseConfigurationDTO);
                ConnectionWizardUtils.AdjustWizardHeight(databaseConfigurationDTO.CurrentSelection, ModalViewModel);
            }
            else
            {
                databaseConfigurationDTO = new DatabaseConfigurationDto();
                databaseConfigurationDTO.ActionType = ActionTypes.PAGE_LOAD;
                databaseConfigurationDTO.CurrentSelection = "connectionDetails";
                ModalViewModel.Height = 315;
                var module = ModelUtils.GetModuleFromFolderBase(FolderBase);
                databaseConfigurationDTO.DatabaseDocumentName = ModelUtils.GetUniqueDocumentName<IDatabaseConnection>("Database", module, 1);
            }
            databaseConfigurationDTO.IsModuleOrJavaActionPresent = ModelUtils.IsModulePresent();
            databaseConfigurationDTO.IsDarkTheme = IsDarkTheme;
            PostMessageUtils.PostMessageToWebView(databaseConfigurationDTO, WebView, databaseConfigurationDTO.ActionType.ToString());
        }
        /// <summary>
        /// Any exception raised while parsing or handling a message becomes a ResultDto with
        /// IsSuccess false, posted under the incoming message name. An MxException supplies
        /// translation data; any other exception supplies its raw message.
        /// </summary>
        private void WizardWebMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                var databaseConfigurationDTO = JsonUtils.GetPopupMessageDTO(e.Data.ToString());
                ExecuteCommand(databaseConfigurationDTO);
            }
            catch (Exception ex)
            {
                ResultDto result = new ResultDto { IsSuccess = false };
                if (ex is MxException mxException)
                {
                    result.TranslationMessageData = mxException.translationMessageDto;
                }
                else
                {
                    result.ExceptionMessage = ex.Message;
                }
                PostMessageUtils.PostMessageToWebView(result, WebView, e.Message);
            }
        }
        /// <summary>
        /// Action types not listed here are ignored.
        /// </summary>
        private void ExecuteCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            switch (aDatabaseConfigurationDTO.ActionType)
            {
                case ActionTypes.HANDLE_URL:
                    ProcessUtils.OpenLinkInBrowser(aDatabaseConfigurationDTO.UrlKey);
                    break;

                case ActionTypes.CHANGE_CONNECTION_TAB:
                    ConnectionWizardUtils.AdjustWizardHeight(aDatabaseConfigurationDTO.CurrentSelection, ModalViewModel);
                    break;
                case ActionTypes.PAGE_LOAD:
                    WebpageLoaded();
                    break;
                case ActionTypes.DEV_TOOLS:
                    FeatureFlagUtils.openDevTools(WebView);
                    break;
                case ActionTypes.CLOSE:
                    StudioProUiServices.DialogService.CloseDialog(ModalViewModel);
                    break;
                case ActionTypes.ALERT_MESSAGE:
                    // Assumes the parsed DTO is a PopupMessageDto. Otherwise the cast throws, and
                    // the handler above reports the failure.
                    var popupMessageDTO = (PopupMessageDto)aDatabaseConfigurationDTO;
                    PopupMessageDialogUtils.ShowMessageBox(popupMessageDTO.Type, popupMessageDTO.Message);
                    break;
                // The save command runs only if the name checks pass. It gets the document that
                // CloseDialogAndSaveData may just have created.
                case ActionTypes.SAVE_CONNECTION:
                    if (!CloseDialogAndSaveData(aDatabaseConfigurationDTO))
                    {
                        return;
                    }
                    AsyncExecuteCommand(aDatabaseConfigurationDTO, new MxWebViewer(IsDarkTheme, DatabaseConnectionDocument));
                    break;
                case ActionTypes.TEST_CONNECTION:
                    AsyncExecuteCommand(aDatabaseConfigurationDTO, new MxWebViewer(IsDarkTheme, null));
                    break;
            }
        }
        /// <summary>
        /// The command runs on a thread-pool task. The continuation then resizes the dialog for the
        /// alert and posts the result under the request's action type.
        /// </summary>
        private async void AsyncExecuteCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, MxWebViewer aMxWebViewer)
        {
            ResultDto resultDTO = null;
            await Task.Run(() => resultDTO = aMxWebViewer.ExecuteCommand(aDatabaseConfigurationDTO));
            // ObjectDisposedException is swallowed, so a result that arrives after the objects
            // used here were disposed is dropped.
            try
            {
                ConnectionWizardUtils.AdjustWizardHeightForAlertMessage(resultDTO.IsSuccess, aDatabaseConfigurationDTO.CurrentSelection, ModalViewModel);
                PostMessageUtils.PostMessageToWebView(resultDTO, WebView, aDatabaseConfigurationDTO.ActionType.ToString());
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Returns false, creating nothing, when the name fails validation or, for a new
        /// connection, is already taken in the module. An existing document is not changed here.
        /// </summary>
        private bool CloseDialogAndSaveData(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            IDatabaseConnection dbConnection;
            MxDatabaseValidator.IsJDBCConnectionStringValid(aDatabaseConfigurationDTO);
            IsDialogClosedOnSave = true;
            var validationResult = DocumentNameValidations.CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(aDatabaseConfigurationDTO.DatabaseDocumentName);
            // Any non-default validation result counts as failure.
            if (validationResult != default)
            {
                return false;
            }
            if (DatabaseConnectionDocument == null)
            {
                var module = ModelUtils.GetModuleFromFolderBase(FolderBase);
                if (!ModelUtils.IsDocumentNameAvailable(aDatabaseConfigurationDTO.DatabaseDocumentName, module))
                {
                    return false;
                }
                // The document is created, named and added to the folder in one transaction. The
                // field is set before Commit so that ShowDialog returns it.
                using (var transaction = ExtensionState.GetInstance.Model.StartTransaction("Create database connection"))
                {
                    dbConnection = ExtensionState.GetInstance.Model.Create<IDatabaseConnection>();
                    dbConnection.Name = aDatabaseConfigurationDTO.DatabaseDocumentName;
                    FolderBase.AddDocument(dbConnection);
                    DatabaseConnectionDocument = dbConnection;
                    transaction.Commit();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Lets the owning class supply InitWebView as a delegate and set the starting height. The
    /// width is fixed at 800.
    /// </summary>
    public class MxModalWebViewDialogViewModel : WebViewModalDialogViewModel
    {
        public Action<IWebView> InitWebViewAction { get; set; }
        public MxModalWebViewDialogViewModel(string aTitle, Action<IWebView> aInitWebView, int aHeight) : base(aTitle)
        {
            InitWebViewAction = aInitWebView;
            this.Width = 800;
            this.Height = aHeight;
        }

        public override void InitWebView(IWebView webView)
        {
            InitWebViewAction(webView);
        }
    }

}
