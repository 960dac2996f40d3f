/*
 * Runs an action or a value-returning function under the unlock. The flag covers implementation
 * modules, and InstantHandle marks that the delegate runs within the call.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    public interface IProtectedModulesUnlocker
    {
        void Do(bool unlockImplementation, [InstantHandle] Action action);
        T Do<T>(bool unlockImplementation, [InstantHandle] Func<T> action);
    }
}
