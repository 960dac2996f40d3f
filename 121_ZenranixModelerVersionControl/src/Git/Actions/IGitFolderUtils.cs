using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.VersionControl.Git.Actions
{
    internal interface IGitFolderUtils
    {
        /// <summary>
        /// Return the subpath of given .git folder where the information of rebase-merge is resided
        /// </summary>
        string GetGitRebaseMergeDirectory(string repositoryFolder);

        /// <summary>
        /// Return the current pick-step index when we do interactive rebase.
        /// </summary>
        long GetRebaseCurrentStepIndex(string rebaseFolder);

        /// <summary>
        /// Return the total steps when we do interactive rebase.
        /// </summary>
        long GetRebaseTotalSteps(string rebaseFolder);
        /// <summary>
        /// The commit being picked at the current step, read from the rebase folder.
        /// </summary>
        string GetRebaseCurrentStepSHA(string rebaseFolder);
        string GetRebaseCurrentStepMessage(string rebaseFolder);
        /// <summary>
        /// The branch being rebased, as git records it in the rebase folder.
        /// </summary>
        string GetRebaseHeadName(string rebaseFolder);
        /// <summary>
        /// The repository argument is the repository root; the merge and cherry-pick heads exist
        /// only while those operations are paused.
        /// </summary>
        string GetMergeHead(string repositoryFolder);
        string GetCherryPickHead(string repositoryFolder);
        
        /// <summary>
        /// Copy a directory including all .git files but without the working directory with its original layout.
        /// </summary>
        Result<Nothing, VersionControlError> CopyDirectoryWithGitFolderOnly(string repositoryFolder, string destinationFolder);
        /// <summary>
        /// Deletes the repository metadata; the files in the working directory are left.
        /// </summary>
        Result<Nothing, VersionControlError> DeleteGitFolder(string repositoryFolder);

        /// <summary>
        /// Return the SHA of revert head, if exists
        /// </summary>
        string GetRevertHead(string repositoryFolder);
    }
}
