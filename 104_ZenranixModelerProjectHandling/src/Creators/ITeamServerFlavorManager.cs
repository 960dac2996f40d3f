using Zenranix.Modeler.Sprintr.Api;
using System.Collections.Generic;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    /// <summary>
    /// Manages the available flavors of TeamServer.
    /// </summary>
    public interface ITeamServerFlavorManager
    {
        /// <summary>
        /// Returns the list of available repository types that are compatible with the current Studio/TS version 
        /// combination.
        /// </summary>
        IReadOnlyList<RepositoryType> GetAvailableTeamServerRepositoryTypes(out RepositoryType defaultRepositoryType);
    }
}
