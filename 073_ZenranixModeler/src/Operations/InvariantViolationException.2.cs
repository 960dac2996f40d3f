/*
 * Exception that carries a list of invariant violations; the base constructor receives a message
 * that already lists them, built by GetMessage.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
    public class InvariantViolationException : Exception
    {
        public InvariantViolationException(string message, IList<InvariantViolation> violations) : base(GetMessage(message, violations))
        {
            Violations = violations;
        }

        public IList<InvariantViolation> Violations { get; }

        private static string GetMessage(string baseMessage, IList<InvariantViolation> violations)
        {
            // Layout: the base message, a blank line, a "Violations:" heading, then the violations
            // joined by NewlineSeparated, ending with a newline.
            return $"{baseMessage}{Environment.NewLine}{Environment.NewLine}Violations:{Environment.NewLine}{violations.NewlineSeparated()}{Environment.NewLine}";
        }
    }
}
