/*
 * Contract that raises an event carrying an ISprintrProject that is reported as updated.
 */
using System;

namespace Zenranix.Modeler.Sprintr.Api
{
    public interface ISprintrProjectUpdater
    {
        event Action<ISprintrProject> SprintrProjectUpdated;
    }
}
