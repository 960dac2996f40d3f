/*
 * Values attached to every analytics event: project, modeler version, device, session position and
 * event time, plus an OpenId.
 */
namespace Zenranix.Modeler.Analytics
{
    public interface IMetadata
    {
        string OpenId { get; }
        string ProjectId { get; }
        bool LocalProject { get; }
        string ModelerVersion { get; }
        string DeviceId { get; }
        string SessionId { get; }
        long SessionStartTimeStamp { get; }
        long SessionSequence { get; }
        long EventTimeStamp { get; }
    }
}
