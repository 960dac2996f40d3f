/*
 * Exposes the current conflict bar state, raises StateChanged when it changes, and is disposable.
 */
using Zenranix.Modeler.Core.VersionControl.Status;
using System;

namespace Zenranix.Modeler.VersionControl.View.Status.Conflicts
{
    internal interface IConflictStateListener : IDisposable
    {
        event Action StateChanged;
        ConflictBarState State { get; }
    }
}
