/*
 * Validates an ONNX model file before import in two stages: version checks through
 * IOnnxVersionValidator, then every injected IOnnxValidation run against a newly opened
 * InferenceSession. Failures go both into the shared problems list and into the import event's
 * ErrorMessage. The first warning in the list is copied to WarningMessage. The assembly-level
 * attribute names IOnnxValidation as a service interface.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MLKit.Files;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Microsoft.ML.OnnxRuntime;

[assembly: Zenranix.Modeler.Utility.ImportServiceInterfaces(typeof(Zenranix.Modeler.ObleVio.MLKit.Validation.IOnnxValidation))]

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

[Service]
public class OnnxValidator : IModelFileValidator
{
    readonly ILogger logger;
    readonly IOnnxVersionValidator versionValidator;
    private readonly List<IOnnxValidation> validations;

    public OnnxValidator(ILogManager logManager,
                         IOnnxVersionValidator versionValidator,
                         IEnumerable<IOnnxValidation> validations)
    {
        // Copied into a list once, so each Validate call runs the same validations in the same
        // order.
        this.validations = validations.ToList();
        this.versionValidator = versionValidator;
        logger = logManager.GetCurrentClassLogger();
    }

    string GetOnnxErrorMessage(string exMessage, string sourceOnnxFilePath)
    {
        return string.Format(exMessage.Contains("InvalidProtobuf")
                                 ? "ML model file ‘{0}’ wasn’t imported due to a technical issue."
                                 : "ML model file ‘{0}’ wasn’t imported due to a technical issue.",
                             sourceOnnxFilePath);
    }

    public bool Validate(string file, IList<(string Message, ProblemSeverity Severity)> problems, MLKitModelFileImportedEvent importedEvent)
    {
        // Runs first and returns early on failure, so no inference session is opened for a file
        // whose versions fail.
        bool success = versionValidator.ValidateVersions(file, importedEvent, out string message);
        if (!success)
        {
            problems.AddError(message);
            importedEvent.ErrorMessage = message;
            return false;
        }

        return ValidateOthers(file, problems, importedEvent);
    }

    private bool ValidateOthers(string file, IList<(string Message, ProblemSeverity Severity)> problems, MLKitModelFileImportedEvent importedEvent)
    {
        try
        {
            // The session is disposed when the method leaves, including when an exception is
            // thrown.
            using var session = new InferenceSession(file);

            // Uses the non-short-circuit &, so every validation runs and adds its problems even
            // after an earlier one has failed.
            bool isValid = validations.Aggregate(true, (current, validation) => current & validation.Validate(session, problems));

            if (!isValid)
            {
                // Searches the whole list, including any entries that were already there before
                // this call.
                var errorFirst =
                    problems.FirstOrDefault(p => p.Severity == ProblemSeverity.Error);

                // A missing match gives a default tuple whose Message is null, and that null is
                // how an absent error is detected.
                importedEvent.ErrorMessage = errorFirst.Message is not null
                                                 ? errorFirst.Message
                                                 : /* the validation failed but the messages cannot let us know the reason*/
                                                 "Validation failed";
            }

            var warningFirst =
                problems.FirstOrDefault(p => p.Severity == ProblemSeverity.Warning);

            if (warningFirst.Message is not null)
            {
                importedEvent.WarningMessage = warningFirst.Message;
            }

            return isValid;
        }
        catch (OnnxRuntimeException exception)
        {
            // Only OnnxRuntimeException is caught. The event keeps the exception, and the same
            // message text is stored on the event and added as an error.
            logger.Log(
                LogLevel.Error,
                string.Format("Error while parsing ONNX file: {0}", file),
                exception);
            importedEvent.ExceptionDuringImport = exception;

            var onnxErrorMessage = GetOnnxErrorMessage(exception.Message, file);

            importedEvent.ErrorMessage = onnxErrorMessage;
            problems.AddError(onnxErrorMessage);

            return false;
        }
    }
}
