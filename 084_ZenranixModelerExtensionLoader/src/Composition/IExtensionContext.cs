using System;

namespace Zenranix.Modeler.ExtensionLoader.Composition
{
    /// <summary>
    /// Where extensions are composed: which services get injected into them, and the execution
    /// context their composition runs in.
    /// </summary>
    public interface IExtensionContext
    {
        ServiceInjectionType ServiceInjectionType { get; }

        /// <summary>
        /// Runs the composition of extensions in this context and returns what it composed.
        /// </summary>
        T[] RunInExecutionContext<T>(Func<T[]> compose);
    }
}
