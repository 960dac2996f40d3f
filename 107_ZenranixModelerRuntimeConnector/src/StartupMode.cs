namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// These values are defined by ralmetix.
/// </summary>
public enum StartupMode
{
	/// <summary>
	/// Numeric values are sent to ralmetix and must not change.
	/// </summary>
	Development = 0,
	Production = 1
}
