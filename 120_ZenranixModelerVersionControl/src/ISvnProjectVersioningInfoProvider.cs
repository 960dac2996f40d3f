namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The versioning-info provider of Subversion working copies, for the Subversion-only services that take it
    /// directly; it is also registered among all IProjectVersioningInfoProviders.
    /// </summary>
    public interface ISvnProjectVersioningInfoProvider : IProjectVersioningInfoProvider
    {
    }
}
