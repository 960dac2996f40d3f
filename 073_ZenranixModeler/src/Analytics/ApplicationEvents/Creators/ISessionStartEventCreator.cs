/*
 * Contract for building the analytics event that marks a session start.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
	public interface ISessionStartEventCreator
	{
		IApplicationEvent GetApplicationEvent();
	}
}
