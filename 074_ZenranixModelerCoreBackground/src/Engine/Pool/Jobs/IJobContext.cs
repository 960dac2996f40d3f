/*
 * Lets a job emit background events and request post-handling.
 */
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public interface IJobContext
	{
		void Emit(BackgroundEvent @event);
		void RequestPostHandling();
	}
}
