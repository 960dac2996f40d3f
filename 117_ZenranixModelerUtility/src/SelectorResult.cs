/*
 * Three-way result of a selector. Some holds a non-null value, None reports HasValue true with a
 * null Value, and Cancel reports HasValue false and throws on Value. The static factory class maps
 * a nullable reference or an Option onto these variants.
 */
#nullable disable

using Zenranix.Common;

namespace Zenranix.Modeler.Utility;

public static class SelectorResult
{
    public static SelectorResult<T> New<T>(T value) where T : class
    {
        // A null value becomes None, never Some, because Some rejects null.
        return value == null
            ? None<T>()
            : new SelectorResult<T>.Some(value);
    }

    public static SelectorResult<T> From<T>(Option<T> value) where T : class
    {
        // An empty Option also maps to None; Cancel is only produced by Cancel<T>().
        return value.HasValue
            ? new SelectorResult<T>.Some(value.Value)
            : None<T>();
    }

    public static SelectorResult<T> None<T>() where T : class
    {
        return new SelectorResult<T>.None();
    }

    public static SelectorResult<T> Cancel<T>() where T : class
    {
        return new SelectorResult<T>.Cancel();
    }
}

/// <summary>
/// Return value of the selector control.
/// </summary>
public abstract class SelectorResult<T> where T : class
{
    public sealed class Some : SelectorResult<T>
    {
        public Some([NotNull] T value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            Value = value;
        }

        public override bool HasValue => true;

        public sealed override T Value { get; }
    }

    public sealed class None : SelectorResult<T>
    {
        public override bool HasValue => true;

        public override T Value => null;
    }

    public sealed class Cancel : SelectorResult<T>
    {
        public override bool HasValue => false;

        /// <summary>
        /// Callers must check HasValue first, because reading Value on Cancel throws.
        /// </summary>
        public override T Value => throw new InvalidOperationException("Variant does not have a value");
    }

    protected SelectorResult()
    {
    }

    public abstract bool HasValue { get; }

    [CanBeNull]
    public abstract T Value { get; }
}
