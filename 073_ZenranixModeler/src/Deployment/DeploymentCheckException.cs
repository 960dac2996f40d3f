/*
 * Exception for a deployment check that found problems; it keeps the problem list and can render
 * the error-severity ones as text. GetErrorsText builds one line per error and locates each
 * problem by its first location only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Deployment
{
    public class DeploymentCheckException : DeploymentException
    {
        public IEnumerable<IProblemInfo> Problems { get; }

        public string GetErrorsText()
        {
            // Problems of any other severity are dropped, and the Problems sequence is enumerated
            // again on every call.
            var errors = Problems
                .Where(p => p.Severity == ProblemSeverity.Error)
                .Select(p => "ERROR at " + GetLocationText(p.Locations.FirstOrDefault()) + ": " + p.Message);
            return string.Join(Environment.NewLine, errors);
        }

        private static string GetLocationText(ILocation location)
        {
            // A located problem renders as "ERROR at M, D, E: message", where M, D and E are the
            // module, document and element texts.
            return location == null
                ? "(unknown location)"
                : location.GetModuleText() + ", " + location.GetDocumentText() + ", " + location.GetElementText();
        }

        public DeploymentCheckException(string message, IEnumerable<IProblemInfo> problems) : base(message)
        {
            Problems = problems;
        }
    }
}
