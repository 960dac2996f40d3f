/*
 * Represents a version string parsed into a list of elements, which drives ordering. Parse and
 * TryParse pass the string to Parser.TryParse and keep both the string and its elements. Equals
 * and GetHashCode use only the stored string, while == falls back to element-wise Equals when the
 * strings differ. CompareTo and the relational operators walk the two element lists.
 */
using Zenranix.Common.Versioning.Elements;
using Zenranix.Common.Versioning.Parsing;

namespace Zenranix.Common.Versioning;

public class SemanticVersion : IComparable<SemanticVersion>
{
    private readonly List<VersionElement> _elements;

    public string Version { get; }

    public static SemanticVersion Parse(string versionExpression)
    {
        if (!TryParse(versionExpression, out var semanticVersion))
        {
            // Failure raises a plain Exception; callers who want no throw use TryParse instead.
            throw new Exception("Could not parse semantic version expression");
        }

        return semanticVersion;
    }

    public static bool TryParse(string versionString, out SemanticVersion? semanticVersion)
    {
        semanticVersion = null;
        // On failure the out value stays null and no instance is created.
        if (!Parser.TryParse(versionString, out var elements))
        {
            return false;
        }

        semanticVersion = new SemanticVersion(versionString, elements);
        return true;
    }

    private SemanticVersion(string version, List<VersionElement> elements)
    {
        _elements = elements;
        Version = version;
    }

    public override bool Equals(object? obj)
    {
        if (obj is string s)
        {
            // A string argument equals this version only when it matches the stored text exactly,
            // character by character.
            return Version.Equals(s, StringComparison.Ordinal);
        }

        return obj is SemanticVersion semVer && Equals(semVer);
    }

    public bool Equals(SemanticVersion other)
    {
        return other.Version.Equals(Version, StringComparison.Ordinal);
    }

    public override int GetHashCode() => Version.GetHashCode();

    public int CompareTo(SemanticVersion? value)
    {
        if (value is null)
        {
            return 1;
        }

        // Example: 1.10 against 1.9 compares 10 with 9 as numbers and returns a positive result,
        // although ordinal text order would put "10" first.
        var length = _elements.Count;
        var otherLength = value._elements.Count;
        var compareLength = Math.Min(length, otherLength);
        for (var i = 0; i < compareLength; i++)
        {
            var element = _elements[i];
            var otherElement = value._elements[i];
            // Only a pair of numeric elements compares by value; any other pair compares the
            // ToString output ordinally, so text sorts by character code.
            var result =
                element is NumericalValueElement n && otherElement is NumericalValueElement on
                    ? n.Value.CompareTo(on.Value)
                    : string.Compare(element.ToString(), otherElement.ToString(), StringComparison.Ordinal);
            if (result != 0)
            {
                return result;
            }
        }

        // When the common prefix is equal, the longer list is greater, so elements [1,2] against
        // [1,2,0] give a negative result.
        return length.CompareTo(otherLength);
    }

    public static bool operator ==(SemanticVersion? left, SemanticVersion? right)
    {
        // Two nulls are equal; a single null is unequal to any version.
        if (left is null || right is null)
        {
            return left is null && right is null;
        }

        if (left.Version.Equals(right.Version, StringComparison.Ordinal))
        {
            return true;
        }

        // Different strings may still parse to equal elements, so lists of the same length are
        // checked pair by pair.
        if (left._elements.Count != right._elements.Count)
        {
            return false;
        }

        for (int i = 0; i < left._elements.Count; i++)
        {
            var leftElement = left._elements[i];
            var rightElement = right._elements[i];
            if (!leftElement.Equals(rightElement))
            {
                return false;
            }
        }

        return true;
    }

    public static bool operator !=(SemanticVersion? left, SemanticVersion? right)
    {
        return !(left == right);
    }

    public static bool operator <(SemanticVersion left, SemanticVersion right)
    {
        return left.CompareTo(right) < 0;
    }

    public static bool operator >(SemanticVersion left, SemanticVersion right)
    {
        return left.CompareTo(right) > 0;
    }

    public static bool operator <=(SemanticVersion left, SemanticVersion right)
    {
        return left.CompareTo(right) <= 0;
    }

    public static bool operator >=(SemanticVersion left, SemanticVersion right)
    {
        return left.CompareTo(right) >= 0;
    }
}
