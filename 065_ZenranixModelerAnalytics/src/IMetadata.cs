namespace Zenranix.Modeler.Analytics;

/// <summary>
/// Fields shared by every event in a session.
/// </summary>
public interface IMetadata
{
	string ModelerVersion { get; }
	/// <summary>
	/// Unix milliseconds.
	/// </summary>
	long EventTimeStamp { get; }
	string OpenId { get; }
	/// <summary>
	/// May be null.
	/// </summary>
	string? ProductId { get; }
	string SprintrProjectId { get; }
	string StorageProjectId { get; }
	/// <summary>
	/// Value is null for Studio Pro.
	/// </summary>
	bool? IsLocalProject { get; }
	/// <summary>
	/// Unique identifier for this editor session.
	/// It is currently only created on startup, but may also be created when closing a project.
	/// </summary>
	string SessionId { get; }
	/// <summary>
	/// When this session has been started in epoch (ms).
	/// </summary>
	long SessionStartTimeStamp { get; }
	/// <summary>
	/// Consecutive number of an analytics operation during this session.
	/// </summary>
	long SessionSequence { get; }
}
