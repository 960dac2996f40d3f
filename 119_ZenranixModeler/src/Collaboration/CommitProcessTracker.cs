/*
 * Holds a commit's collaboration-branch flag, keep-alive token and keep-alive cancel callback.
 */
using System;

namespace Zenranix.Modeler.Collaboration
{
    public class CommitProcessTracker
    {
        public bool IsCollaborationBranch { get; set; }
        public string KeepAliveToken { get; set; }
        public Action CancelKeepAlive { get; set; }
    }
}
