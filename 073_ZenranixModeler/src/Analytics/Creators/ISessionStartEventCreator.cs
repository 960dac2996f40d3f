/*
 * Contract for building the event sent when a session starts.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.Creators
{
    public interface ISessionStartEventCreator
    {
        IApplicationEvent GetApplicationEvent();
    }
}
