/*
 * Bundles a project's version control system with two read-only flags: whether the project needs
 * an upgrade and whether it is an obsolete SVN app.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public sealed class ProjectVersioningInfo
    {
        public ProjectVersioningInfo( IVersionControlSystem versionControlSystem, bool needsUpgrade, bool isObsoleteSvnApp )
        {
            VersionControlSystem = versionControlSystem;
            NeedsUpgrade = needsUpgrade;
            IsObsoleteSvnApp = isObsoleteSvnApp;
        }

        public IVersionControlSystem VersionControlSystem { get; }
        public bool NeedsUpgrade { get; }
        public bool IsObsoleteSvnApp { get; }
    }
}
