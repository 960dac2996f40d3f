using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Jdm;

namespace Zenranix.Modeler.Deployment.Jdm
{
    /// <summary>
    /// Each dependency must use the colon-separated format given below.
    /// </summary>
    public interface IJarResolver
    {
        /// <param name="dependencies">Dependencies in which each string must follow the format "group:source:version[:classifier[:packaging]]".</param>
        /// <returns>True if all downloads were successful.</returns>
        Result<Nothing, DependencySynchronizationException> ResolveDependencies(IEnumerable<string> dependencies);
    }
}
