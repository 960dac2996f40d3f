using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.LivePreview.Helper;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Abstract class to execute commands that need the locally running application.
    /// </summary>
    public abstract class MxLivePreviewCommandBase : MxCommandBase
    {
        /// <summary>
        /// Abstract method to execute command.
        /// </summary>
        protected abstract void DoExecute();
        
        /// <summary>
        /// Get model.
        /// </summary>
        protected IModel Model { get; }

        /// <summary>
        /// Get runtime service.
        /// </summary>
        protected IRuntimeService RuntimeService { get; }

        /// <summary>
        /// Get local run configuration services.
        /// </summary>
        protected ILocalRunConfigurationsService LocalRunConfigurationsService { get; }

        /// <summary>
        /// Get <see cref="MxDatabaseDto"/>.
        /// </summary>
        protected MxDatabaseDto MxDatabase { get; private set; }

        /// <summary>
        /// MxLivePreviewCommandBase constructor to prepare the live preview services and database info.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aModel"></param>
        protected MxLivePreviewCommandBase(DatabaseConfigurationDto aDatabaseConfigurationDTO, IModel aModel) : base(aDatabaseConfigurationDTO)
        {
            Model = aModel;
            LocalRunConfigurationsService = StudioProUiServices.LocalRunConfigurationsService;
            RuntimeService = StudioProUiServices.RuntimeService;

            LivePreviewInputProvider inputProvider = new(aDatabaseConfigurationDTO);
            MxDatabase = inputProvider.GetMxDatabaseInfo();
        }

        /// <summary>
        /// Implement abstract method to execute command.
        /// </summary>
        public override void Execute()
        {
            // The active local run configuration is read before the try block, so a failure here
            // is not turned into the E005 error or the warning popup.
            string applicationRootUrl = LocalRunConfigurationsService.GetActiveConfiguration(Model).ApplicationRootUrl;
            try
            {
                // The runtime must answer before DoExecute runs; any failure in either step ends
                // up in the catch below.
                LivePreviewInitialize.process(RuntimeService, applicationRootUrl, true);
                
                DoExecute();
            }
            catch (Exception ex)
            {
                // A request timeout is recognised only by comparing the inner exception message
                // with this exact text, so a changed wording shows the popup again.
                var innerEx = ex.InnerException;
                // Any reason of throwing this exception because of timeout
                if (innerEx == null || !innerEx.Message.Equals("The request was canceled due to the configured HttpClient.Timeout of 100 seconds elapsing."))
                {
                    // User might not select a error message because of this, proper message need to be displayed to user to notify the user that connection need to be checked
                    PopupMessageDialogUtils.ShowMessageBox(PopupMessageType.Warning, "Make sure your application is running locally with the latest External Database Connector module included to test the connection and run queries.");
                }

                TranslationMessageDto translationMessageDto = new()
                {
                    MessageCode = "E005"
                };
                // Every failure is rethrown as E005 with the original exception kept as the inner
                // one, so callers see one error code.
                throw new MxDbException(translationMessageDto.MessageCode, translationMessageDto, ex);
            }
        }
    }
}
