/*
 * Base for every event the scheduler queues; by default it reports that it carries no activity
 * arguments.
 */
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.Core.Background.Events
{
    public abstract class BackgroundEvent
    {
        public virtual bool TryExtractArguments(out IActivityArguments arguments)
        {
            arguments = null;
            return false;
        }
    }
}
