/*
 * Contract that asks whether a project, given by its file path, can read remote branch commits.
 */
namespace Zenranix.Modeler.Core.VersionControl
{
    public interface IProjectFeaturesChecker
    {
        bool CanRetrieveRemoteBranchCommits(string projectFilePath);
    }
}
