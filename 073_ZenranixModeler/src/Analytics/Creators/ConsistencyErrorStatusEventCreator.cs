/*
 * Turns a problems snapshot into one or more consistency error status events. Errors are counted
 * per error code and split into batches of at most 15 codes. Each batch becomes its own event, and
 * all of them share one sequence id and the overall error total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using static MoreLinq.Extensions.BatchExtension;

namespace Zenranix.Modeler.Analytics.Creators
{
    [Service]
    public class ConsistencyErrorStatusEventCreator : IConsistencyErrorStatusEventCreator
    {
        public IEnumerable<IApplicationEvent> GetApplicationEvents([NotNull] IProblems problems)
        {
            // With no errors, a single shared Empty event is returned, carrying zero errors and
            // Guid.Empty.
            if (!problems.HasErrors)
            {
                return new[] { ConsistencyErrorStatusApplicationEvent.Empty };
            }

            var allErrors = problems.GetAllProblems().Where(pi => pi.Severity == ProblemSeverity.Error).ToList();
            // Errors without a code still count toward the total but are left out of the per-code
            // counts.
            var distinctErrors = allErrors.Where(x => x.ErrorCode != null).GroupBy(pi => pi.ErrorCode);
            var batchedErrors = distinctErrors.Batch(15).Select(x =>
                x.ToDictionary(g => g.Key, g => g.Count())).ToList();

            var sequenceId = Guid.NewGuid();
            // Reached when every error lacks a code: one event reports the total with an empty
            // code map. For example, 40 errors over 20 codes give two events, with 15 and 5 codes,
            // and each reports 40.
            if (batchedErrors.Count == 0)
            {
                return new[] { new ConsistencyErrorStatusApplicationEvent(allErrors.Count, sequenceId) };
            }

            return batchedErrors.Select(batch => new ConsistencyErrorStatusApplicationEvent(allErrors.Count, sequenceId, batch));
        }
    }
}
