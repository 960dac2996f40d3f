using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Entry points for building options; Some rejects null, From maps null to an empty option.
    /// </summary>
    public static class Option
    {
        public static Option<T> Some<T>([NotNull] T value) => new(value);

        public static NoneOption None { get; }
        
        public static Option<T> From<T>(T value)
        {
            // Null maps to the empty option instead of throwing, unlike Some.
            return value == null ? None : Some(value);
        }

        public static Option<T> New<T>([NotNull] T value) => Some(value);

        public static Option<T> Empty<T>() => None;

        /// <summary>
        /// The value when the condition holds, else the empty option.
        /// </summary>
        public static Option<T> When<T>(bool condition, T value) => condition ? From(value) : None;

        public static Option<T> Conditionally<T>(bool condition, T value) => When(condition, value);

        public static Option<U> Map<T, U>(Option<T> option, Func<T, U> map) => option.Select(map);
    }

    /// <summary>
    /// A value that is either present and non-null or absent; default(Option&lt;T&gt;) is the
    /// absent state.
    /// </summary>
    [Serializable]
    public readonly struct Option<T>
    {
        private readonly T value;

        internal Option([NotNull] T value)
        {
            // A present option never holds null, which lets Value be marked NotNull.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            HasValue = true;
            this.value = value;
        }

        public bool HasValue { get; }

        /// <summary>
        /// The absent option, for callers that name the type: Option&lt;string&gt;.None.
        /// </summary>
        public static Option<T> None => default;

        [NotNull]
        public T Value
        {
            get
            {
                if (!HasValue)
                {
                    throw new InvalidOperationException("Option does not have a value");
                }

                return value;
            }
        }

        /// <summary>
        /// The value as a U when it is one, else the empty option: OfType of a sequence for one
        /// value.
        /// </summary>
        public Option<U> OfType<U>() => HasValue && value is U typed ? new Option<U>(typed) : default;

        public override string ToString()
        {
            return !HasValue 
                ? $"Option: None" 
                : $"Option: Value={Value}";
        }
        
        /// <summary>
        /// Null converts to the absent option instead of throwing, so returning a possibly-null T
        /// is allowed.
        /// </summary>
        public static implicit operator Option<T>(T value) => value == null ? default : new Option<T>(value);

        /// <summary>
        /// Lets the non-generic None convert to an empty option of any T.
        /// </summary>
        public static implicit operator Option<T>(NoneOption a) => default;

        /// <summary>
        /// Two options are equal when both are absent or both hold equal values; a null operand
        /// converts to the absent option.
        /// </summary>
        public static bool operator ==(Option<T> left, Option<T> right) => left.Equals(right);

        public static bool operator !=(Option<T> left, Option<T> right) => !left.Equals(right);

        public override bool Equals(object obj) =>
            obj is Option<T> other && HasValue == other.HasValue && EqualityComparer<T>.Default.Equals(value, other.value);

        public override int GetHashCode() => HasValue ? EqualityComparer<T>.Default.GetHashCode(value) : 0;
    }
}
