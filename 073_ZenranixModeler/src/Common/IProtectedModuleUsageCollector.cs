using Zenranix.Modeler.Core;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Collects all the usages of a project and an <see cref="IIdentifiable"/>, and optionally filter it on the basis of
    /// <see cref="IdentifierFilterList"/>.
    /// </summary>
    public interface IProtectedModuleUsageCollector
    {
        /// <summary>
        /// onlyRelevantReferences narrows the result to references marked as relevant to the user.
        /// </summary>
        IEnumerable<Usage> CollectUsages(IProject project, IIdentifiable target, bool onlyRelevantReferences);
    }
}
