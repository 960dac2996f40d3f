/*
 * Result holds either an ok value or an error value, depending on which private constructor ran.
 * It is built only through implicit conversions from OkResult and ErrorResult, which the NewResult
 * factories return. Nothing is the ok type for results that carry no data.
 */
using System;

namespace Zenranix.Modeler.Utility
{
    [Serializable]
    public readonly struct Result<T, E>
    {
        private Result(T _okValue)
        {
            okValue = _okValue;
            errorValue = default!;
            IsOk = true;
            IsError = false;
        }

        private Result(E _errorValue)
        {
            okValue = default!;
            errorValue = _errorValue;
            IsOk = false;
            IsError = true;
        }
        
        /// <summary>
        /// default(Result&lt;T, E&gt;) has both IsOk and IsError false, so both value accessors
        /// throw on it.
        /// </summary>
        public bool IsOk { get; }

        public bool IsError { get; }

        public T OkValue
        {
            get
            {
                if (!IsOk)
                {
                    throw new InvalidOperationException();
                }

                return okValue;
            }
        }

        public E ErrorValue
        {
            get
            {
                if (!IsError)
                {
                    throw new InvalidOperationException();
                }

                return errorValue;
            }
        }

        public static implicit operator Result<T, E>(OkResult<T> okResult)
        {
            return new Result<T, E>(okResult.Value);
        }

        public static implicit operator Result<T, E>(ErrorResult<E> errorResult)
        {
            return new Result<T, E>(errorResult.Value);
        }

        private readonly T okValue;
        private readonly E errorValue;
    }
    
    /// <summary>
    /// As a ref struct it can't be boxed, stored in a field or captured in a lambda; it lives only
    /// until it is converted to a Result.
    /// </summary>
    public readonly ref struct OkResult<T>
    {
        internal OkResult(T value)
        {
            Value = value;
        }
        public T Value { get; }
    }
    
    public readonly ref struct ErrorResult<E>
    {
        internal ErrorResult(E value)
        {
            Value = value;
        }
        public E Value { get; }
    }

    [Serializable]
    public readonly struct Nothing
    {
        public static Nothing Default => new Nothing();
    }
}
