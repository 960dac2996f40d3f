/*
 * Disposable source of an event raised when the microflow context changes.
 */
using System;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IMicroflowContextChangeDetector : IDisposable
    {
        event Action MicroflowContextChanged;
    }
}
