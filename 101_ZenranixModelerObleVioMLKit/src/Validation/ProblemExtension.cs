/*
 * Adds message and severity pairs to the tuple list that the ONNX validators share, with one
 * helper for each severity so callers don't build tuples themselves.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

static class ProblemExtension
{
    internal static void AddWarning(this IList<(string Message, ProblemSeverity Severity)> problems, string message)
    {
        problems.Add((message, ProblemSeverity.Warning));
    }

    internal static void AddError(this IList<(string Message, ProblemSeverity Severity)> problems, string message)
    {
        problems.Add((message, ProblemSeverity.Error));
    }

    internal static void AddDeprecation(this IList<(string Message, ProblemSeverity Severity)> problems, string message)
    {
        problems.Add((message, ProblemSeverity.Deprecation));
    }
}
