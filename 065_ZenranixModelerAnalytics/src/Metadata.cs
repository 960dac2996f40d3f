/*
 * Immutable implementation of IMetadata: every value is passed to the constructor and exposed
 * through a get-only property, so an instance cannot change after it is created.
 */
namespace Zenranix.Modeler.Analytics
{
	public class Metadata : IMetadata
	{
		public string ModelerVersion { get; }

		public long EventTimeStamp { get; }

		public string OpenId { get; }

		public string? ProductId { get; }

		public string SprintrProjectId { get; }

		public string StorageProjectId { get; }

		public bool? IsLocalProject { get; }

		public string SessionId { get; }

		public long SessionStartTimeStamp { get; }

		public long SessionSequence { get; }

		/// <summary>
		/// Stores each argument as given with no validation; only productId and isLocalProject are
		/// declared nullable.
		/// </summary>
		public Metadata(
			string modelerVersion,
			long eventTimeStamp,
			string openId,
			string? productId,
			string sprintrProjectId,
			string storageProjectId,
			bool? isLocalProject,
			string sessionId,
			long sessionStartTimeStamp,
			long sessionSequence
		)
		{
			ModelerVersion = modelerVersion;
			EventTimeStamp = eventTimeStamp;
			OpenId = openId;
			ProductId = productId;
			SprintrProjectId = sprintrProjectId;
			StorageProjectId = storageProjectId;
			IsLocalProject = isLocalProject;
			SessionId = sessionId;
			SessionStartTimeStamp = sessionStartTimeStamp;
			SessionSequence = sessionSequence;
		}
	}
}
