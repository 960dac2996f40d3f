/*
 * Fetches the database schema through a runtime admin action, deserializes the JSON reply into
 * MxGetSchemaLivePreviewResponse and lets it fill in the result.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.LivePreview.Consumer;
using Zenranix.DatabaseConnector.LivePreview.Response;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.DatabaseConnector.Extension.Commands.LivePreview;

public class MxGetSchemaLivePreviewCommand : MxLivePreviewCommandBase
{
    /// <summary>
    /// Uses the model held by the shared ExtensionState instance.
    /// </summary>
    public MxGetSchemaLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO) : this(
        aDatabaseConfigurationDTO, ExtensionState.GetInstance.Model)
    {
    }

    public MxGetSchemaLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IModel aModel) : base(
        aDatabaseConfigurationDTO, aModel)
    {
        ResultDTO.ActionType = ActionTypes.GET_SCHEMA;
    }

    protected override void DoExecute()
    {
        var response = new MxGetSchemaAdminActionConsumer(MxDatabase, RuntimeService).ExecuteAdminAction();
        var getSchemaLivePreviewResponse = JsonUtils.DeserializeObject<MxGetSchemaLivePreviewResponse>(response);
        getSchemaLivePreviewResponse.SetResultProperties(ResultDTO);

        // A failed fetch is relabelled PREVIEW. MxMetrics maps both GET_SCHEMA and PREVIEW to the
        // same dnl_connectors_db_connect event with the same attributes.
        if (!ResultDTO.IsSuccess)
        {
            ResultDTO.ActionType = ActionTypes.PREVIEW;
        }
    }
}
