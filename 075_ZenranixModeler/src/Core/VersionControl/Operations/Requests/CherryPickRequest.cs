/*
 * Holds the merge state that a cherry-pick works from; the state is read-only after construction.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CherryPickRequest
    {
        public CherryPickRequest(IMergeState state)
        {
            State = state;
        }

        public IMergeState State { get; }
    }
}
