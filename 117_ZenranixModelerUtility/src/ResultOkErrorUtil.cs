using System;
using System.Threading.Tasks;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public static class ResultOkErrorUtil
    { 
        /// <summary> Determine whether the provided Result object has an error. </summary>
        public static bool IsError<T, E>(this Result<T, E> result, out E errorValue)
        {
            var isError = result.IsError;
            errorValue = isError ? result.ErrorValue : default!;
            return isError;
        }

        /// <summary> Determine whether the provided Result object is Ok, giving its value. </summary>
        public static bool IsOk<T, E>(this Result<T, E> result, out T okValue)
        {
            var isOk = result.IsOk;
            okValue = isOk ? result.OkValue : default!;
            return isOk;
        }

        /// <returns> A new Result object resulting from transforming the provided Result object.
        /// The two transformation functions will be used if the Result object is respectively
        /// an Ok result and an Error result.</returns>
        public static Result<T2, E2> Map<T1, E1, T2, E2>(this Result<T1, E1> result,
            [InstantHandle] Func<T1, T2> mapOk,
            [InstantHandle] Func<E1, E2> mapErr)
        {
            // Only one of the two functions runs, depending on which case the result holds.
            return result.IsOk ? (Result<T2, E2>)NewResult.Ok(mapOk(result.OkValue)) : NewResult.Error(mapErr(result.ErrorValue));
        }

        /// <returns> A new Result object resulting from transforming the provided Result object.
        /// The provided transformation of the Ok value will only be used if the Result object is an Ok result.</returns>
        public static Result<T2, E> Map<T1, T2, E>(this Result<T1, E> result,
            [InstantHandle] Func<T1, T2> mapOk)
        {
            return result.Map(mapOk, err => err);
        }
        
        /// <returns> A new Result object resulting from transforming the provided Result object.
        /// The provided transformation of the Error value will only be used if the Result object is an Error result.</returns>
        public static Result<T, E2> MapError<T, E1, E2>(this Result<T, E1> result,
            [InstantHandle] Func<E1, E2> mapErr)
        {
            return result.Map(ok => ok, mapErr);
        }

        /// <returns> A new Result object resulting from "clearing" the provided Result object.
        /// The new result will not keep the original value.</returns>
        public static Result<Nothing, E> Map<T, E>(this Result<T, E> result)
        {
            return result.Map(_ => Nothing.Default, err => err);
        }

        /// <returns>The provided original Result object if it is an Ok result; otherwise the Result from the provided function.</returns>
        public static Result<T, E> OrElse<T, E>(this Result<T, E> result, [InstantHandle] Func<Result<T, E>> getSecond)
        {
            // getSecond is called only when the first result is an error; its result is returned
            // whatever it is, and the first error is dropped.
            return result.IsOk ? result : getSecond();
        }
        
        /// <summary>
        /// Awaits the provided result and continues it with <paramref name="nextFunction"/>.
        /// </summary>
        /// <returns>The continued result.</returns>
        /// <remarks>Not an extension: ResultOfTUtil.Then, which callers name, is the one extension of
        /// this signature, so a fluent .Then on a task is not ambiguous.</remarks>
        public static async Task<Result<U>> Then<T, U>(Task<Result<T>> resultTask, Func<T, Result<U>> nextFunction)
        {
            var result = await resultTask;
            return result.Then(nextFunction);
        }
    }
}
