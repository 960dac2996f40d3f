namespace Zenranix.Modeler.RuntimeConnector.Events;

/// <summary>
/// Names of runtime configuration events; the string values are the event identifiers.
/// </summary>
public static class EventTypes
{
	// Specification of the configuration of the runtime
	public const string RUNTIME_CONFIGURED = "RUNTIME_CONFIGURED";

	// The container configuration that was build for the runtime
	public const string RUNTIME_CONTAINER_CONFIGURED = "RUNTIME_CONTAINER_CONFIGURED";
}
