/*
 * Contract for building the event sent when a project is opened.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Analytics.Creators
{
    public interface IOpenProjectEventCreator
    {
        IApplicationEvent GetApplicationEvent(IProject project);
    }
}
