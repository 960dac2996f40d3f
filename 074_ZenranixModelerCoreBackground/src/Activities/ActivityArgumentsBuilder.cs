/*
 * Abstract builder whose subclasses produce an instance of TArguments through Build.
 */
#nullable enable

namespace Zenranix.Modeler.Core.Background.Activities
{
    public abstract class ActivityArgumentsBuilder<TArguments>
    {
        public abstract TArguments Build();
    }
}
