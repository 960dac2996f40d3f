using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Utility;

/// <summary>
/// Failures from a consistency-check problem: the result carries the problem's message (the
/// callers pass ProblemDescriptions entries as they are).
/// </summary>
public partial struct Result
{
    public static Result Failure(ProblemDescription problem)
    {
        return new Result(ResultStatus.Failed, problem.Message, exception: null);
    }

    public static Result<T> Failure<T>(ProblemDescription problem)
    {
        return Failure<T>(problem.Message);
    }
}
