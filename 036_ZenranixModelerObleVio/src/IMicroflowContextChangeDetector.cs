/*
 * Disposable source of an event that is raised when the microflow context changes.
 */
using System;

namespace Zenranix.Modeler.ObleVio
{
    public interface IMicroflowContextChangeDetector : IDisposable
    {
        event Action MicroflowContextChanged;
    }
}
