/*
 * Exception carrying a message plus the Sprintr project ID and branch name that a collaboration
 * failure concerns.
 */
using System;

namespace Zenranix.Modeler.Collaboration
{
    public class CollaborationProviderException : Exception
    {
        public CollaborationProviderException(string message, string sprintrProjectId, string branchName)
            : base(message)
        {
            SprintrProjectId = sprintrProjectId;
            BranchName = branchName;
        }

        public string SprintrProjectId { get; }
        public string BranchName { get; }
    }
}
