/*
 * Exception that carries the Sprintr project ID and branch name it concerns besides its message;
 * both are read-only after construction.
 */
namespace Zenranix.Modeler.Collaboration
{
	using System;

	public class CollaborationProviderException : Exception
	{
		public CollaborationProviderException(string message, string sprintrProjectId, string branchName) : base(message)
		{
			this.SprintrProjectId = sprintrProjectId;
			this.BranchName = branchName;
		}

		public string SprintrProjectId { get; }

		public string BranchName { get; }
	}
}
