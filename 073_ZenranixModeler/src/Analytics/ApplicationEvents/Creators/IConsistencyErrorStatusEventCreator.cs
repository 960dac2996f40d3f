/*
 * Contract for turning a problem set into one or more consistency-status analytics events.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
	public interface IConsistencyErrorStatusEventCreator
	{
		IEnumerable<IApplicationEvent> GetApplicationEvents(IProblems problems);
	}
}
