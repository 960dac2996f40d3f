using System.Text.Json;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Service for interacting with the runtime during preview.
/// </summary>
public interface IRuntimeService
{
    /// <summary>
    /// Available when the preview is ready. Used to invoke microflows in the Action element.
    /// </summary>
    /// <param name="actionName">Fully qualified name of the microflow</param>
    /// <param name="parameters">Named arguments</param>
    JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters);
}
