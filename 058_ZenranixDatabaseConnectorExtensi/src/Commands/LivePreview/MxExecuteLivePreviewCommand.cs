/*
 * Runs a live preview query of any query type through the runtime and copies the parsed outcome
 * into the command's result. The query type chooses both the admin action consumer that sends the
 * request and the response class that reads the raw reply back. Both factory calls must therefore
 * be given the same QueryType.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.LivePreview.Consumer;
using Zenranix.DatabaseConnector.LivePreview.Factory;
using Zenranix.DatabaseConnector.LivePreview.Response;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.DatabaseConnector.Extension.Commands.LivePreview;

/// <summary>
/// This class will execute any type of query (who can return a result or not)
/// </summary>
public class MxExecuteLivePreviewCommand : MxLivePreviewCommandBase
{
    public MxExecuteLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO) : this(
        aDatabaseConfigurationDTO, ExtensionState.GetInstance.Model)
    {
    }

    public MxExecuteLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IModel aModel) : base(
        aDatabaseConfigurationDTO, aModel)
    {
        // EXECUTE_QUERY makes MxMetrics report this run as DBC_EXECUTE_QUERY_CLICKED, with result,
        // reason and duration attributes.
        ResultDTO.ActionType = ActionTypes.EXECUTE_QUERY;
    }

    protected override void DoExecute()
    {
        var response = MxExecuteCommandLivePreviewFactory
            .GetExecuteCommandAdminActionConsumer(DatabaseConfigurationDTO.QueryType, MxDatabase, RuntimeService)
            .ExecuteAdminAction();
        var mxExecuteCommandLivePreviewResponse =
            MxExecuteCommandLivePreviewFactory.GetExecuteCommandLivePreviewResponse(
                DatabaseConfigurationDTO.QueryType, response);
        mxExecuteCommandLivePreviewResponse.SetResultProperties(ResultDTO);
    }
}
