/*
 * Sends the database DTO to the preview_GetSchemaInfo action, serialized to JSON on each call. The
 * reply comes back as raw JSON for the caller to deserialize.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Consumer;

public class MxGetSchemaAdminActionConsumer(MxDatabaseDto aMxDatabase, IRuntimeService aRuntimeService)
    : MxBaseAdminActionConsumer(aRuntimeService, "GetSchemaInfo")
{
    private readonly MxDatabaseDto MxDatabase = aMxDatabase;

    protected override string GetAdminActionInput()
    {
        return JsonUtils.GetJson(MxDatabase);
    }
}
