namespace Zenranix.Modeler.VersionControl.Git
{
    /// <summary>
    /// The libgit2 error codes that the exception handlers tell apart. LibGit2Sharp puts the code of
    /// a failed native call into the exception's Data under "libgit2.code" (as an int).
    /// </summary>
    internal enum GitErrorCode
    {
        Error = -1,
        NonFastForward = -11,
        Conflict = -13
    }

    /// <summary>
    /// The libgit2 error class, stored by LibGit2Sharp under "libgit2.category" in the exception's
    /// Data; Unknown when none is given.
    /// </summary>
    internal enum GitErrorCategory
    {
        Unknown = -1
    }
}
