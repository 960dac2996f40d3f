/*
 * Builds working-copy descriptions from app file paths, either from those listed in the modeler
 * settings or from a single directory checked against a repository and branch. Both methods call
 * the checkout factory's TryCreate on an .mpr path and build a WorkingCopyInfo from the path and
 * the two items of its result. A path that gives no checkout is skipped instead of raising an
 * error.
 */
using System.Collections.Generic;

using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling
{
    /// <summary>
    /// Finds the checkouts among the apps the modeler has opened before (the ones with settings of
    /// their own) and the one in a chosen directory, as the open-app form does.
    /// </summary>
    [Service]
    public class KnownProjectsRetriever : IKnownProjectsRetriever
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IFileSystem fileSystem;
        private readonly ILocalCheckoutFactory localCheckoutFactory;

        public KnownProjectsRetriever(IModelerSettingsManager modelerSettingsManager, IFileSystem fileSystem, ILocalCheckoutFactory localCheckoutFactory)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.fileSystem = fileSystem;
            this.localCheckoutFactory = localCheckoutFactory;
        }

        /// <summary>
        /// The result follows the order of the settings' list but may be shorter, because paths
        /// whose file no longer exists, or that give no checkout, are dropped.
        /// </summary>
        public List<WorkingCopyInfo> GetKnownWorkingCopyInfos()
        {
            var infos = new List<WorkingCopyInfo>();
            foreach (var path in modelerSettingsManager.Settings.KnownProjectFilePaths)
            {
                if (File.Exists(path))
                {
                    // TryCreate gives an optional pair, and only a present pair yields an entry.
                    var checkout = localCheckoutFactory.TryCreate(path);
                    if (checkout.HasValue)
                    {
                        infos.Add(new WorkingCopyInfo(path, checkout.Value.Item1, checkout.Value.Item2));
                    }
                }
            }
            return infos;
        }

        /// <summary>
        /// Gives None when the directory is missing, when it yields no .mpr path, when that file
        /// gives no checkout, or when IsInfoOf rejects the repository and branch.
        /// </summary>
        public Option<WorkingCopyInfo> TryMatchWorkingCopyOnDisk(string projectDirectory, IRemoteRepository existingRepository, IRevLine selectedBranch)
        {
            if (fileSystem.DirectoryExists(projectDirectory))
            {
                // Only a directory holding exactly one .mpr file at its top level can match.
                var projectFilePath = fileSystem.GetFilesInDirectory(projectDirectory, "*.mpr", SearchOption.TopDirectoryOnly).SingleOrDefaultSafe();
                if (!string.IsNullOrEmpty(projectFilePath))
                {
                    var checkout = localCheckoutFactory.TryCreate(projectFilePath);
                    if (checkout.HasValue)
                    {
                        var checkoutInfo = new WorkingCopyInfo(projectFilePath, checkout.Value.Item1, checkout.Value.Item2);
                        // Stops a checkout of some other repository or branch in the chosen
                        // directory from being taken as a match.
                        if (checkoutInfo.IsInfoOf(existingRepository, selectedBranch))
                        {
                            return checkoutInfo;
                        }
                    }
                }
            }

            return Option.None;
        }
    }
}
