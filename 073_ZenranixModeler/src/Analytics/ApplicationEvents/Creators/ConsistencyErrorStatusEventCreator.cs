/*
 * Turns the error-severity problems of a problem set into status events. Errors are counted per
 * error code and split into groups of at most fifteen codes, and each group becomes one event.
 * Every event shares the total error count and one new sequence id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using static MoreLinq.Extensions.BatchExtension;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
    [Service]
    public class ConsistencyErrorStatusEventCreator : IConsistencyErrorStatusEventCreator
    {
        public IEnumerable<IApplicationEvent> GetApplicationEvents([NotNull] IProblems problems)
        {
            if (!problems.HasErrors)
            {
                return new[] { ConsistencyErrorStatusApplicationEvent.Empty };
            }
            List<IProblemInfo> AllErrors = problems.GetAllProblems().Where(pi => pi.Severity == ProblemSeverity.Error).ToList();
            // Errors with no code count toward the total but fall in no group; for example, 32
            // distinct codes give three events holding 15, 15 and 2 codes.
            var ErrorBatches = AllErrors.Where(x => x.ErrorCode != null).GroupBy(pi => pi.ErrorCode).Batch(15).Select(x => x.ToDictionary(g => g.Key, g => g.Count())).ToList();
            Guid sequenceId = Guid.NewGuid();

            // Every error lacked a code, so a single event carries only the total.
            if (ErrorBatches.Count == 0)
            {
                return new[] { new ConsistencyErrorStatusApplicationEvent(AllErrors.Count, sequenceId) };
            }

            return ErrorBatches.Select(batch => new ConsistencyErrorStatusApplicationEvent(AllErrors.Count, sequenceId, batch));
        }
    }
}
