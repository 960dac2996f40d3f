using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    public interface IExtensionTrustVerifier
    {
        /// <summary>
        /// The modified flag is taken as an input here rather than recomputed, so callers run
        /// HasExtensionBeenModified first and pass its result in.
        /// </summary>
        bool IsExtensionTrusted(string extensionIdentifier, bool modified, IProject project);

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
}
