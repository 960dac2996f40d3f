/*
 * Exposes the enabled subset of the project's breakpoints and disables them one by one through
 * SetEnabled, which also unregisters each one from the runtime.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[Service]
	internal class BreakpointManager : IBreakpointManager
	{
		public IList<IBreakpoint> GetEnabledBreakpoints()
		{
			return Breakpoint.GetBreakpoints().Where(b => b.Enabled).ToList<IBreakpoint>();
		}

		public void DisableAllBreakpoints()
		{
			foreach (var breakpoint in GetEnabledBreakpoints())
			{
				breakpoint.SetEnabled(false);
			}
		}
	}
}
