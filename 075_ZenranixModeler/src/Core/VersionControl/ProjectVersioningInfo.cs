/*
 * Immutable pairing of the version control system a project uses with a flag saying whether the
 * project needs an upgrade.
 */
namespace Zenranix.Modeler.Core.VersionControl
{
    public sealed class ProjectVersioningInfo
    {
        public ProjectVersioningInfo(VersionControlSystem versionControlSystem, bool needsUpgrade)
        {
            this.VersionControlSystem = versionControlSystem;
            this.NeedsUpgrade = needsUpgrade;
        }

        public VersionControlSystem VersionControlSystem { get; }
        public bool NeedsUpgrade { get; }
    }
}
