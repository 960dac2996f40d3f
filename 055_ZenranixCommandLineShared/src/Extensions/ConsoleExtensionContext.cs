/*
 * Runs extension composition directly and reports service injection as none.
 */
using Zenranix.Modeler.ExtensionLoader.Composition;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Extensions;

[Service]
internal class ConsoleExtensionContext : IExtensionContext
{
    public ServiceInjectionType ServiceInjectionType => ServiceInjectionType.None;

    public T[] RunInExecutionContext<T>(Func<T[]> compose)
    {
        // Runs synchronously on the calling thread; its array and any exception pass straight
        // through.
        return compose();
    }
}
