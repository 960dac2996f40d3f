using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api.Merge
{
    /// <summary>
    /// A merge that gave no result at all, which callers tell apart from a conflicted merge.
    /// </summary>
    public class MergeResultNullError : VersionControlError
    {
        public MergeResultNullError(string errorMessage) : base(errorMessage, Category.MergeError)
        {
        }
    }
}
