/*
 * Contract for a debugger session: it reports which microflow objects are paused, manages
 * breakpoints keyed by object ID with a condition, connects, stops and executes commands, and
 * raises an event when the active paused microflow changes.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public interface IDebuggerControl
	{
		event Action<PausedMicroflow> ActivePausedMicroflowChanged;
		IDebuggerController Controller { get; }
		IMicroflowObject GetActivePausedObject(IMicroflowBase microflow);
		IEnumerable<IMicroflowObject> GetInactivePausedObjects(IMicroflowBase microflow);
		bool AddBreakpoint(string microflowName, string objectID, string condition);
		void RemoveBreakpoint(string objectID);
		void StopDebugging();
		void Connect();
		void ExecuteCommand(DebuggerCommand debuggerCommand);
	}
}
