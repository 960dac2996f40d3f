using System;
using System.IO;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class SvnProjectVersioningInfoProvider : ISvnProjectVersioningInfoProvider
    {
        private readonly ISvnLocalClientFactory svnLocalClientFactory;

        public SvnProjectVersioningInfoProvider(ISvnLocalClientFactory svnLocalClientFactory)
        {
            this.svnLocalClientFactory = svnLocalClientFactory;
        }

        /// <summary>
        /// Reports Subversion only when a .svn folder is found at or above the path; a working copy
        /// that needs an upgrade still counts as Subversion but is flagged so the caller can run
        /// cleanup.
        /// </summary>
        public Result<ProjectVersioningInfo> TryGetInfo(string path)
        {
            // The folder is checked before a Subversion client is made: the client's native library
            // loads only for a Subversion working copy (it can't load on every platform the
            // provider is asked on, e.g. under Mono for a Git app).
            if (!SvnFolderExists(path))
            {
                return Result.Failure<ProjectVersioningInfo>("Could not find .svn folder in the directory tree.");
            }

            using (var svnClient = this.svnLocalClientFactory.CreateLocalClient())
            {
                bool needsCleanup = false;
                try
                {
                    // Only the exception matters here; the info result is discarded because the
                    // call serves as a probe of whether the working copy is readable.
                    svnClient.GetInfo(SvnTarget.FromString(path), out _);
                }
                catch (SvnException ex) when (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_UPGRADE_REQUIRED)
                {
                    // An upgrade-required error is a known, recoverable state, so it is reported
                    // as success with the cleanup flag rather than as a failure.
                    needsCleanup = true;
                }
                catch (Exception ex)
                {
                    // Any other error, including other Subversion errors, is reported as a failed
                    // result instead of being thrown to the caller.
                    return Result.Failure<ProjectVersioningInfo>(ex);
                }

                // The version-control API holds no Subversion system: a Subversion working copy is an
                // obsolete Subversion app, as the version control manager names one.
                return Result.Success(new ProjectVersioningInfo(null, needsCleanup, true));
            }
        }

        /// <summary>
        /// Accepts either a file or a directory path; for a file the search starts at its
        /// containing directory.
        /// </summary>
        static bool SvnFolderExists(string filePath)
        {
            // It's safest to look for the .svn folder in all parent directories as well.
            string directory = Directory.Exists(filePath) ? filePath : Path.GetDirectoryName(filePath);
            while (directory != null)
            {
                if (Directory.Exists(Path.Combine(directory, ".svn")))
                {
                    return true;
                }

                // GetDirectoryName returns null at the root, which ends the walk.
                directory = Path.GetDirectoryName(directory);
            }

            return false;
        }
    }
}
