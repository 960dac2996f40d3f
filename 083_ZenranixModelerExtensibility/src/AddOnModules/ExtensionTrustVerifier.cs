using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    /// <summary>
    /// An extension is trusted only when the user enabled it for this app and its files are the ones
    /// that were enabled: an unknown, disabled or changed extension is not trusted, and so not loaded.
    /// </summary>
    [Service]
    internal class ExtensionTrustVerifier : IExtensionTrustVerifier
    {
        private readonly IExtensionStatusHandler extensionStatusHandler;
        private readonly IHashingService hashingService;

        public ExtensionTrustVerifier(IExtensionStatusHandler extensionStatusHandler, IHashingService hashingService)
        {
            this.extensionStatusHandler = extensionStatusHandler;
            this.hashingService = hashingService;
        }

        public bool IsExtensionTrusted(string extensionIdentifier, bool modified, IProject project)
        {
            return !modified
                   && extensionStatusHandler.GetExtensionStatuses(project.FilePath).TryGetValue(extensionIdentifier, out var status)
                   && status.Enabled;
        }

        public bool HasExtensionBeenModified(string extensionIdentifier, string filePath, IProject project, out string latestFileHash)
        {
            latestFileHash = hashingService.CreateSha256Hash(filePath);
            return extensionStatusHandler.GetExtensionStatuses(project.FilePath).TryGetValue(extensionIdentifier, out var status)
                   && status.FileHash != latestFileHash;
        }
    }
}
