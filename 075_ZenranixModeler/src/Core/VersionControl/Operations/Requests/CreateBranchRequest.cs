/*
 * Read-only holder for the three strings a branch-creation call needs: the project directory, the
 * new branch's name and the branch it starts from.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CreateBranchRequest
    {
        /// <summary>
        /// Values are stored as given, with no null or empty check.
        /// </summary>
        public CreateBranchRequest(string projectDirectory, string branchName, string sourceBranch)
        {
            ProjectDirectory = projectDirectory;
            BranchName = branchName;
            SourceBranch = sourceBranch;
        }

        public string ProjectDirectory { get; }

        public string BranchName { get; }

        public string SourceBranch { get; }
    }
}
