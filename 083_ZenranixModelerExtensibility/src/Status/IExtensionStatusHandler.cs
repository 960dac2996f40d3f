using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Extensibility.Status;

public interface IExtensionStatusHandler
{
    /// <summary>
    /// Marked for the given app (one being opened is not the open app yet), else for the open app.
    /// </summary>
    void SetFailedStatus(IExtensionDescription description, string error, IProject project = null);

    /// <summary>
    /// The filePath is the extension source whose hash is stored for later modification checks.
    /// </summary>
    void SetExtensionStatus(IProject project, IExtensionDescription description, string filePath, bool enabled);

    /// <summary>
    /// On success the Result carries the new enabled state.
    /// </summary>
    Result<bool> ToggleEnabledStatus(IProject project, string extensionIdentifier, string extensionName);

    /// <summary>
    /// Takes several identifiers so one call can remove many entries.
    /// </summary>
    void Delete(string projectFilePath, params string[] extensionIdentifiers);

    /// <summary>
    /// Writes the tracked statuses back for the project at that path.
    /// </summary>
    void Save(string projectFilePath);

    /// <summary>
    /// Stores newHash so the modified extension stays enabled on later loads.
    /// </summary>
    void KeepEnabled(string projectFilePath, string extensionIdentifier, string newHash);

    void Disable(string projectFilePath, string extensionIdentifier);

    /// <summary>
    /// Keyed by extension identifier.
    /// </summary>
    Dictionary<string, ExtensionStatus> GetExtensionStatuses(string projectFilePath);
}
