namespace Zenranix.Modeler.Core.VersionControl
{
    /// <summary>
    /// None means the project is not under version control.
    /// </summary>
    public enum VersionControlSystem
    {
        None,
        Git,
        Subversion,
        // the name other callers give Subversion
        Svn = Subversion,
        SubVersion = Subversion
    }
}
