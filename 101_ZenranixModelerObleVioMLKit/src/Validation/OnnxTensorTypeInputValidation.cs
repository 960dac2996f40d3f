/*
 * Runs the shared tensor-type check over a session's inputs, with warning severity, and stops
 * after the first problem.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Microsoft.ML.OnnxRuntime;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

[Service]
public class OnnxTensorTypeInputValidation : IOnnxValidation
{
    readonly OnnxTensorTypeSupportedValidation tensorTypeValidation = new();

    public bool Validate(InferenceSession session, IList<(string Message, ProblemSeverity Severity)> problems)
    {
        // Inside the shared check, an input that is not a tensor is raised to an error and makes
        // this return false.
        return tensorTypeValidation.Validate(session, problems, ModelDirection.Input, ProblemSeverity.Warning, true);
    }
}
