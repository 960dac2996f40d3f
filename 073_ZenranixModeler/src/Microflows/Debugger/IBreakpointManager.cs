/*
 * Disables every breakpoint at once, or lists those still enabled.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal interface IBreakpointManager
    {
        void DisableAllBreakpoints();
        IList<IBreakpoint> GetEnabledBreakpoints();
    }
}
