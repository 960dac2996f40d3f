/*
 * Holds one textual part of a version and gives it value equality. Equals, hashing and the
 * mixed-type operators all compare Value, and ToString returns it unchanged.
 */
namespace Zenranix.Common.Versioning.Elements;

public class TextValueElement : VersionElement
{
    public string Value { get; }

    public TextValueElement(string value)
    {
        Value = value;
    }

    public static bool operator ==(VersionElement left, TextValueElement right)
    {
        // String == is ordinal and case-sensitive, so "Beta" and "beta" differ, and a numeric
        // element never matches.
        return left is TextValueElement { Value: var value } && value == right.Value;
    }

    public static bool operator !=(VersionElement left, TextValueElement right)
    {
        return !(left == right);
    }

    public static bool operator ==(TextValueElement left, VersionElement right)
    {
        return right is TextValueElement { Value: var value } && value == left.Value;
    }

    public static bool operator !=(TextValueElement left, VersionElement right)
    {
        return !(left == right);
    }

    private bool Equals(TextValueElement other)
    {
        return Value == other.Value;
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

        return obj is TextValueElement other && Equals(other);
    }

    /// <summary>
    /// Hashes the string alone, which fits the Value comparison done by Equals.
    /// </summary>
    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value;
}
