using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for classes which check the invariant of a project.
    /// </summary>
    public interface IInvariantChecker
    {
        /// <summary>
        /// Checks the invariants of the given project.
        /// </summary>
        /// <returns>Returns the object in the project which invariant was violated.</returns>
        IEnumerable<InvariantViolation> CheckInvariants(IProject project);
    }
}
