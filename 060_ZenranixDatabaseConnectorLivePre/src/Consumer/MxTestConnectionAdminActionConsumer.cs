/*
 * Sends the database DTO to the preview_TestConnection action, serialized to JSON on each call.
 * The reply comes back as raw JSON for the caller to deserialize.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Consumer;

public class MxTestConnectionAdminActionConsumer(MxDatabaseDto aMxDatabase, IRuntimeService aRuntimeService)
    : MxBaseAdminActionConsumer(aRuntimeService, "TestConnection")
{
    private readonly MxDatabaseDto MxDatabase = aMxDatabase;

    protected override string GetAdminActionInput()
    {
        return JsonUtils.GetJson(MxDatabase);
    }
}
