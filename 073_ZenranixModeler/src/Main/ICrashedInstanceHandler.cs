/*
 * Contract that receives a read-only collection of crashed instances and handles them in one call.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [RegisterAll]
    public interface ICrashedInstanceHandler
    {
        void HandleCrashedInstances(IReadOnlyCollection<CrashedInstance> crashedInstances);
    }
}
