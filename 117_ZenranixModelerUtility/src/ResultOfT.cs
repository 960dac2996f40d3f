/*
 * Generic counterpart of Result that also carries a Value, which is default(T) in the failures the
 * factories create. The Then overloads, sync and async, run the next step on Value only after
 * success; otherwise they re-type the failure, keeping its exception and message. ResultOfTUtil
 * adds throwing, LINQ query support, Option conversion, logging, fallbacks and a search helper on
 * top.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility;

[DebuggerDisplay("Result [Success={" + nameof(Successful) + "}, Error={" + nameof(ErrorMessage) + "}]")]
public partial struct Result<T> : IResult<T>
{
    private ResultStatus Status { get; }

    public T Value { get; }

    public LocalizableString ErrorMessage { get; }

    [CanBeNull]
    public Exception Exception { get; private set; }

    public bool Successful => Status == ResultStatus.Successful;

    public bool Failed => Status == ResultStatus.Failed;

    internal Result(ResultStatus status, T value, LocalizableString errorMessage, Exception exception)
    {
        Status = status;
        Value = value;
        ErrorMessage = errorMessage;
        Exception = exception;
    }
    /// <summary>
    /// As in Result, the struct is changed in place and a copy is returned.
    /// </summary>
    public Result<T> WithException(Exception exception)
    {
        Exception = exception;
        return this;
    }

    public Result WithoutValue()
    {
        return new Result(Status, ErrorMessage, Exception);
    }

    public Result Then(Action<T> nextResultFunc)
    {
        if (Failed)
        {
            return Result.Failure(this.Exception, this.ErrorMessage);
        }

        // Runs only after success. Whatever the action throws propagates rather than becoming a
        // failure.
        nextResultFunc(Value);
        return Result.Success();
    }

    public Result<TNext> Then<TNext>(Func<T, Result<TNext>> nextResultFunc)
    {
        return Successful
            ? nextResultFunc(Value)
            : Result.Failure<TNext>(this.Exception, this.ErrorMessage);
    }

    public Result<TNext> Then<TNext>(Func<T, TNext> nextResultFunc)
    {
        // The plain TNext from nextResultFunc becomes a success through the implicit conversion
        // below, even when it is null.
        return Successful
            ? nextResultFunc(Value)
            : Result.Failure<TNext>(this.Exception, this.ErrorMessage);
    }

    public async Task<Result<TNext>> Then<TNext>(Func<T, Task<TNext>> nextResultAsyncFunc)
    {
        // On failure nothing is awaited, and the failure is wrapped in the returned task.
        return Successful
            ? await nextResultAsyncFunc(Value)
            : Result.Failure<TNext>(this.Exception, this.ErrorMessage);
    }

    public async Task<Result<TNext>> Then<TNext>(Func<T, Task<Result<TNext>>> nextResultAsyncFunc)
    {
        return Successful
            ? await nextResultAsyncFunc(Value)
            : Result.Failure<TNext>(this.Exception, this.ErrorMessage);
    }

    public Result Then(Func<T, Result> nextResultFunc)
    {
        return Successful
            ? nextResultFunc(Value)
            : Result.Failure(this.Exception, this.ErrorMessage);
    }

    public bool Exists(Func<T, bool> predicate)
    {
        // False for every failure, without calling predicate.
        return Successful && predicate(Value);
    }

    public static implicit operator Result<T>(T value)
    {
        // Lets a bare T be returned where Result<T> is expected. Every such value, null included,
        // counts as success.
        return Result.Success(value);
    }

    public static implicit operator Result(Result<T> withValue)
    {
        return Result.FromResultOfT(withValue);
    }

    public override string ToString()
    {
        return Successful
            ? $"Success({Value})"
            : $"Failure({ErrorMessage})";
    }
}

public static class ResultOfTUtil
{
    public static T ThrowIfFailed<T>(this Result<T> result)
    {
        if (result.Failed)
        {
            // Prefers the stored exception; without one, it throws an UnsuccessfulException built
            // from the error message.
            throw result.Exception ?? new ResultUtil.UnsuccessfulException(result.ErrorMessage);
        }

        return result.Value;
    }

    public static async Task<Result<U>> Then<T, U>(this Task<Result<T>> resultTask, Func<T, Result<U>> nextFunction)
    {
        var original = await resultTask;
        return original.Then(nextFunction);
    }

    public static async Task<Result<U>> Then<T, U>(this Task<Result<T>> resultTask, Func<T, U> nextFunction)
    {
        var original = await resultTask;
        return original.Then(nextFunction);
    }

    public static Result<U> SelectMany<T1, T2, U>(this Result<T1> source, Func<T1, Result<T2>> trySecond, Func<T1, T2, U> resultSelector)
    {
        // Enables query syntax, for example from a in r1 from b in Next(a) select a + b. A failure
        // in r1 skips Next, and a failure from Next skips the selector.
        return source.Then(
            firstSuccess => trySecond(firstSuccess)
                .Then(secondSuccess => resultSelector(firstSuccess, secondSuccess)));
    }

    public static Result<U> Select<T1, U>(this Result<T1> source, Func<T1, U> func)
    {
        return source.Then(func);
    }

    public static Option<U> ToOption<U>(this Result<U> result)
    {
        if (!result.Successful)
        {
            // The error message and exception are discarded.
            return Option.None;
        }

        return Option.Some(result.Value);
    }

    public static void LogFailure<T>(this Result<T> result, ILogger logger)
    {
        if (result.Failed)
        {
            // Logs the message's OriginalValue together with the exception, which may be null.
            logger.ErrorException(result.ErrorMessage.OriginalValue, result.Exception);
        }
    }

    public static T ValueOrElse<T>(this Result<T> result, Func<T> getElse)
    {
        if (!result.Successful)
        {
            // getElse runs only on failure.
            return getElse();
        }

        return result.Value;
    }

    public static Result<T> FirstOrFailure<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, LocalizableString? messageIfNotFound) where T : class
    {
        var result = enumerable.FirstOrDefault(predicate);
        // FirstOrDefault gives null both when nothing matches and when the matching element is
        // null, and both cases become a failure. A null messageIfNotFound falls back to the fixed
        // English text.
        return result != null
            ? result
            : Result.Failure<T>(messageIfNotFound ?? "No matching item found");
    }
}
