/*
 * Exposes an event that passes along an updated Sprintr project.
 */
using System;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
    public interface ISprintrProjectUpdater
    {
        event Action<ISprintrProject> SprintrProjectUpdated;
    }
}
