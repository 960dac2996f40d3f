/*
 * Pairs a collaboration-branch flag with the keep-alive token from starting a commit task.
 */
namespace Zenranix.Modeler.Collaboration
{
    public class StartCommitTaskResult
    {
        public bool IsCollaborationBranch { get; set; }

        public string KeepAliveToken { get; set; }
    }
}
