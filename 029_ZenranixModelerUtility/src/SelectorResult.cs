/*
 * A three-way outcome of a selection: Some carries a non-null value, None means the selection
 * finished with nothing chosen, and Cancel means it was abandoned. The static SelectorResult class
 * builds the variants, and New turns a null value into None so Some never holds null.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public static class SelectorResult
    {
        public static SelectorResult<T> New<T>(T value)
            where T : class
        {
            // The cast gives both branches of the conditional the common base type.
            return value == null ? None<T>() : (SelectorResult<T>)new SelectorResult<T>.Some(value);
        }

        public static SelectorResult<T> None<T>()
            where T : class
        {
            return new SelectorResult<T>.None();
        }

        public static SelectorResult<T> Cancel<T>()
            where T : class
        {
            return new SelectorResult<T>.Cancel();
        }
    }

    public abstract class SelectorResult<T>
      where T : class
    {
        protected SelectorResult()
        {
        }

        public sealed class Some : SelectorResult<T>
        {
            public Some([NotNull] T value)
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                Value = value;
            }

            public override bool HasValue => true;

            public override T Value { get; }
        }

        public sealed class None : SelectorResult<T>
        {
            /// <summary>
            /// HasValue is true here as for Some, with a null Value; only Cancel reports false.
            /// </summary>
            public override bool HasValue => true;

            public override T Value => null;
        }

        public sealed class Cancel : SelectorResult<T>
        {
            public override bool HasValue => false;

            /// <summary>
            /// Reading Value on Cancel throws, so callers check HasValue first.
            /// </summary>
            public override T Value => throw new InvalidOperationException("Variant does not have a value");
        }

        public abstract bool HasValue { get; }

        [CanBeNull]
        public abstract T Value { get; }
    }
}
