using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Each provider's ExtensionType needs a matching IExtensionRegistry.
    /// </summary>
    [RegisterAll]
    public interface IExtensionTypeProvider
    {
        /// <summary>
        /// Used as the key to find this provider's registry.
        /// </summary>
        ExtensionType ExtensionType { get; }

        /// <summary>
        /// Called when the set of loaded extensions for this type has changed.
        /// </summary>
        void NotifyLoadedExtensionsChanged();

        /// <summary>
        ///     Return the paths which should be used when hashing extension files
        /// </summary>
        Dictionary<IExtensionDescription, string> GetPathsForHashing(List<ExtensionLoadInfo> extensionLoadInfos);

        /// <summary>
        ///     Return the partial path names that should be ignored when hashing extensions.
        /// </summary>
        /// <param name="allFiles">All the files relevant for current project and IDE.</param>
        /// <returns>Partial file names to be ignored when hashing.</returns>
        IReadOnlyList<string> GetExcludedExtensionFiles(string[] allFiles);
    }
}
