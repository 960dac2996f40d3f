using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Extensibility.Manifest;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Locates extension folders and reads their manifests.
    /// </summary>
    public interface IExtensionFinder
    {
        /// <param name="extensionsRoot">
        ///     project root : /Extensions for app-level extensions
        ///     install root : /customextensions for IDE-level extensions
        /// </param>
        /// <param name="extensionLifecycle">Is the extension coming from within protected modules, or outside of protected modules?</param>
        /// <returns>The extension folders found in that location</returns>
        IReadOnlyList<(FolderExtensionInfo, ExtensionType)> FindExtensionsIn(string extensionsRoot, ExtensionLifecycle extensionLifecycle);
        /// <summary>
        /// Reports a bad manifest as an ExtensionLoadIssue in the result instead of throwing.
        /// </summary>
        Result<IExtensionManifest, ExtensionLoadIssue> TryParseManifest(string extensionDirectory, IExtensionDescription extensionDescription);
    }
}
