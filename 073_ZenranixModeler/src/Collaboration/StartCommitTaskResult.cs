/*
 * Outcome of starting a commit: the collaboration-branch flag and the keep-alive token.
 */
namespace Zenranix.Modeler.Collaboration
{
    public class StartCommitTaskResult
    {
        public bool IsCollaborationBranch { get; set; }
        public string KeepAliveToken { get; set; }
    }
}
