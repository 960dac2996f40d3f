using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// Unlocking is tracked per thread, so an unlock on one thread never exposes implementation
    /// modules to code running on another thread.
    /// </summary>
    [Service]
    public class ProtectedModulesUnlocker : IProtectedModulesUnlocker
    {
        // For now this is a simple thread-static boolean flag.
        // It can be expanded in the future to enable special cases like read-only unlock,
        // having different modules being unlocked etc.
        [ThreadStatic]
        static bool implementationUnlocked = false;

        public void UnlockImplementation(Action code)
        {
            // Sends the void action through the generic overload so the cache checks and state
            // restore live in one place. The int it returns is thrown away.
            UnlockImplementation<int>(() =>
            {
                code();
                return 42; // Irrelevant value, because the overload that takes a return value can't return void
            });
        }

        public T UnlockImplementation<T>(Func<T> code)
        {
            // The resolve cache must be off before unlocking, because the unlocked module set
            // differs from the locked one.
            if (ResolveCache.IsCacheEnabled)
            {
                throw new InvalidOperationException("Resolve cache is enabled. When unlocking the implementation of protected modules, the cache cannot be enabled.");
            }

            // The previous flag value is kept and restored in place of setting false, so nested
            // unlocks do not re-lock early for the outer caller.
            var lastState = implementationUnlocked;
            try
            {
                implementationUnlocked = true;
                return code();
            }
            finally
            {
                implementationUnlocked = lastState;

                // If code enabled the cache while unlocked, the cache is disabled and an exception
                // is thrown. This also replaces any exception code threw itself.
                if (ResolveCache.IsCacheEnabled)
                {
                    ResolveCache.Instance.Disable();
                    throw new InvalidOperationException("Resolve cache has been enabled while unlocked. It must be disabled before re-locking.");
                }
            }
        }

        internal static IList<IModule> GetModules(IList<IModule> modules)
        {
            // While locked, the list is handed back unchanged.
            if (!implementationUnlocked)
                return modules;

            // While unlocked, protected modules are swapped for their implementation modules.
            // Modules whose implementation failed to load are dropped.
            return modules.SelectNotNull(GetImplementation).ToList();
        }

        private static IModule GetImplementation(IModule m)
        {
            // A module without protected metadata maps to itself, and a failed implementation
            // lookup maps to null.
            return m.ProtectedModuleMetadata.HasValue ?
                !m.ProtectedModuleMetadata.Value.ImplementationModule.Successful ? null : m.ProtectedModuleMetadata.Value.ImplementationModule.Value
                : m;
        }
    }
}
