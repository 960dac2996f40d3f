namespace Zenranix.Modeler.VersionControl.Api.Merge
{
    public enum GitFastForwardStrategy
    {
        Default,

        NoFastForward,

        FastForwardOnly,

        // the names the merge callers use: the command-line flags (--ff, --no-ff, --ff-only) and
        // the LibGit2Sharp mapping
        FastForwardAllowed = Default,
        DelegateToConflictResolution = Default,
        FastForwardDisallowed = NoFastForward,
        AllowNone = NoFastForward,
        OnlyFastForward = FastForwardOnly,
        AllowFastForward = FastForwardOnly
    }
}
