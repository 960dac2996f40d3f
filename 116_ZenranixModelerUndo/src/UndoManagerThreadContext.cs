/*
 * Keeps a process-wide map from thread ID to the monitors that thread currently owns.
 * SwitchContext hands those monitors to another thread, for an async continuation resuming
 * elsewhere, and the returned disposable hands them back. Monitors call Register and Unregister
 * whenever their top owner changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Undo
{
    /// <summary>
    /// This class is a workaround to better handle thread context switches in async/await related statements, as they can happen at any time,
    /// especially outside of our control.
    /// </summary>
    internal static class UndoManagerThreadContext
    {
        private static readonly object accessLock = new object();
        /// <summary>
        /// Guarded by accessLock; a thread's key exists only while its set is non-empty.
        /// </summary>
        private static readonly Dictionary<int, HashSet<UndoManagerMonitor>> monitorsPerThread = new Dictionary<int, HashSet<UndoManagerMonitor>>();

        public static void Register(int threadId, UndoManagerMonitor monitor)
        {
            lock (accessLock)
            {
                monitorsPerThread.GetOrCreate(threadId, () => new HashSet<UndoManagerMonitor>()).Add(monitor);
            }
        }

        public static void Unregister(int threadId, UndoManagerMonitor monitor)
        {
            lock (accessLock)
            {
                var monitors = monitorsPerThread.GetOrDefault(threadId);
                // Removing a monitor that was never registered for this thread throws instead of
                // being ignored.
                if (monitors?.Remove(monitor) != true)
                    throw new SynchronizationLockException("Unregistering UndoManagerMonitor from thread that has not registered its use.");

                if (monitors.Count == 0)
                    monitorsPerThread.Remove(threadId);
            }
        }

        public static ImmutableArray<UndoManagerMonitor> GetMonitorsForThread(int fromThreadId)
        {
            lock (accessLock)
            {
                var monitors = monitorsPerThread.GetOrDefault(fromThreadId);

                // Returns a snapshot, so callers can enter monitors without holding accessLock.
                return monitors == null ? ImmutableCollectionsMarshal.AsImmutableArray(Array.Empty<UndoManagerMonitor>()) : monitors.ToImmutableArray();
            }
        }

        public static IDisposable SwitchContext(int fromThreadId, int toThreadId)
        {
            // Only monitors that accept the handover are kept, so Dispose exits exactly the ones
            // that pushed a negated entry.
            var monitors = GetMonitorsForThread(fromThreadId)
                .Where(monitor => monitor.Enter(fromThreadId, toThreadId))
                .ToImmutableArray();

            return new UndoContextSwitch(monitors, fromThreadId, toThreadId);
        }

        private class UndoContextSwitch : IDisposable
        {
            private readonly ImmutableArray<UndoManagerMonitor> monitors;
            private readonly int fromId;
            private readonly int toId;

            public UndoContextSwitch(ImmutableArray<UndoManagerMonitor> monitors, int fromThreadId, int toThreadId)
            {
                this.monitors = monitors;
                this.fromId = fromThreadId;
                this.toId = toThreadId;
            }

            public void Dispose()
            {
                // Reversing the IDs pops each negated entry and returns the registration to the
                // original thread.
                foreach (var monitor in this.monitors)
                    monitor.Exit(this.toId, this.fromId);
            }
        }
    }
}
