/*
 * Result of the empty-repository check for one branch. IsEmpty defaults to true when the caller
 * omits it.
 */
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class CheckRemoteRepositoryEmptyResult
    {
        public CheckRemoteRepositoryEmptyResult(IRevLine branch, bool isEmpty = true)
        {
            Branch = branch;
            IsEmpty = isEmpty;
        }

        public IRevLine Branch { get; }
        public bool IsEmpty { get; }
    }
}
