using Zenranix.Modeler.Storage;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for objects that track their usages.
    /// </summary>
    public interface IHasUsages : IStorageObject
    {
        /// <summary>
        /// Reports each usage of this object through the given callback.
        /// </summary>
        void CollectUsages(AddUsageCallback addUsage);
    }
}
