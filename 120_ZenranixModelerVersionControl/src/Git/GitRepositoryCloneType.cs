/*
 * Clone type of a repository; Unknown is 0, the default value.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    public enum GitRepositoryCloneType
    {
        Unknown,
        Full,
        Blobless
    }
}
