/*
 * A re-entrant lock kept as a stack of thread IDs, so ownership can be handed from one thread to
 * another. Each entry pushes the caller's ID, and the lock frees once every entry has been exited;
 * other threads wait on accessLock until the stack is empty. Enter(from, to) and Exit(from, to)
 * push and pop a negated ID so that a continuation on another thread counts as owner. Each change
 * of owner is mirrored in UndoManagerThreadContext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Undo
{
    internal class UndoManagerMonitor
    {
        /// <summary>
        /// The top entry is the current owner. A negative value marks an entry pushed by
        /// Enter(from, to): a switch to thread 9 pushes -9.
        /// </summary>
        private readonly Stack<int> accessStack = new Stack<int>();
        private readonly object accessLock = new object();

        /// <summary>
        /// Enters the monitor by acquiring a lock of the caller and returning the lock object used to unlock it.
        /// </summary>
        public IDisposable Lock(TimeSpan timeout)
        {
            if (!this.TryEnter(timeout))
                throw new SynchronizationLockException("Could not acquire a lock within the given timeout");

            return new DisposableLock(this);
        }

        public bool TryEnter(TimeSpan timeout)
        {
            lock (this.accessLock)
            {
                // Runs with accessLock held. Monitor.Wait releases it while sleeping, so Exit on
                // another thread can pop and pulse, and retakes it before the stack is checked
                // again.
                bool WaitForAccess()
                {
                    Stopwatch sw = Stopwatch.StartNew();
                    while (this.accessStack.Count > 0)
                    {
                        // The remaining time shrinks with each wake-up, so the total wait stays
                        // within the timeout; once it has passed, the wait ends without access.
                        TimeSpan remaining = timeout == Timeout.InfiniteTimeSpan ? timeout : timeout.Subtract(sw.Elapsed);
                        // Timeout.InfiniteTimeSpan is minus one millisecond, so it is excluded
                        // here and passed to Monitor.Wait unchanged to wait without limit.
                        if (remaining < TimeSpan.Zero && timeout != Timeout.InfiniteTimeSpan)
                            return false;
                        if (!Monitor.Wait(this.accessLock, remaining))
                            return false;
                    }

                    return true;
                }

                // Entry is granted when the lock is free, when the caller already owns the top
                // entry (re-entry, which avoids self-deadlock), or after waiting for the stack to
                // empty.
                if (this.accessStack.Count == 0 || this.IsEntered() || WaitForAccess())
                {
                    this.accessStack.Push(Environment.CurrentManagedThreadId);
                    // Only the first entry registers the thread: thread 5 entering twice gives [5,
                    // 5] and one registration.
                    if (this.accessStack.Count == 1)
                        UndoManagerThreadContext.Register(Environment.CurrentManagedThreadId, this);
                    return true;
                }

                return false;
            }
        }

        public void Exit()
        {
            lock (this.accessLock)
            {
                // A negated entry never equals a real thread ID here, so it must be left through
                // Exit(from, to).
                if (!this.accessStack.TryPeek(out int threadId) || threadId != Environment.CurrentManagedThreadId)
                    throw new SynchronizationLockException("Exit called from a thread that does not have the lock.");

                this.accessStack.Pop();
                if (this.accessStack.Count == 0)
                {
                    // When the last entry goes, the registration is dropped and one waiting thread
                    // is woken.
                    UndoManagerThreadContext.Unregister(Environment.CurrentManagedThreadId, this);
                    Monitor.Pulse(this.accessLock);
                }
            }
        }

        /// <summary>
        /// Returns true if the current thread already has the lock.
        /// </summary>
        public bool IsEntered()
        {
            return this.IsEntered(Environment.CurrentManagedThreadId);
        }

        private bool IsEntered(int threadId)
        {
            lock (this.accessLock)
            {
                // Math.Abs lets a thread that received ownership through a switch count as holding
                // the lock.
                return this.accessStack.TryPeek(out int peek) && Math.Abs(peek) == threadId;
            }
        }

        // Use when the second thread takes the current thread's resources, potentially without waiting for resources to be unlocked.
        public bool Enter(int fromThreadId, int toThreadId)
        {
            lock (this.accessLock)
            {
                // Only the top owner can hand on ownership. Returning false tells SwitchContext to
                // leave this monitor out.
                if (!this.IsEntered(fromThreadId))
                    return false;

                UndoManagerThreadContext.Unregister(fromThreadId, this);

                // Mark the entry as coming from another thread.
                this.accessStack.Push(toThreadId * -1);
                UndoManagerThreadContext.Register(toThreadId, this);

                return true;
            }
        }

        public void Exit(int fromThreadId, int toThreadId)
        {
            lock (this.accessLock)
            {
                // fromThreadId is the thread switched to, whose negated entry must be on top;
                // UndoContextSwitch passes its IDs reversed.
                if (!this.accessStack.TryPeek(out int peek) || peek * -1 != fromThreadId)
                    throw new SynchronizationLockException("Exit called while the context switch was not the holder of the lock.");

                UndoManagerThreadContext.Unregister(fromThreadId, this);

                this.accessStack.Pop();
                // After the pop, the entry below must belong to the thread that gave up ownership.
                if (!this.IsEntered(toThreadId))
                    throw new SynchronizationLockException("Exit called while the context switch did not end up at the right previous thread.");

                UndoManagerThreadContext.Register(toThreadId, this);
            }
        }

        internal void Clear()
        {
            lock (this.accessLock)
            {
                // Registration follows the top owner, so only that thread's registration is
                // removed before the stack is discarded.
                if (this.accessStack.TryPeek(out int peek))
                    UndoManagerThreadContext.Unregister(Math.Abs(peek), this);

                this.accessStack.Clear();
            }
        }

        internal bool ThreadInStack(int threadId)
        {
            lock (this.accessLock)
            {
                // Compares raw values, so a thread present only as a negated entry is not found.
                return this.accessStack.Contains(threadId);
            }
        }

        // Use it inside using blocks: it will release the monitor.
        private class DisposableLock : IDisposable
        {
            private readonly UndoManagerMonitor cm;

            public DisposableLock(UndoManagerMonitor monitor)
            {
                this.cm = monitor;
            }

            public void Dispose()
            {
                // Exits only when the calling thread owns the top entry; otherwise disposing does
                // nothing.
                if (this.cm.IsEntered())
                    this.cm.Exit();
            }
        }
    }
}
