// Zenranix.Common's BooleanExtensions: ThenThrow, written from its caller (121 GitStorageOptimizationActivity:
// `result.IsError(out var err).ThenThrow(() => new InvalidOperationException(...))`); no file of the first commit declares it.
using System;

namespace Zenranix.Common
{
    public static class BooleanExtensions
    {
        /// <summary>
        /// When the condition holds, throws the exception that the factory makes; otherwise does nothing.
        /// </summary>
        public static void ThenThrow(this bool condition, Func<Exception> exceptionFactory)
        {
            if (condition)
            {
                throw exceptionFactory();
            }
        }
    }
}
