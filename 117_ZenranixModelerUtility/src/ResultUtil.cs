/*
 * Helpers for the non-generic Result. ThrowIfFailed raises the stored exception, or an
 * UnsuccessfulException built from the message. ToResult turns no problem into success and a
 * problem into a failure carrying its Message.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility;

public static partial class ResultUtil
{
    public class UnsuccessfulException(string message)
        : Exception(message)
    {
    }

    public static void ThrowIfFailed(this Result result)
    {
        if (result.Failed)
        {
            throw result.Exception ?? new UnsuccessfulException(result.ErrorMessage);
        }
    }

    public static Result ToResult(this Option<ProblemDescription> problem)
    {
        if (!problem.HasValue)
        {
            return Result.Success();
        }

        return Result.Failure(problem.Value.Message);
    }
}
