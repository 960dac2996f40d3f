/*
 * Per-commit state returned by StartCommit and passed back to FinishCommit or CancelCommit.
 */
namespace Zenranix.Modeler.Collaboration
{
	using Zenranix.Common;
	using Zenranix.Modeler.Core;
	using System;

	public class CommitProcessTracker
	{
		public bool IsCollaborationBranch { get; set; }
		public string KeepAliveToken { get; set; }
		public Action CancelKeepAlive { get; set; }
	}
}
