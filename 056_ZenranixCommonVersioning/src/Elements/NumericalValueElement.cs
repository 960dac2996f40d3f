/*
 * Wraps one numeric part of a version as a long and gives it value equality. Equals, the hash and
 * the mixed-type == and != operators all compare only Value, and ToString prints the number.
 */
namespace Zenranix.Common.Versioning.Elements;

public class NumericalValueElement : VersionElement
{
    public long Value { get; }

    public NumericalValueElement(long value)
    {
        Value = value;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is NumericalValueElement other && Equals(other);
    }

    private bool Equals(NumericalValueElement other)
    {
        return Value == other.Value;
    }

    public override int GetHashCode() => Value.GetHashCode();

    public static bool operator ==(VersionElement left, NumericalValueElement right)
    {
        // True only when left is also a numeric element with the same value, so a text element
        // reading "5" never equals numeric 5.
        return left is NumericalValueElement { Value: var value } && value == right.Value;
    }

    public static bool operator !=(VersionElement left, NumericalValueElement right)
    {
        return !(left == right);
    }

    public static bool operator ==(NumericalValueElement left, VersionElement right)
    {
        return right is NumericalValueElement { Value: var value } && value == left.Value;
    }

    public static bool operator !=(NumericalValueElement left, VersionElement right)
    {
        return !(left == right);
    }

    public override string ToString() => Value.ToString();
}
