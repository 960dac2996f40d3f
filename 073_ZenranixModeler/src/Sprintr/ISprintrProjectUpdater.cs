using System;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
    /// <summary>
    /// Sprintr project updater interface.
    /// </summary>
    public interface ISprintrProjectUpdater
    {
        /// <summary>
        /// Event raised after a Sprintr project is updated.
        /// </summary>
        event Action<ISprintrProject> SprintrProjectUpdated;
    }
}
