/*
 * Non-generic outcome value: a status that is either successful or failed, a localizable error
 * message and an optional exception. Static factories build successes and failures, and the
 * CatchExceptions overloads turn thrown exceptions into failures. And and Then skip later steps
 * after a failure and carry that failure forward, while OrElse runs a fallback only on failure.
 * WithValue and FromResultOfT convert to and from the generic Result<T>, keeping status, message
 * and exception.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility;

[DebuggerDisplay("Result [Success={" + nameof(Successful) + "}, Error={" + nameof(ErrorMessage) + "}]")]
public partial struct Result
{
    private ResultStatus Status { get; }


    public LocalizableString ErrorMessage { get; }

    [CanBeNull]
    public Exception Exception { get; private set; }

    public bool Successful => Status == ResultStatus.Successful;

    public bool Failed => Status == ResultStatus.Failed;

    internal Result(ResultStatus status, LocalizableString errorMessage, Exception exception)
    {
        Status = status;
        ErrorMessage = errorMessage;
        Exception = exception;
    }

    /// <summary>
    /// Result is a struct, so this sets Exception on the instance it is called on and returns a
    /// copy of it; callers should use the returned value.
    /// </summary>
    public Result WithException(Exception exception)
    {
        Exception = exception;
        return this;
    }

    public Result<T> WithValue<T>(T value)
    {
        // Status, message and exception are carried over unchanged, so a failure stays a failure
        // even though it now holds a value.
        return new Result<T>(Status, value, ErrorMessage, Exception);
    }

    [Pure]
    public static Result Success()
    {
        return new Result(ResultStatus.Successful, errorMessage: null, exception: null);
    }

    [Pure]
    public static Result<T> Success<T>(T value)
    {
        return new Result<T>(ResultStatus.Successful, value, errorMessage: null, exception: null);
    }

    [Pure]
    public static Result Failure(Exception exception)
    {
        // The exception's own Message becomes the error text, wrapped by Localizations.NotI18n. A
        // null exception throws NullReferenceException when Message is read.
        return new Result(ResultStatus.Failed, Localizations.NotI18n(exception.Message), exception);
    }

    [Pure]
    public static Result Failure(Exception exception, LocalizableString errorMessageFormat, params object[] args)
    {
        // Formatting happens only when arguments are given, so Failure(ex, msg) with no args keeps
        // msg exactly as written, braces included.
        var errMessage = args.Length > 0 ? errorMessageFormat.Format(args) : errorMessageFormat;

        return new Result(ResultStatus.Failed, errMessage, exception);
    }

    [Pure, StringFormatMethod("errorMessageFormat")]
    public static Result Failure(LocalizableString errorMessageFormat, params object[] args)
    {
        var errMessage = args.Length > 0 ? errorMessageFormat.Format(args) : errorMessageFormat;

        return new Result(ResultStatus.Failed, errMessage, exception: null);
    }

    [Pure, StringFormatMethod("errorMessageFormat")]
    public static Result<T> Failure<T>(LocalizableString errorMessageFormat, params object[] args)
    {
        var errMessage = args.Length > 0 ? errorMessageFormat.Format(args) : errorMessageFormat;

        return new Result<T>(ResultStatus.Failed, default(T), errMessage, exception: null);
    }

    /// <summary>
    /// Failure with typed result. Semantically equal to Failure, require for disambiguation while writing very simple code.
    /// </summary>
    [Pure, StringFormatMethod("errorMessageFormat")]
    public static Result<T> Failure<T>(Exception exception, LocalizableString errorMessageFormat, params object[] args)
    {
        var errMessage = args.Length > 0 ? errorMessageFormat.Format(args) : errorMessageFormat;

        return new Result<T>(ResultStatus.Failed, default(T), errMessage, exception);
    }

    /// <summary>
    /// Failure with typed result. Semantically equal to Failure, require for disambiguation while writing very simple code.
    /// </summary>
    [Pure]
    public static Result<T> Failure<T>(Exception exception)
    {
        return new Result<T>(ResultStatus.Failed, default(T), Localizations.NotI18n(exception.Message), exception);
    }

    [Pure]
    public static Result Conditional(bool condition, LocalizableString errorIfFalse)
    {
        return condition ? Success() : Failure(errorIfFalse);
    }

    [Pure]
    public static Result<T> Conditional<T>(bool condition, T resultIfTrue, LocalizableString errorIfFalse)
    {
        return condition
            ? Result.Success(resultIfTrue)
            : Result.Failure<T>(errorIfFalse);
    }

    [Pure]
    public static Result<T> IfNotNull<T>(T value, LocalizableString errorIfNull)
    {
        return value == null
            ? Result.Failure<T>(errorIfNull)
            : Result.Success(value);
    }

    [Pure]
    public static Result<T> Conditional<T>(bool condition, Func<T> getResultIfTrue, LocalizableString errorIfFalse)
    {
        // getResultIfTrue runs only when condition is true, so its computation is never started
        // for the failure case.
        return condition
            ? Result.Success(getResultIfTrue())
            : Result.Failure<T>(errorIfFalse);
    }

    [Pure]
    public static Result CheckIf(bool condition, [InstantHandle] Func<Result> getResult)
    {
        // Note the direction: getResult is consulted only when condition is true. A false
        // condition means there is nothing to check and yields Success.
        return condition
            ? getResult()
            : Result.Success();
    }

    [Pure]
    public static Result FromResultOfT<T>(Result<T> orig)
    {
        // The value is dropped; only status, message and exception survive.
        return new Result(
            orig.Successful ? ResultStatus.Successful : ResultStatus.Failed,
            orig.ErrorMessage,
            orig.Exception);
    }

    [Pure]
    public static Result CatchExceptions(Action action)
    {
        // Any exception from action becomes Failure(e), with the exception's message as the error
        // text. Success means action returned normally.
        try
        {
            action();
            return Success();
        }
        catch (Exception e)
        {
            return Failure(e);
        }
    }

    [Pure]
    public static async Task<Result> CatchExceptions(Func<Task> asyncAction)
    {
        // Exceptions thrown while starting asyncAction and while awaiting its task both land in
        // the catch.
        try
        {
            await asyncAction();
            return Success();
        }
        catch (Exception e)
        {
            return Failure(e);
        }
    }

    [Pure]
    public static Result<T> CatchExceptions<T>(Func<T> action)
    {
        try
        {
            return Success(action());
        }
        catch (Exception e)
        {
            return Failure<T>(exception: e);
        }
    }

    /// <summary>
    /// A Result&lt;T&gt; returned by action passes through as is, failure included; only exceptions
    /// thrown by action are converted.
    /// </summary>
    [Pure]
    public static Result<T> CatchExceptions<T>(Func<Result<T>> action)
    {
        try
        {
            return action();
        }
        catch (Exception e)
        {
            return Failure<T>(exception: e);
        }
    }

    /// <summary>
    /// Pass on a new result if <see cref="Failed"/> is false, pass on the original result otherwise (sequence the results).
    /// </summary>
    public Result And(Func<Result> getSecond)
    {
        // getSecond is invoked only if this result has not failed. For example, Failure(x).And(()
        // => Step()) never runs Step and returns Failure(x).
        return Failed
            ? this
            : getSecond();
    }

    public Result And(Result second)
    {
        return Failed
            ? this
            : second;
    }

    public Result<T> And<T>(Result<T> second)
    {
        // A failure is re-wrapped as Result<T> with the same exception and message. No args are
        // passed, so the message is not reformatted.
        return Failed
            ? Failure<T>(this.Exception, this.ErrorMessage)
            : second;
    }

    /// <summary>
    /// Pass on a new result if <see cref="Failed"/> is true, pass on the original result otherwise (sequence the results).
    /// </summary>
    public Result OrElse([InstantHandle] Func<Result> getSecond)
    {
        // The fallback is evaluated only on failure, and its result replaces this one entirely,
        // message included.
        return Successful
            ? this
            : getSecond();
    }

    public override string ToString()
    {
        return Successful
            ? "Success"
            : $"Failure({ErrorMessage})";
    }

    /// <summary>
    /// Pass on the combined original result if it's a failure, or the new result otherwise (sequence the results).
    /// </summary>
    public Result<T> Then<T>(Func<Result<T>> action)
    {
        // action runs only after success. A failure skips it and is re-typed as Result<T> with a
        // default value.
        return Successful
            ? action()
            : Failure<T>(this.Exception, this.ErrorMessage);
    }
}
