using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl
{
    public static class ProjectVersioningInfoExtensions
    {
        /// <summary>
        /// Any assigned system counts as versioned, whether or not it is supported.
        /// </summary>
        public static bool IsVersioned(this ProjectVersioningInfo versioningInfo)
        {
            return versioningInfo.VersionControlSystem != null;
        }

        /// <summary>
        /// Checks whether the <see cref="ProjectVersioningInfo.VersionControlSystem"/> of
        /// the given <see cref="ProjectVersioningInfo"/> is supported by the application.
        /// </summary>
        /// <param name="versioningInfo">Versioning info to check for supportedness.</param>
        public static bool IsVersionedAndSupported(this ProjectVersioningInfo versioningInfo, IVersionControlManager versionControlManager)
        {
            // The null check short-circuits, so IsSupported is never read on a missing system.
            return (versioningInfo.VersionControlSystem != null &&
                    versioningInfo.VersionControlSystem.IsSupported);
        }
    }
}
