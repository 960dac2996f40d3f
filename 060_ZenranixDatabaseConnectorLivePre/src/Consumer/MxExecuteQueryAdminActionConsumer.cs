/*
 * Sends the connection and query details to the preview_ExecuteSelect action, serialized to JSON
 * on each call. The factory chooses this consumer for the Query type.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Consumer;

public class MxExecuteQueryAdminActionConsumer(MxDatabaseDto aMxDatabase, IRuntimeService aRuntimeService)
    : MxBaseAdminActionConsumer(aRuntimeService, "ExecuteSelect")
{
    private readonly MxDatabaseDto MxDatabase = aMxDatabase;

    protected override string GetAdminActionInput()
    {
        return JsonUtils.GetJson(MxDatabase);
    }
}
