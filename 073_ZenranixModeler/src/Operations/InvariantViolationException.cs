/*
 * Wraps a list of invariant violations in an exception whose message is the caller's message
 * followed by a "Violations:" heading and each violation on its own line; the same list stays on
 * Violations.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
    public class InvariantViolationException : Exception
    {
        public IList<InvariantViolation> Violations { get; }

        public InvariantViolationException(string message, IList<InvariantViolation> violations) : base(GetMessage(message, violations))
        {
            Violations = violations;
        }

        private static string GetMessage(string baseMessage, IList<InvariantViolation> violations)
        {
            return $"{baseMessage}{Environment.NewLine}{Environment.NewLine}Violations:{Environment.NewLine}{EnumerableUtil.NewlineSeparated(violations)}{Environment.NewLine}";
        }
    }
}
