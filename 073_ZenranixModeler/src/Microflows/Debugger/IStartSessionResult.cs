/*
 * Session start result: the runtime version, the project id and the events for microflows already
 * paused.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public interface IStartSessionResult
    {
        string RuntimeVersion { get; }
        Guid ProjectId { get; }
        IList<IDebugEvent> PausedMicroflows { get; }
    }
}
