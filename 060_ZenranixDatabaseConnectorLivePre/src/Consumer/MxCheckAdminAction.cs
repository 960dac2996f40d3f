/*
 * Calls preview_CheckAdminAction with an empty input; the initializer uses this call to probe
 * whether the actions respond.
 */
#nullable disable

using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Consumer;

public class MxCheckAdminAction(IRuntimeService aRuntimeService) : MxBaseAdminActionConsumer(aRuntimeService,
    "CheckAdminAction")
{
    protected override string GetAdminActionInput()
    {
        return "";
    }
}
