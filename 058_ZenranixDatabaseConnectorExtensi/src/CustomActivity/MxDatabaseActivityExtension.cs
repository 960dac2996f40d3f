/*
 * Backs the microflow activity that runs a query from an external database connection document,
 * with its properties dialog drawn by a web page. GetPropertiesViewModel runs first: it stores the
 * action being edited and builds the dialog view model, whose web view InitWebView points at the
 * page. The page then sends messages that WebMessageReceived dispatches by action type. Each
 * handler reads or changes the action, the chosen connection document and the dialog height, and
 * most post an ActivityResultDto back to the page. Applying commits the query and output variable
 * and closes the dialog; cancelling restores the data captured at load before closing.
 */
using Zenranix.DatabaseConnector.Extension.CustomActivity.DTO;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.LivePreview;
using Zenranix.DatabaseConnector.Services;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Extension.Model;
using Zenranix.DatabaseConnector.Library.Properties;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    /// <summary>
    /// Exported through MEF under the open generic base type so the host can discover the activity.
    /// </summary>
    [Export(typeof(MicroflowActionViewExtension<>))]
    public class MxDatabaseActivityExtension : MicroflowActionViewExtension<IExecuteDatabaseQueryAction>
    {
        /// <summary>
        /// Read once at construction; it picks the icon variants and is also sent to the page on
        /// load.
        /// </summary>
        private readonly bool _isDarkTheme;
        /// <summary>
        /// Recreated on each dialog opening; handlers change its Height to fit the page's current
        /// state.
        /// </summary>
        private MxMicroflowActionViewModel _microflowActionViewModel;
        /// <summary>
        /// The action whose properties are being edited; replaced each time GetPropertiesViewModel
        /// runs, and every handler reads or writes it.
        /// </summary>
        private IExecuteDatabaseQueryAction _executeDatabaseQueryActivity;
        private IWebView _webView;
        /// <summary>
        /// Connection document currently chosen in the dialog; null when none is chosen or the name
        /// no longer resolves, and cleared when the dialog closes.
        /// </summary>
        private IDatabaseConnection _selectedDatabaseDocument;
        /// <summary>
        /// Snapshot of the action's query data taken when the page loads, handed back on cancel so
        /// the action can be reset.
        /// </summary>
        private ActivtyQueryDto ExistingQueryData;

        public override MicroflowActionCategory Category { get; }
        public override StudioProImage ActionSelectorIcon { get; }
        public override StudioProImage ToolboxImage { get; }
        public override string Caption { get { return "Query external database"; } }

        [ImportingConstructor]
        public MxDatabaseActivityExtension(StudioProServices aStudioProServices, StudioProUiServices aStudioProUiServices)
        {
            _isDarkTheme = ExtensionState.GetInstance.isDarkTheme();
            ToolboxImage = GetResourceImage(MxDatabaseActivityUtils.GetActivityToolBoxTileIcon(_isDarkTheme));
            ActionSelectorIcon = GetResourceImage(MxDatabaseActivityUtils.GetActivityMenuIcon(_isDarkTheme));
            Category = new MicroflowActionCategory("Integration activities", 99);

            // Lets a feature flag turn the extension off right after its icons and category are
            // set.
            DocumentUtils.DisableExtensionBasedOnFeatureFlag(this, StudioProServices.ExtensionFeaturesService);
        }

        private void InitWebView(IWebView aWebView)
        {
            // Publishes the current app to the shared ExtensionState singleton before the page is
            // loaded.
            ExtensionState.GetInstance.Model = CurrentApp;
            // The language goes in the lng query value so the page renders in Studio Pro's
            // language.
            var webBuilder = new UriBuilder(UriUtils.GetReactWebUri("/custom-activity")) {
                Query = "lng=" + UriUtils.GetStudioProLanguage()
            };

            aWebView.Address = webBuilder.Uri;
            // From here on, every message from the page goes through WebMessageReceived, and
            // _webView is the target of all later posts.
            aWebView.MessageReceived += WebMessageReceived;
            _webView = aWebView;
        }

        /// <summary>
        /// Message types with no case here are ignored without a reply.
        /// </summary>
        private void WebMessageReceived(object? sender, MessageReceivedEventArgs e)
        {
            ActivityInputDto activityInputDto = JsonUtils.GetActivityInputDTO(e.Data);
            switch (activityInputDto.ActionType)
            {
                case ActionTypes.Debug:
                    FeatureFlagUtils.openDevTools(_webView);
                    break;
                case ActionTypes.UIRendered:
                    WebpageLoaded();
                    break;
                case ActionTypes.ActivityDialogCancel:
                    CloseActivityWizardOnCancel();
                    break;
                case ActionTypes.OnExternalDatabaseDocumentSelect:
                    OpenDatabaseDocumentSelectorDialog(activityInputDto.DatabaseDocumentName);
                    break;
                case ActionTypes.QuerySelectSuccess:
                    PopulateActivityQueryData(activityInputDto.QueryName);
                    break;
                case ActionTypes.ApplyActivitySetting:
                    SubmitAndAssignDataToActivity(activityInputDto);
                    break;
                case ActionTypes.OpenSelectedDocument:
                    OpenSelectedDocumentEditor();
                    break;
                case ActionTypes.ShowMessageBox:
                    // Passes the raw message data, not the parsed DTO, to the message box helper.
                    PopupMessageDialogUtils.ShowMessageBox(e.Data.ToString());
                    break;
                case ActionTypes.OpenExpressionEditor:
                    OpenExpressionEditor(activityInputDto);
                    break;
                case ActionTypes.ResizeActivityWindow:
                    MxDatabaseActivityUtils.ResizeActivityDialog(_microflowActionViewModel, activityInputDto.IsUseReturnValue);
                    break;
            }
        }

        private static StudioProImage GetResourceImage(string aName)
        {
            // Builds an embedded resource name, e.g. "Icon" becomes
            // "Zenranix.DatabaseConnector.Extension.Resources.Icon.png" looked up in this
            // assembly.
            return new StudioProImage(
              "Zenranix.DatabaseConnector.Extension.Resources." + aName + ".png",
              typeof(MxDatabaseActivityExtension).Assembly);
        }

        public override ModalDialogViewModelBase GetPropertiesViewModel(IExecuteDatabaseQueryAction microflowAction)
        {
            // Stored before the view model exists so that handlers triggered by the page always
            // see the action for this dialog.
            _executeDatabaseQueryActivity = microflowAction;
            _microflowActionViewModel = new MxMicroflowActionViewModel("Query External Database", InitWebView)
            {
                Height = 180
            };

            return _microflowActionViewModel;
        }

        private void OpenSelectedDocumentEditor()
        {
            if (_selectedDatabaseDocument != null)
            {
                StudioProUiServices.DockingWindowService.TryOpenEditor(_selectedDatabaseDocument, null);
            }
            else
            {
                PopupMessageDialogUtils.ShowMessageBox(PopupMessageType.INFORMATION, "The selected external database connection no longer exists.");
            }
        }

        /// <summary>
        /// Sends the page its starting state once it reports it has rendered. Height stays 180 with
        /// no query, becomes 510 with a query and an output variable, and 480 with a query but no
        /// output variable, where the return value is marked unused. The Debug action type is only
        /// the tag the result is posted under.
        /// </summary>
        private void WebpageLoaded()
        {
            ActivityResultDto activityResultDto = new ActivityResultDto();
            activityResultDto.IsSuccess = true;
            activityResultDto.IsDarkTheme = _isDarkTheme;
            activityResultDto.ActionType = ActionTypes.Debug;
            activityResultDto.IsUseReturnValue = true;
            _microflowActionViewModel.Height = 180;

            bool IsModifiedParameterMapping = false;

            if (_executeDatabaseQueryActivity.Query != null)
            {
                _microflowActionViewModel.Height = 510;

                if (!_executeDatabaseQueryActivity.OutputVariableName.Equals(string.Empty))
                {
                    activityResultDto.OutputVariableName = _executeDatabaseQueryActivity.OutputVariableName;
                }
                else
                {
                    _microflowActionViewModel.Height = 480;
                    activityResultDto.IsUseReturnValue = false;
                }

                // Drops the query name to get the connection document's name, e.g.
                // "Mod.Conn.Query" gives "Mod.Conn".
                int lastIndex = _executeDatabaseQueryActivity.Query.FullName.LastIndexOf(".");
                string documentName = _executeDatabaseQueryActivity.Query.FullName.Substring(0, lastIndex);
                activityResultDto.DatabaseDocument = documentName;
                _selectedDatabaseDocument = CurrentApp.ToQualifiedName<IDatabaseConnection>(documentName).Resolve();

                // If the connection document cannot be resolved, the page gets only the document
                // name, with no query list or query details.
                if (_selectedDatabaseDocument == null)
                {
                    PostMessageUtils.PostMessageToWebView(activityResultDto, _webView, activityResultDto.ActionType.ToString());
                    return;
                }

                activityResultDto.QueryList = new MxReadDocument(_selectedDatabaseDocument).GetQueryNames();

                // Captured before the parameter cleanup below changes the action, so a later
                // cancel works from the state the dialog opened with.
                ExistingQueryData = MxDatabaseActivityUtils.ReadExistingQueryData(_executeDatabaseQueryActivity);

                if (_executeDatabaseQueryActivity.Query.Resolve() != null)
                {
                    IDatabaseQuery databaseQuery = _executeDatabaseQueryActivity.Query.Resolve();
                    // Only the first table mapping is used; a query with none passes null.
                    ITableMapping? tableMapping = databaseQuery.GetTableMappings().Count > 0 ? databaseQuery.GetTableMappings()[0] : null;
                    SetCustomActivityDetails(tableMapping, activityResultDto, databaseQuery.QueryType);
                    activityResultDto.LastSelectedQuery = databaseQuery.Name;
                    activityResultDto.QueryParameterDTOList = GetQueryParameterListWithActivityParameterMapping(databaseQuery);

                    MxDatabaseActivityExpressionEditor mxDatabaseActivityExpressionEditor = new MxDatabaseActivityExpressionEditor();
                    // Returns whether any mapping was removed; that drives the information box
                    // shown after the page has been updated.
                    IsModifiedParameterMapping = mxDatabaseActivityExpressionEditor.CleanDeletedParameterFromActivity(_executeDatabaseQueryActivity);
                }
            }

            PostMessageUtils.PostMessageToWebView(activityResultDto, _webView, activityResultDto.ActionType.ToString());

            if(IsModifiedParameterMapping)
            {
                StudioProUiServices.MessageBoxService.ShowInformation(ErrorMessages.ResourceManager.GetString("ParameterMappingUpdatedInformation"));
            }
        }

        /// <summary>
        /// Builds the parameter list for the page, leaving out Out parameters. Each TestValue
        /// carries the text of the expression the action maps to that parameter, or an empty string
        /// when there is no mapping or it has no value.
        /// </summary>
        private IList<QueryParameterDto> GetQueryParameterListWithActivityParameterMapping(IDatabaseQuery databaseQuery)
        {
            IList<QueryParameterDto> queryParameterDTOList = ModelUtils.GetQueryParameterList(databaseQuery).Where(queryParameterDTO => queryParameterDTO.ParameterMode != CallableParameterModes.Out).ToList();

            foreach (var parameter in queryParameterDTOList)
            {
                IQueryParameterMapping? queryParameterMapping = MxExpressionEditorUtils.GetQueryParameterMappingFromActivity(parameter.Name, _executeDatabaseQueryActivity);

                if (queryParameterMapping != null && queryParameterMapping.Value != null)
                {
                    parameter.TestValue = queryParameterMapping.Value.Text;
                }
                else
                {
                    parameter.TestValue = String.Empty;
                }
            }

            return queryParameterDTOList;
        }

        /// <summary>
        /// Runs when the user picks a query. The query data is written into the action before the
        /// parameter list is built, so the list shows the mappings just set. Because the DTO is
        /// new, its output variable name is empty and a fresh unique name is always generated.
        /// </summary>
        private void PopulateActivityQueryData(string aQueryName)
        {
            IDatabaseQuery databaseQuery = GetQuery(aQueryName);
            ActivityResultDto activityResultDto = new ActivityResultDto();
            activityResultDto.ActionType = ActionTypes.QuerySelectSuccess;
            activityResultDto.IsSuccess = true;
            activityResultDto.IsUseReturnValue = true;
            _microflowActionViewModel.Height = 510;
            ITableMapping? tableMapping = databaseQuery.GetTableMappings().Count > 0 ? databaseQuery.GetTableMappings()[0] : null;
            SetCustomActivityDetails(tableMapping, activityResultDto, databaseQuery.QueryType);
            MxDatabaseActivityExpressionEditor mxDatabaseActivityExpressionEditor = new MxDatabaseActivityExpressionEditor(); 
            mxDatabaseActivityExpressionEditor.SetPopulatedQueryDataIntoActivity(databaseQuery, _executeDatabaseQueryActivity);
            activityResultDto.QueryParameterDTOList = GetQueryParameterListWithActivityParameterMapping(databaseQuery);
            PostMessageUtils.PostMessageToWebView(activityResultDto, _webView, activityResultDto.ActionType.ToString());
        }

        /// <summary>
        /// Fills return type and output name from the query type and its first table mapping. With
        /// a resolvable entity the return is that entity; with no mapping, type 2 means a row
        /// count; anything else marks the query incomplete. A mapping whose entity cannot be
        /// resolved, or has no full name, sets only QueryType.
        /// </summary>
        private void SetCustomActivityDetails(ITableMapping? aTableMapping, ActivityResultDto aActivityResultDto, int aQueryType)
        {
            // Read before any change, so a name already loaded from the action is kept and a new
            // one is generated only when it is blank.
            string outputVariableName = aActivityResultDto.OutputVariableName;
            aActivityResultDto.QueryType = (QueryTypes)aQueryType;
            if (aTableMapping != null)
            {
                if (aTableMapping.Entity.Resolve() is IEntity entity && entity.QualifiedName.FullName != null)
                {
                    // Example: entity "Shop.Order" with query type 3 gives "Shop.Order"; any other
                    // type gives "List of Shop.Order".
                    aActivityResultDto.ReturnType = aQueryType == 3 ? entity.QualifiedName.FullName: "List of " + entity.QualifiedName.FullName;
                    if (string.IsNullOrWhiteSpace(outputVariableName))
                    {                        
                        var uniqueOutputVariableName = GenerateUniqueOutputVariableName(entity.Name);
                        aActivityResultDto.OutputVariableName = uniqueOutputVariableName;
                    }
                    return;
                }
            }
            else if (aQueryType == 2)
            {
                // Replaces the plain cast of type 2 with the row-count query type.
                aActivityResultDto.QueryType = QueryTypes.SELECTROWSCOUNT;
                aActivityResultDto.ReturnType = "Integer/Long";
                if (string.IsNullOrWhiteSpace(outputVariableName))
                {
                    aActivityResultDto.OutputVariableName = GenerateUniqueOutputVariableName("numberOfAffectedRows");
                }
            }
            else
            {
                // Without a return type the page is told not to use a return value and gets a
                // taller dialog to show the incomplete state.
                aActivityResultDto.IsUseReturnValue = false;
                aActivityResultDto.IsIncompleteQuery = true;
                _microflowActionViewModel.Height = 525;
            }
        }

        /// <summary>
        /// Tries the bare name first, then adds _1, _2 and so on until the microflow has no
        /// variable of that name. Example: "Order" and "Order_1" taken, "Order_2" free, returns
        /// "Order_2".
        /// </summary>
        private string GenerateUniqueOutputVariableName(string aDefaultOutputName)
        {
            string outputVariableName = aDefaultOutputName;
            IMicroflow microflow = _executeDatabaseQueryActivity.GetMicroflow();
            int counter = 0;

            bool isVariableNameInUse;
            do
            {
                if (counter > 0)
                {
                    outputVariableName = $"{aDefaultOutputName}_{counter}";
                }

                isVariableNameInUse = StudioProServices.MicroflowService.IsVariableNameInUse(microflow, outputVariableName);
                counter++;
            }
            while (isVariableNameInUse);

            return outputVariableName;
        }

        /// <summary>
        /// Clearing the fields after closing keeps a later dialog from seeing this dialog's
        /// document or snapshot.
        /// </summary>
        private void CloseActivityWizard()
        {
            StudioProUiServices.DialogService.CloseDialog(_microflowActionViewModel);
            _selectedDatabaseDocument = null;
            ExistingQueryData = null;
        }

        /// <summary>
        /// With no document chosen, the action's query and output variable are both cleared.
        /// Otherwise the output variable is kept only if the page says the return value is used.
        /// </summary>
        private void SubmitAndAssignDataToActivity(ActivityInputDto activityInputDto)
        {
            if (_selectedDatabaseDocument == null)
            {
                SubmitDataAndCloseActivity(null, string.Empty);
                return;
            }

            string outputVariableName = activityInputDto.IsUseReturnValue ? activityInputDto.OutputVariable : string.Empty;
            IDatabaseQuery databaseQuery = GetQuery(activityInputDto.QueryName);
            // When the named query is not found, the reference is just the document's full name
            // plus a dot, e.g. "Mod.Conn.", which still yields "Mod.Conn" when WebpageLoaded
            // strips the part after the last dot.
            IQualifiedName<IDatabaseQuery> qualifiedName = databaseQuery != null ? databaseQuery.QualifiedName : new MxQualifiedName<IDatabaseQuery>(null, string.Empty, _selectedDatabaseDocument.QualifiedName.FullName + '.');
            SubmitDataAndCloseActivity(qualifiedName, outputVariableName);
        }

        /// <summary>
        /// Looks the name up within the currently chosen connection document.
        /// </summary>
        private IDatabaseQuery GetQuery(string aQueryName)
        {
            MxDatabaseQuery mxDatabaseQuery = new MxDatabaseQuery(CurrentApp, _selectedDatabaseDocument);
            return mxDatabaseQuery.GetQuery(aQueryName);
        }

        /// <summary>
        /// Walks up the container chain recursively until it reaches the module.
        /// </summary>
        private IModule GetModule(IAbstractUnit aContainer)
        {
            if (aContainer is IModule module)
            {
                return module;
            }
            return GetModule(aContainer.Container);
        }

        /// <summary>
        /// Opens the document picker limited to the microflow's module, preselecting the document
        /// the page names. A selection stores it, sends its query list and enlarges the dialog;
        /// clearing the selection resets the document and shrinks the dialog to 180; cancelling
        /// only posts the unknown result.
        /// </summary>
        internal async void OpenDatabaseDocumentSelectorDialog(string aDatabaseDocumentName)
        {
            var module = GetModule(_executeDatabaseQueryActivity.GetMicroflow());
            var initialSelection = GetInitialSelection(module, aDatabaseDocumentName);
            var options = new DocumentSelectorDialogOptions<IDatabaseConnection>(module, initialSelection);
            var result = await StudioProUiServices.SelectorDialogService.SelectDocumentAsync(options);

            ActivityResultDto openSelectorDialogResult = new ActivityResultDto();
            openSelectorDialogResult.IsSuccess = true;
            openSelectorDialogResult.ActionType = ActionTypes.OnExternalDatabaseDocumentSelect;

            // Check if user has made a selection.
            if (result.Selection != null)
            {
                // Choosing again the document of an action that already has a resolvable query
                // first posts the unknown result, then continues to post the new selection as
                // well.
                if (IsDocumentReselected(result.Selection.QualifiedName))
                {
                    PostMessageUtils.PostMessageToWebView(MxDatabaseActivityUtils.GetUnknownActivityResult(), _webView, openSelectorDialogResult.ActionType.ToString());
                }

                _selectedDatabaseDocument = result.Selection.QualifiedName.Resolve();
                openSelectorDialogResult.DatabaseDocument = _selectedDatabaseDocument.QualifiedName.FullName;
                openSelectorDialogResult.QueryList = new MxReadDocument(_selectedDatabaseDocument).GetQueryNames();
                _microflowActionViewModel.Height = 510;
                PostMessageUtils.PostMessageToWebView(openSelectorDialogResult, _webView, openSelectorDialogResult.ActionType.ToString());
            }
            else if (!result.IsCanceled)
            {
                // User deselected external document so close open query dialog & reset values.
                _selectedDatabaseDocument = null;
                _microflowActionViewModel.Height = 180;
                PostMessageUtils.PostMessageToWebView(openSelectorDialogResult, _webView, openSelectorDialogResult.ActionType.ToString());
            }
            else
            {
                PostMessageUtils.PostMessageToWebView(MxDatabaseActivityUtils.GetUnknownActivityResult(), _webView, openSelectorDialogResult.ActionType.ToString());
            }
        }

        private bool IsDocumentReselected(IQualifiedName<IDatabaseConnection> aQualifiedName)
        {
            // True only when the action has a resolvable query and the chosen document equals the
            // given name.
            return _executeDatabaseQueryActivity.Query != null && _executeDatabaseQueryActivity.Query.Resolve() != null && _selectedDatabaseDocument != null && _selectedDatabaseDocument.QualifiedName.Equals(aQualifiedName);
        }

        /// <summary>
        /// Drops everything up to the first dot and matches what remains against document names in
        /// the module, e.g. "Mod.Conn" matches a document named "Conn". Returns null for a null
        /// module, an empty name or no match.
        /// </summary>
        private IDatabaseConnection GetInitialSelection(IModule aModule, string aDatabaseDocumentName)
        {
            if (aModule == null || string.IsNullOrEmpty(aDatabaseDocumentName))
            {
                return null;
            }
            string activityDocumentName = aDatabaseDocumentName.Substring(aDatabaseDocumentName.IndexOf('.') + 1);

            foreach (IDatabaseConnection databaseDocuments in aModule.GetDocuments().OfType<IDatabaseConnection>())
            {
                if (databaseDocuments.Name.Equals(activityDocumentName))
                {
                    return databaseDocuments;
                }
            }
            return null;
        }


        /// <summary>
        /// The query reference is committed in its own transaction before the name check, so a
        /// clash leaves the new query on the action and the dialog stays open. Otherwise the rename
        /// runs through UpdateActionAfterRename with the old and new names, and the dialog closes.
        /// </summary>
        private void SubmitDataAndCloseActivity(IQualifiedName<IDatabaseQuery>? aDatabaseQuery, string aOutputVariable)
        {
            ITransaction transaction = base.CurrentApp.StartTransaction("Submit activity");
            _executeDatabaseQueryActivity.Query = aDatabaseQuery;
            transaction.Commit();

            string currentName = _executeDatabaseQueryActivity.OutputVariableName;

            if (IsVariableInUse(currentName, aOutputVariable))
            {
                return;
            }

            StudioProServices.MicroflowService.UpdateActionAfterRename(
                 CurrentApp,
                  _executeDatabaseQueryActivity,
                () =>
                {
                    _executeDatabaseQueryActivity.OutputVariableName = aOutputVariable;

                    return (currentName, aOutputVariable);
                });

            CloseActivityWizard();
        }

        /// <summary>
        /// A name equal to the current one is never checked, so keeping an unchanged name cannot
        /// clash with itself. A new name already used in the microflow shows an error and returns
        /// true.
        /// </summary>
        private bool IsVariableInUse(string aCurrentName, string aOutputVariable)
        {
            if (!aCurrentName.Equals(aOutputVariable))
            {
                IMicroflow microflow = _executeDatabaseQueryActivity.GetMicroflow();

                if (StudioProServices.MicroflowService.IsVariableNameInUse(microflow, aOutputVariable))
                {
                    string errorMessage = string.Format("A variable with the name '{0}' already exists.", aOutputVariable);
                    StudioProUiServices.MessageBoxService.ShowError(errorMessage);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The editor result is posted under whatever action type the expression editor sets on it.
        /// </summary>
        private void OpenExpressionEditor(ActivityInputDto activityInputDto)
        {
            IDatabaseQuery databaseQuery = GetQuery(activityInputDto.QueryName);
            MxDatabaseActivityExpressionEditor mxDatabaseActivityExpressionEditor = new MxDatabaseActivityExpressionEditor();
            ActivityResultDto activityResultDto = mxDatabaseActivityExpressionEditor.OpenExpressionEditor(databaseQuery, activityInputDto.QueryParameter, _executeDatabaseQueryActivity);
            PostMessageUtils.PostMessageToWebView(activityResultDto, _webView, activityResultDto.ActionType.ToString());
        }

        /// <summary>
        /// The action is reset from the snapshot taken at load time before the dialog closes and
        /// the fields are cleared.
        /// </summary>
        private void CloseActivityWizardOnCancel()
        {
            MxDatabaseActivityExpressionEditor mxDatabaseActivityExpressionEditor = new MxDatabaseActivityExpressionEditor();
            mxDatabaseActivityExpressionEditor.ResetActivityDataOnCancel(ExistingQueryData, _executeDatabaseQueryActivity);
            CloseActivityWizard();
        }
    }
}
