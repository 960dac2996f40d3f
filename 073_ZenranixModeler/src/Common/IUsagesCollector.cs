using System.Linq;
using Zenranix.Modeler.Storage;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Collects the usages of all the identifiers starting from the given <see cref="IStorageObject"/>.
    /// Usages can either be collected using the <c>Collect</c> method without arguments, or using the
    /// <c>Collect</c> method which takes an <see cref="IUsagesProcessor"/>.
    /// </summary>
    public interface IUsagesCollector
    {
        void Collect(IStorageObject rootObject, IUsagesProcessor processor);

        /// <summary>
        /// Returns the collected usages. Inferred usages are left out unless includeInferredUsages
        /// is true.
        /// </summary>
        Usages Collect(IStorageObject rootObject, bool includeInferredUsages = false);
    }
}
