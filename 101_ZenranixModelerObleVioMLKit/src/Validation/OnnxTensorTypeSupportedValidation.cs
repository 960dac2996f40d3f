/*
 * Scans the input or output metadata of an ONNX inference session and records a problem for each
 * entry that is not a plain tensor, returning whether the model can still be used. The caller's
 * severity decides how each problem is recorded. Warnings leave the result true, while errors and
 * deprecations make it false. Every problem uses the same fixed message, which GetMessage builds
 * from the direction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Zenranix.Modeler.Common;
using Microsoft.ML.OnnxRuntime;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

class OnnxTensorTypeSupportedValidation
{
    // unsupported types SequenceTensor, Opaque, Map,
    public bool Validate(InferenceSession session, IList<(string Message, ProblemSeverity Severity)> problems,
                         ModelDirection direction, ProblemSeverity problemSeverity, bool onlyOneMessage)
    {
        bool valid = true;

        var metadata = direction switch
        {
            ModelDirection.Input => session.InputMetadata,
            ModelDirection.Output => session.OutputMetadata,
            _ => throw new InvalidOperationException($"Unmatched value: {direction}") // what the compiler throws for an unmatched switch on net48, which has no SwitchExpressionException
        };

        string message = GetMessage(direction);

        foreach (var model in metadata.Values)
        {
            // An entry passes only if it is a tensor and its value type is ONNX_TYPE_TENSOR, so
            // sequence and map values are flagged.
            if (!(model.IsTensor && model.OnnxValueType == OnnxValueType.ONNX_TYPE_TENSOR))
            {
                // Reassigns the parameter itself, so once a non-tensor input is found, every later
                // problem in the same scan is also recorded as an error.
                if (!model.IsTensor && direction is ModelDirection.Input)
                {
                    problemSeverity = ProblemSeverity.Error;
                }

                valid = false;

                switch (problemSeverity)
                {
                    case ProblemSeverity.Warning:
                        problems.AddWarning(message);
                        // Cancels the false set above, so a run that finds only warnings still
                        // returns true.
                        valid = true;
                        break;
                    case ProblemSeverity.Error:
                        problems.AddError(message);
                        break;
                    case ProblemSeverity.Deprecation:
                        problems.AddDeprecation(message);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(problemSeverity), problemSeverity, null);
                }

                // When onlyOneMessage is set, the scan stops at the first problem and later
                // entries are not examined.
                if (onlyOneMessage)
                {
                    break;
                }
            }
        }

        return valid;
    }

    string GetMessage(ModelDirection direction)
    {
        var initial = direction switch
        {
            ModelDirection.Input => "Input model: ",
            ModelDirection.Output => "Output model: ",
            _ => throw new InvalidOperationException($"Unmatched value: {direction}") // what the compiler throws for an unmatched switch on net48, which has no SwitchExpressionException
        };

        return new StringBuilder(initial).Append("Sequence and Map tensor types are currently not supported").ToString();
    }
}
