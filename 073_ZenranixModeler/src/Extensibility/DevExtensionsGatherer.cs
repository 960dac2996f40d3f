/*
 * Finds extension folders under the project's "extensions" directory and remembers them by folder
 * name, so one can be looked up again later. FindDevExtension only knows the folders found by the
 * most recent GatherDevExtensions call.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System.Linq;
using System.IO;

namespace Zenranix.Modeler.Extensibility
{
    [Service]
    internal class DevExtensionsGatherer : IDevExtensionsGatherer
    {
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Replaced as a whole on each gather; before the first gather it is empty, so every lookup
        /// fails.
        /// </summary>
        private Dictionary<string, DevExtensionFolder> extensionsLocationTracker;

        public DevExtensionsGatherer(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            extensionsLocationTracker = new Dictionary<string, DevExtensionFolder>();
        }

        public IReadOnlyList<DevExtensionFolder> GatherDevExtensions(string projectDir)
        {
            var extensionsDir = Path.Combine(projectDir, "extensions");
            // With no extensions directory, the result is empty and the tracker is cleared, so
            // earlier findings are dropped.
            IReadOnlyList<DevExtensionFolder> extensions = Array.Empty<DevExtensionFolder>();
            if (fileSystem.DirectoryExists(extensionsDir))
            {
                extensions = fileSystem.GetDirectories(extensionsDir)
                    .Select(d => new DevExtensionFolder(Path.GetFileName(d), d))
                    .ToList();
            }

            extensionsLocationTracker = extensions.ToDictionary(e => e.ExtensionName, e => e);
            return extensions;
        }

        public Result<DevExtensionFolder> FindDevExtension(string extensionName)
        {
            if (extensionsLocationTracker.TryGetValue(extensionName, out var extension))
            {
                return extension;
            }

            // The failure message names the missing extension; the disk is not searched again.
            return Result.Failure<DevExtensionFolder>((LocalizableString)$"Extension '{extensionName}' was not found on disk.");
        }
    }
}
