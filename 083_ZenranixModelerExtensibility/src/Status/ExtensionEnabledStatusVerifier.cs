using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Status;

/// <summary>
/// Tells whether an extension the user enabled stays enabled: a changed extension stays trusted only
/// while its recorded status is still enabled (the user kept it enabled with its new files).
/// </summary>
[Service]
internal class ExtensionEnabledStatusVerifier : IExtensionEnabledStatusVerifier
{
    private readonly IExtensionStatusHandler extensionStatusHandler;
    private readonly IHashingService hashingService;

    public ExtensionEnabledStatusVerifier(IExtensionStatusHandler extensionStatusHandler, IHashingService hashingService)
    {
        this.extensionStatusHandler = extensionStatusHandler;
        this.hashingService = hashingService;
    }

    public bool IsModifiedExtensionStillTrusted(string extensionIdentifier, IProject project)
    {
        return extensionStatusHandler.GetExtensionStatuses(project.FilePath).TryGetValue(extensionIdentifier, out var status)
               && status.Enabled;
    }

    public bool HasExtensionBeenModified(string extensionIdentifier, string filePath, IProject project, out string latestFileHash)
    {
        latestFileHash = hashingService.CreateSha256Hash(filePath);
        return extensionStatusHandler.GetExtensionStatuses(project.FilePath).TryGetValue(extensionIdentifier, out var status)
               && status.FileHash != latestFileHash;
    }
}
