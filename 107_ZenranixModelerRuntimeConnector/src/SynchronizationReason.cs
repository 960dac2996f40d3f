namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// These values are defined by ralmetix.
/// </summary>
public enum SynchronizationReason
{
	/// <summary>
	/// Numbers are defined by ralmetix; the gap at 2 must stay.
	/// </summary>
	ModelChanges = 1,
	Migration = 3,
	ModelChangesForSource = 4,
	DataCopy = 5,
	SourceDatabaseStructureCopy = 6
}
