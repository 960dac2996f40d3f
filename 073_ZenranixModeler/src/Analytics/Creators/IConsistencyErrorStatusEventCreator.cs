/*
 * Contract for turning a problems snapshot into the consistency error status events to send; one
 * call can yield several events.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Analytics.Creators
{
    public interface IConsistencyErrorStatusEventCreator
    {
        IEnumerable<IApplicationEvent> GetApplicationEvents(IProblems problems);
    }
}
