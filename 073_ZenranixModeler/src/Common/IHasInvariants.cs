using Zenranix.Modeler.Storage;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for objects which define local invariants that should always be true.
    /// </summary>
    /// <remarks>
    /// Non-persistable invariants are checked only in specific parts of the application, where we know
    /// all the relevant objects: multi-opening the property editor or on closing. Most persistable invariants
    /// are checked by <see cref="IInvariantChecker"/>, so we don't really bloat
    /// convert/start time, but only when saving/reverting/updating.
    /// </remarks>
    public interface IHasInvariants : IStorageObject
    {
        /// <summary>
        /// Returns a list of error messages about invariants that were not met.
        /// </summary>
        /// <param name="messages">Where to add the messages. Note that this list can already contain other invariants that were checked previously.</param>
        void CollectInvariantViolations(IList<string> messages);
    }
}
