/*
 * Bridges Result values to the user and to exceptions: a failure can be shown in an error dialog
 * resolved from ServiceLocator or rethrown, and an optional problem can become a Result.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Utility
{
    public static class ResultUtil
    {
        public static bool ShowErrorDialog(this Result result)
        {
            if (result.Failed)
            {
                // The details text is the exception's ToString, or empty when none was stored; the
                // return value tells the caller whether a failure was shown.
                ServiceLocator.Resolve<IDialogs>().Error(result.ErrorMessage, result.Exception?.ToString() ?? "");                
                return true;
            }
            return false;
        }

        public static bool ShowErrorDialog<T>(this Result<T> result)
        {
            if (result.Failed)
            {
                ServiceLocator.Resolve<IDialogs>().Error(result.ErrorMessage, result.Exception?.ToString() ?? "");
                return true;
            }
            return false;
        }

        public static void ThrowIfFailed(this Result result)
        {
            if (result.Failed)
            {
                // The stored exception is thrown when present; otherwise a plain Exception carries
                // the error message.
                throw result.Exception ?? new Exception(result.ErrorMessage);
            }
        }

        public static T ThrowIfFailed<T>(this Result<T> result)
        {
            if (result.Failed)
            {
                throw result.Exception ?? new Exception(result.ErrorMessage);
            }
            // Reached only after the failure check, so callers get the value of a successful
            // result.
            return result.Value;
        }

        public static Result ToResult(this Zenranix.Modeler.Utility.Option<ProblemDescription> problem)
        {
            // A present problem becomes a failure with its message; an absent one becomes success.
            return problem.HasValue ? Result.Failure(problem.Value.Message) : Result.Success();
        }
    }
}
