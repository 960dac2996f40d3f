using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Manifest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.StudioPro.ExtensionsAPI;

namespace Zenranix.Modeler.Extensibility.Registries
{
    /// <summary>
    /// .NET extensions: the file an extension is loaded from, whose hash tells a changed extension,
    /// is the assembly its manifest names; the Extensions API's own assembly is the IDE's and is not
    /// packaged with an extension.
    /// </summary>
    [Service]
    public class CSharpExtensionTypeProvider : IExtensionTypeProvider
    {
        private static readonly string ExtensionsApiAssemblyName = typeof(ExtensionBase).Assembly.GetName().Name;

        private readonly ILogger logger;

        public CSharpExtensionTypeProvider(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        public ExtensionType ExtensionType => ExtensionType.CSharp;

        public void NotifyLoadedExtensionsChanged()
        {
            logger.Log(LogLevel.Info, "The loaded .NET extensions changed.");
        }

        public Dictionary<IExtensionDescription, string> GetPathsForHashing(List<ExtensionLoadInfo> extensionLoadInfos)
        {
            return extensionLoadInfos.ToDictionary(info => info.Description,
                info => Path.Combine(info.ExtensionDirectory, ((CSharpExtensionManifest)info.Manifest).Assembly));
        }

        public IReadOnlyList<string> GetExcludedExtensionFiles(string[] allFiles)
        {
            return allFiles.Where(file => string.Equals(Path.GetFileNameWithoutExtension(file), ExtensionsApiAssemblyName, StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }

    /// <summary>
    /// Web extensions: an extension is its whole folder, which is what is hashed; none of its files
    /// are left out of a package.
    /// </summary>
    [Service]
    public class WebExtensionTypeProvider : IExtensionTypeProvider
    {
        private readonly ILogger logger;

        public WebExtensionTypeProvider(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        public ExtensionType ExtensionType => ExtensionType.Web;

        public void NotifyLoadedExtensionsChanged()
        {
            logger.Log(LogLevel.Info, "The loaded web extensions changed.");
        }

        public Dictionary<IExtensionDescription, string> GetPathsForHashing(List<ExtensionLoadInfo> extensionLoadInfos)
        {
            return extensionLoadInfos.ToDictionary(info => info.Description, info => info.ExtensionDirectory);
        }

        public IReadOnlyList<string> GetExcludedExtensionFiles(string[] allFiles)
        {
            return Array.Empty<string>();
        }
    }
}
