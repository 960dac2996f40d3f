namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The versioning-info provider of Git working copies, for the Git-only services that take it
    /// directly; it is also registered among all IProjectVersioningInfoProviders.
    /// </summary>
    public interface IGitProjectVersioningInfoProvider : IProjectVersioningInfoProvider
    {
    }
}
