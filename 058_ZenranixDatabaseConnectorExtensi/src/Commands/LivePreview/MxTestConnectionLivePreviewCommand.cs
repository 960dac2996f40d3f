/*
 * Tests a database connection. MxDatabaseValidator checks the configuration when the command is
 * built; execution then sends a test-connection admin action to the runtime and copies the
 * deserialized reply into the result.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Library.Validation;
using Zenranix.DatabaseConnector.LivePreview.Consumer;
using Zenranix.DatabaseConnector.LivePreview.Response;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.DatabaseConnector.Extension.Commands.LivePreview;

public class MxTestConnectionLivePreviewCommand : MxLivePreviewCommandBase
{
    public MxTestConnectionLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO) : this(
        aDatabaseConfigurationDTO, ExtensionState.GetInstance.Model)
    {
    }

    public MxTestConnectionLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IModel aModel) : base(
        aDatabaseConfigurationDTO, aModel)
    {
        ResultDTO.ActionType = ActionTypes.TEST_CONNECTION;
        // Runs at construction, before any admin action is sent; its return value is not kept.
        MxDatabaseValidator.IsJDBCConnectionStringValid(aDatabaseConfigurationDTO);
    }

    protected override void DoExecute()
    {
        var mxTestConnectionAdminActionConsumer =
            new MxTestConnectionAdminActionConsumer(MxDatabase, RuntimeService);
        var jResult = mxTestConnectionAdminActionConsumer.ExecuteAdminAction();

        // The runtime reply arrives as a JSON string, which is why it is deserialized before
        // SetResultProperties updates ResultDTO.
        var commonTestConnectionLivePreviewResponse =
            JsonUtils.DeserializeObject<MxTestConnectionLivePreviewResponse>(jResult);
        commonTestConnectionLivePreviewResponse.SetResultProperties(ResultDTO);
    }
}
