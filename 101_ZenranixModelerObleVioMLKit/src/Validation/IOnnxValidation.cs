/*
 * Declares a single validation over a loaded ONNX Runtime inference session that adds problems
 * with severities to a list and returns a boolean result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Microsoft.ML.OnnxRuntime;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation
{
    [RegisterAll]
    public interface IOnnxValidation
    {
        bool Validate(
            InferenceSession session,
            IList<(string Message, ProblemSeverity Severity)> problems);
    }
}
