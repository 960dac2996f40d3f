/*
 * Implements IMetadata with get-only properties whose values are all set once, in the constructor.
 */
namespace Zenranix.Modeler.Analytics
{
    public class Metadata : IMetadata
    {
        /// <summary>
        /// Note the argument order: eventTimeStamp comes before sessionSequence, the reverse of the
        /// property order. Both are long, so swapped arguments compile without error and quietly
        /// exchange the two values.
        /// </summary>
        public Metadata(string openId, string projectId, bool localProject, string modelerVersion,
            string deviceId, string sessionId, long sessionStartTimeStamp, long eventTimeStamp, long sessionSequence)
        {
            OpenId = openId;
            ProjectId = projectId;
            LocalProject = localProject;
            ModelerVersion = modelerVersion;
            DeviceId = deviceId;
            SessionId = sessionId;
            SessionStartTimeStamp = sessionStartTimeStamp;
            EventTimeStamp = eventTimeStamp;
            SessionSequence = sessionSequence;
        }

        public string OpenId { get; }
        public string ProjectId { get; }
        public bool LocalProject { get; }
        public string ModelerVersion { get; }
        public string DeviceId { get; }
        public string SessionId { get; }
        public long SessionStartTimeStamp { get; }
        public long SessionSequence { get; }
        public long EventTimeStamp { get; }
    }
}
