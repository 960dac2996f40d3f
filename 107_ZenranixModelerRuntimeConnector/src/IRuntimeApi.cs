/*
 * Controls app start, stop and restart; its callbacks are properties, so each assignment replaces
 * the previous handler.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public interface IRuntimeApi
{
	Action<RuntimeFlags> RuntimeFlagsUpdated { get; set; }
	Action RuntimeReconnected { get; set; }
	void StartApp();
	void StopApp();
	void RestartApp();
	RuntimeFlags GetRuntimeFlags();
}
