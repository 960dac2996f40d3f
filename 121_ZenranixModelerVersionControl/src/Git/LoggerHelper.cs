/*
 * Extension helpers time a function or action with a caller-supplied stopwatch and write a debug
 * log line when it finishes. An exception is caught and logged with the elapsed time, then
 * reported as an error result or as false rather than thrown. LogResult logs a result's success
 * flag and any error message, then returns the same result for chaining.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git;

public static class LoggerHelper
{
    public static Result<Nothing, VersionControlError> ExecuteWithTimingLogging(this Func<Result<Nothing, VersionControlError>> func,
        Stopwatch stopwatch, ILogger logger, string message)
    {
        // Start resumes rather than resets; because each call ends by restarting the stopwatch, a
        // shared stopwatch is still running at the next call, and that measurement also includes
        // the time in between.
        stopwatch.Start();
        try
        {
            var result = func.Invoke();
            LogAndResetStopwatch(stopwatch, logger, message);
            return result;
        }
        catch (Exception e)
        {
            LogAndResetStopwatch(stopwatch, logger, message, "exception", e);
            return NewResult.Error(new VersionControlError(e));
        }
    }

    public static bool ExecuteWithTimingLogging(this Action action, Stopwatch stopwatch, ILogger logger, string message)
    {
        stopwatch.Start();
        try
        {
            action.Invoke();
            LogAndResetStopwatch(stopwatch, logger, message);
            return true;
        }
        catch (Exception e)
        {
            LogAndResetStopwatch(stopwatch, logger, message, "exception", e);
            return false;
        }
    }


    public static Result<Nothing, VersionControlError> LogResult(this Result<Nothing, VersionControlError> result, ILogger logger, string actionTitle)
    {
        logger.Log(LogLevel.Debug,
            $"Result of '{actionTitle}': IsOk - {result.IsOk}{(result.IsError ? result.ErrorValue.ErrorMessage : "")}");
        return result;
    }

    private static void LogAndResetStopwatch(Stopwatch stopwatch, ILogger logger, string message,
        string additionalInfo = "", Exception? e = null)
    {
        stopwatch.Stop();
        // The "c" format prints the constant TimeSpan form, giving lines like "Fetch - done in
        // 00:00:01.2500000 with exception".
        logger.Log(LogLevel.Debug, $"{message} - done in {stopwatch.Elapsed:c}{(string.IsNullOrWhiteSpace(additionalInfo) ? "" : " with " + additionalInfo)}", e);
        stopwatch.Restart();
    }
}
