/*
 * Git form of a branch-creation request: the new branch name, the project directory to create it
 * in, and the commit to branch from.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    /// <summary>
    /// Both this class and CreateSvnBranchRequest implement ICreateBranchRequest, so callers can
    /// handle either form through one interface type.
    /// </summary>
    public class CreateGitBranchRequest : ICreateBranchRequest
    {
        public CreateGitBranchRequest(string branchName, string projectDirectory, ICommitInfo sourceCommit)
        {
            NewBranchName = branchName;
            ProjectDirectory = projectDirectory;
            SourceCommit = sourceCommit;
        }

        public string NewBranchName { get; }
        public string ProjectDirectory { get; }
        public ICommitInfo SourceCommit { get; }
    }
}
