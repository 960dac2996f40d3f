/*
 * Debug event data: a debug id, the microflow and current object by Guid and name, and the
 * variable values.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public interface IDebugEvent
    {
        Guid DebugId { get; }
        Guid MicroflowID { get; }
        string MicroflowName { get; }
        Guid MicroflowObjectID { get; }
        string MicroflowObjectName { get; }

        IEnumerable<DebuggerValue> GetVariables();
    }
}
