/*
 * Contract for building the analytics event recorded when a project is opened.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
    public interface IOpenProjectEventCreator
    {
        IApplicationEvent GetApplicationEvent(IProject project);
    }
}
