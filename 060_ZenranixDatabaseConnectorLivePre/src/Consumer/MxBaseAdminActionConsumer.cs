/*
 * Base for calls to a runtime preview admin action. A subclass supplies a JSON input string, which
 * is wrapped under the single key input_params. It is then sent through the runtime service under
 * the prefixed action name, and the raw JSON text of the reply goes back to the caller unparsed.
 */
#nullable disable

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Consumer;

public abstract class MxBaseAdminActionConsumer
{
    private readonly IRuntimeService RuntimeService;
    private readonly string AdminActionName;

    public MxBaseAdminActionConsumer(IRuntimeService aRuntimeService, string aName)
    {
        RuntimeService = aRuntimeService;
        // The prefix is added here, so subclasses pass bare names; for example, TestConnection is
        // sent as preview_TestConnection.
        AdminActionName = "preview_" + aName;
    }

    protected abstract string GetAdminActionInput();

    private Dictionary<string, string> PrepareInputParams()
    {
        string lsInputParamsAsJson = GetAdminActionInput();
        return new Dictionary<string, string>() { { "input_params", lsInputParamsAsJson } };
    }

    public string ExecuteAdminAction()
    {
        // GetAdminActionInput runs on every call, so the input reflects the subclass state at call
        // time.
        System.Text.Json.JsonElement loJsonElementResponse = RuntimeService.ExecutePreviewAction(AdminActionName, PrepareInputParams()).Value;
        return loJsonElementResponse.GetRawText();
    }
}
