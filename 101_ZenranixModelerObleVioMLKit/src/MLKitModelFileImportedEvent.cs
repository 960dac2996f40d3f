/*
 * Analytics event for an ML model import; it holds the import details as properties and flattens
 * them into a string dictionary for sending. Every property except EventType is marked JsonIgnore,
 * so the reported fields come from ToDictionary. The result is derived rather than stored: an
 * import counts as successful exactly when ErrorMessage is null or empty. An error message that
 * contains a file path passes through RemoveUserDetails before it is reported.
 */
namespace Zenranix.Modeler.ObleVio.MLKit;

using MoreLinq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

public class MLKitModelFileImportedEvent : IAnalyticsEvent
{
    private const string FIELD_DURATION = "duration";
    private const string FIELD_DOCUMENT_ID = "document_id";
    private const string FIELD_ERROR_MESSAGE = "error_message";
    private const string FIELD_WARNING_MESSAGE = "warning_message";
    private const string FIELD_FILE_SIZE = "file_size";
    private const string FIELD_ML_MODEL_FORMAT = "ml_model_format";
    private const string FIELD_ML_MODEL_VERSION = "ml_model_version";
    private const string FIELD_RESULT = "result";
    private const string FIELD_EXCEPTION_MESSAGE = "exception_message";
    private const string FIELD_EXCEPTION_STACKTRACE = "exception_stacktrace";
    private const string FIELD_EXCEPTION_STACKTRACE_HASH = "exception_stacktrace_hash";

    private const string NON_PARSEABLE_ERROR_MESSAGE = "Could not parse the error message";

    private const string VALUE_SUCCESS = "Success";
    private const string VALUE_FAILURE = "Failure";

    public string EventType => "MLKIT_ML_MODEL_IMPORTED";

    [JsonIgnore]
    public Guid DocumentId { get; set; }

    [JsonIgnore]
    public string? ErrorMessage { get; set; }

    [JsonIgnore]
    public string? WarningMessage { get; set; }

    [JsonIgnore]
    public Option<Exception> ExceptionDuringImport { get; set; }

    [JsonIgnore]
    public long FileSizeInBytes { get; set; }

    [JsonIgnore]
    public long ImportDurationInMilliseconds { get; set; }

    [JsonIgnore]
    public bool IsSuccessful => string.IsNullOrEmpty(ErrorMessage);

    [JsonIgnore]
    public string? MLModelFormat { get; set; }

    /// <summary>
    /// Get-only, so callers add entries to this dictionary rather than replacing it; each key maps
    /// to a version number.
    /// </summary>
    [JsonIgnore]
    public Dictionary<string, int> MLModelVersions { get; } = new Dictionary<string, int>();

    public Dictionary<string, string> ToDictionary()
    {
        // These six keys are always present; the error, warning and exception keys below are added
        // only when their values exist.
        var dict = new Dictionary<string, string>
        {
            [FIELD_DURATION] = ImportDurationInMilliseconds.ToString(),
            [FIELD_DOCUMENT_ID] = DocumentId.ToString(),
            [FIELD_FILE_SIZE] = FileSizeInBytes.ToString(),
            [FIELD_ML_MODEL_FORMAT] = MLModelFormat!,
            [FIELD_ML_MODEL_VERSION] = SerializeModelVersions(),
            [FIELD_RESULT] = IsSuccessful ? VALUE_SUCCESS : VALUE_FAILURE
        };

        if(!string.IsNullOrEmpty(ErrorMessage)) dict[FIELD_ERROR_MESSAGE] = RemoveUserDetails(ErrorMessage);
        if(!string.IsNullOrEmpty(WarningMessage)) dict[FIELD_WARNING_MESSAGE] = WarningMessage;
        // An exception adds three fields: its message, its stack trace, and a hash of that trace
        // text.
        if (ExceptionDuringImport.HasValue)
        {
            dict[FIELD_EXCEPTION_MESSAGE] = ExceptionDuringImport.Value.Message;
            var stacktrace = ExceptionDuringImport.Value.StackTrace ?? ExceptionDuringImport.ToString()!;
            dict[FIELD_EXCEPTION_STACKTRACE] = stacktrace;
            dict[FIELD_EXCEPTION_STACKTRACE_HASH] = stacktrace.GetHashCode().ToString();
        }
        return dict;
    }

    private static string RemoveUserDetails(string errorMessage)
    {
        try
        {
            // Only messages that seem to contain a Windows drive path or a macOS user folder are
            // edited; all others pass through unchanged.
            if (errorMessage.Contains(":\\") || errorMessage.Contains("/Users/"))
            {
                // Cuts the span from the first left curly quote through the next right curly
                // quote. Example: "Cannot read ‘C:\m.tflite’ now" becomes "Cannot read  now". With
                // no left quote, startIndex is -1 and Remove throws, so the catch returns the
                // fixed parse-failure text.
                var startIndex = errorMessage.IndexOf('‘');
                var endIndex = errorMessage.IndexOf('’', startIndex + 1);
                errorMessage = errorMessage.Remove(startIndex, endIndex - startIndex + 1);
            }
        }
        catch (Exception)
        {
            return NON_PARSEABLE_ERROR_MESSAGE;
        }
        return errorMessage;
    }

    private string SerializeModelVersions()
    {
        // Writes key:value pairs joined by commas in dictionary order; for example, entries a=2
        // and b=1 give "a:2,b:1".
        return string.Join(",", MLModelVersions.Keys.Select(k => $"{k}:{MLModelVersions[k]}"));
    }
}
