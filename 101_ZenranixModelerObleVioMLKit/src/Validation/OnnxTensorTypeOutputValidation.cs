/*
 * Runs the shared tensor-type check over a session's outputs, with warning severity and at most
 * one message.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Microsoft.ML.OnnxRuntime;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

[Service]
public class OnnxTensorTypeOutputValidation : IOnnxValidation
{

    readonly OnnxTensorTypeSupportedValidation tensorTypeValidation = new();

    public bool Validate(InferenceSession session, IList<(string Message, ProblemSeverity Severity)> problems)
    {
        // With these arguments the shared check returns true in every case, so outputs can only
        // add a warning.
        return tensorTypeValidation.Validate(session, problems, ModelDirection.Output, ProblemSeverity.Warning, true);
    }
}
