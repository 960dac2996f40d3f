/*
 * Helpers for extension directories: cache and dev-load locations, a blockable copy of a
 * directory, and extension-name validation.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    public interface IExtensibilityUtils
    {
        string CreateSafeToBlockExtensionDir(IProject project, string extensionDirectory);

        string GetExtensionCacheLoadDirectory(IProject project);

        string GetExtensionsDevLoadDirectory();
        Result ValidateExtensionName(string extensionName);
    }
}
