/*
 * Abstract base from which every typed activity argument class derives.
 */
#nullable enable

namespace Zenranix.Modeler.Core.Background.Activities
{
    public abstract class ActivityArguments : IActivityArguments
    {
        protected ActivityArguments()
        {
        }
    }
}
