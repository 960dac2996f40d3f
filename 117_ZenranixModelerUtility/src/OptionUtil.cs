/*
 * Extension methods that read, transform and build Option<T> values: mapping and filtering,
 * fallback values, running an action, and converting between options and sequences. Each one
 * checks HasValue before reading Value, so none of them reaches the exception Value throws on an
 * empty option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public static class OptionUtil
    {
        /// <summary>
        /// The mapped result converts implicitly to Option&lt;U&gt;, so a null result becomes the
        /// empty option instead of throwing.
        /// </summary>
        public static Option<U> Select<T, U>(this Option<T> option, [InstantHandle] Func<T, U> predicate) => !option.HasValue ? new Option<U>() : predicate(option.Value);

        public static T ValueOrDefault<T>(this Option<T> option)
        {
            if (!option.HasValue)
            {
                return default!;
            }

            return option.Value;
        }

        /// <summary>
        /// The fallback function runs only when the option is empty.
        /// </summary>
        public static T ValueOrElse<T>(this Option<T> option, [InstantHandle] Func<T> elseValue)
        {
            if (!option.HasValue)
            {
                return elseValue();
            }

            return option.Value;
        }

        public static T ValueOrElse<T>(this Option<T> option, T elseValue)
        {
            return option.HasValue ? option.Value : elseValue;
        }

        /// <summary>
        /// True when the option holds a value equal to the given one.
        /// </summary>
        public static bool Contains<T>(this Option<T> option, T value)
        {
            return option.HasValue && EqualityComparer<T>.Default.Equals(option.Value, value);
        }

        /// <summary>
        /// Yields one element or none, which lets LINQ treat options as sequences; Values flattens
        /// a sequence of options through it.
        /// </summary>
        public static IEnumerable<T> AsEnumerable<T>(this Option<T> option)
        {
            if (option.HasValue)
            {
                yield return option.Value;
            }
        }

        public static void Do<T>(this Option<T> option, [NotNull][InstantHandle] Action<T> action)
        {
            if (option.HasValue)
            {
                action(option.Value);
            }
        }

        public static IEnumerable<T> Values<T>(this IEnumerable<Option<T>> enumerable) => enumerable.SelectMany(option => option.AsEnumerable());

        public static bool IsNone<T>(this Option<T> option) => !option.HasValue;

        /// <summary>
        /// Whether the option has a value that satisfies the predicate.
        /// </summary>
        public static bool Exists<T>(this Option<T> option, [InstantHandle] Func<T, bool> predicate) => option.HasValue && predicate(option.Value);

        /// <summary>
        /// When the option is empty, value is set to default(T) and the result is false.
        /// </summary>
        public static bool TryGetValue<T>(this Option<T> option, out T value)
        {
            value = option.HasValue ? option.Value : default;
            return option.HasValue;
        }

        /// <summary>
        /// Only the first element is examined, so a null first item gives the empty option even
        /// when later items exist: [null, "a"] gives none.
        /// </summary>
        public static Option<T> FirstOrNone<T>(this IEnumerable<T> enumerable)
        {
            foreach (var item in enumerable)
                return Option.From(item);
            return Option.None;
        }

        /// <summary>
        /// The first match is taken, and a null match gives the empty option.
        /// </summary>
        public static Option<T> FirstOrNone<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) => enumerable.Where(predicate).FirstOrNone();

        /// <summary>
        /// The same option comes back unchanged when the predicate holds.
        /// </summary>
        public static Option<T> Where<T>(this Option<T> option, [InstantHandle] Func<T, bool> predicate) => option.HasValue && predicate(option.Value) ? option : new Option<T>();

        /// <summary>
        /// The present value mapped through the function, else default(U).
        /// </summary>
        public static U SelectOrDefault<T, U>(this Option<T> option, [InstantHandle] Func<T, U> select) => option.HasValue ? select(option.Value) : default;

        /// <summary>
        /// Exactly one of the two functions runs.
        /// </summary>
        public static U Fold<T, U>(this Option<T> option, [InstantHandle] Func<T, U> some, [InstantHandle] Func<U> none) => option.HasValue ? some(option.Value) : none();
    }
}
