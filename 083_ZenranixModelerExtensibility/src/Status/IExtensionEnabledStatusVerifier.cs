using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Extensibility.Status;

public interface IExtensionEnabledStatusVerifier
{
    /// <summary>
    /// Unlike the trust verifier, this takes no modified flag; it is asked only once the extension
    /// is known to have changed.
    /// </summary>
    bool IsModifiedExtensionStillTrusted(string extensionIdentifier, IProject project);

    /// <summary>
    /// Checks whether the extension has been modified since the last load.
    /// </summary>
    /// <param name="extensionIdentifier">The Extension Identifier</param>
    /// <param name="filePath">The path to the extension source to compare with</param>
    /// <param name="project">The project currently being evaluated</param>
    /// <param name="latestFileHash">An out parameter to a file hash that is required to enable an extension</param>
    /// <returns>True if exists and has been modified.</returns>
    bool HasExtensionBeenModified(string extensionIdentifier, string filePath, IProject project, out string latestFileHash);
}
