/*
 * Releases on the first new-job request whose arguments are exactly of type TArguments; subclasses
 * of that type do not match.
 */
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    public class NewJobRequestedCondition<TArguments> : EventCondition<NewJobRequestedEvent> where TArguments : ActivityArguments
    {
        public NewJobRequestedCondition() : base(r => r.Arguments.GetType() == typeof(TArguments))
        {
        }
    }
}
