/*
 * Holds an "unlocked" flag scoped to the current async flow. Do runs a delegate with the flag set
 * to the requested value and restores the previous value afterwards; IsUnlocked reads the flag.
 * GetModules uses the flag to return implementation modules when unlocked and API modules
 * otherwise.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    public class ProtectedModulesUnlocker : IProtectedModulesUnlocker
    {
        /// <summary>
        /// AsyncLocal gives each async flow its own value, which also reaches continuations started
        /// inside a Do. A null value, outside any Do, reads as locked.
        /// </summary>
        private static readonly AsyncLocal<LockState> lockState = new AsyncLocal<LockState>();

        private class LockState
        {
            private readonly bool unlockImplementation;

            public LockState(bool unlockImplementation)
            {
                this.unlockImplementation = unlockImplementation;
            }

            public bool UnlockImplementation => unlockImplementation;
        }

        public static bool IsUnlocked
        {
            get
            {
                var state = lockState.Value;
                return state?.UnlockImplementation == true;
            }
        }

        public void Do(bool unlockImplementation, Action action)
        {
            ExecuteInContext(unlockImplementation, () =>
            {
                action();
                // The returned number is discarded; returning a value lets the void overload share
                // the Func-based path.
                return 42;
            });
        }

        public T Do<T>(bool unlockImplementation, Func<T> action)
        {
            return ExecuteInContext(unlockImplementation, action);
        }

        private static T ExecuteInContext<T>(bool unlockImplementation, Func<T> code)
        {
            // The exception is thrown before any state changes, so a refused call leaves the
            // current flag as it was.
            if (ResolveCache.IsCacheEnabled)
            {
                throw new InvalidOperationException("Resolve cache is enabled. When unlocking the implementation of protected modules, the cache cannot be enabled.");
            }

            // Restoring the saved state in finally lets calls nest. For example, Do(false) inside
            // Do(true) locks only for its own duration, and the outer state returns even if code
            // throws.
            var originalState = lockState.Value;
            try
            {
                lockState.Value = new LockState(unlockImplementation);
                return code();
            }
            finally
            {
                lockState.Value = originalState;
            }
        }

        internal static IList<Module> GetModules(IEnumerable<IProtectedModule> modules)
        {
            if (!ProtectedModulesUnlocker.IsUnlocked)
                return modules.Select(m => m.ApiModule).ToList();

            // Modules whose implementation did not load successfully are dropped, so the unlocked
            // list can be shorter than the input.
            return modules.SelectNotNull(m =>
            {
                if (!m.ImplementationModule.Successful)
                    return null;
                return m.ImplementationModule.Value;
            }).ToList();
        }
    }
}
