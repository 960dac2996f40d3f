/*
 * Memoises the outcome of DoProcess by work key, whether that outcome is a value or a thrown
 * exception. Later calls with the same key replay the stored outcome instead of processing again.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    internal abstract class WorkProcessor<TWork, TResult> where TWork : WorkProcessor<TWork, TResult>.IWorkItem
    {
        protected abstract TResult DoProcess(TWork work);

        public interface IWorkItem
        {
            string Key { get; }
        }

        private struct WorkResult
        {
            public TResult result;
            public ExceptionDispatchInfo exception;
            public TResult ToResult()
            {
                // A cached failure rethrows the original exception, with its original stack trace,
                // every time the entry is read.
                exception?.Throw();
                return result;
            }
        }

        private readonly ConcurrentDictionary<string, WorkResult> cache = new ConcurrentDictionary<string, WorkResult>();

        public TResult Process(TWork work)
        {
            if (cache.TryGetValue(work.Key, out WorkResult previousResult))
            {
                return previousResult.ToResult();
            }
            WorkResult newResult = default;
            try
            {
                newResult.result = DoProcess(work);
            }
            catch (Exception e)
            {
                newResult.exception = ExceptionDispatchInfo.Capture(e);
            }
            // The exception is stored here rather than propagated, so a repeated key fails the
            // same way without redoing the work.
            cache.AddOrUpdate(work.Key, newResult, (k, v) => newResult);
            return newResult.ToResult();
        }
    }
}
