/*
 * Pairs a version element with a postfix element and keeps the text they were parsed from. Equals,
 * GetHashCode and the == and != operators look only at the two components. ToString returns the
 * stored text, so two elements that compare equal can still print differently.
 */
namespace Zenranix.Common.Versioning.Elements;

public class PostFixedVersionElement : VersionElement
{
    /// <summary>
    /// Source text that ToString returns verbatim; comparisons and hashing never use it.
    /// </summary>
    private readonly string text;

    public VersionElement VersionElement { get; }

    public VersionElement PostfixElement { get; }

    public PostFixedVersionElement(VersionElement versionElement, VersionElement postfixElement, string originalText)
    {
        VersionElement = versionElement;
        PostfixElement = postfixElement;
        text = originalText;
    }

    public static bool operator ==(VersionElement left, PostFixedVersionElement right)
    {
        // Matches only when left is itself a postfixed element, then compares each of its two
        // parts with the matching part of right using ==.
        return left is PostFixedVersionElement
        {
            PostfixElement: var postfixElement,
            VersionElement: var versionElement
        } && postfixElement == right.PostfixElement && versionElement == right.VersionElement;
    }

    public static bool operator !=(VersionElement left, PostFixedVersionElement right)
    {
        return !(left == right);
    }

    public static bool operator ==(PostFixedVersionElement left, VersionElement right)
    {
        return right is PostFixedVersionElement
        {
            PostfixElement: var postfixElement,
            VersionElement: var versionElement
        } && postfixElement == left.PostfixElement && versionElement == left.VersionElement;
    }

    public static bool operator !=(PostFixedVersionElement left, VersionElement right)
    {
        return !(left == right);
    }

    public static bool operator ==(PostFixedVersionElement left, PostFixedVersionElement right)
    {
        return left.VersionElement == right.VersionElement
               && left.PostfixElement == right.PostfixElement;
    }

    public static bool operator !=(PostFixedVersionElement left, PostFixedVersionElement right)
    {
        return !(left == right);
    }

    protected bool Equals(PostFixedVersionElement other)
    {
        // Uses the components' own Equals overrides, so a numeric part equals another numeric part
        // holding the same value.
        return VersionElement.Equals(other.VersionElement) && PostfixElement.Equals(other.PostfixElement);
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

        return obj is PostFixedVersionElement other && Equals(other);
    }

    /// <summary>
    /// Hashes the same two parts that Equals compares, so equal elements get equal hashes whatever
    /// their stored text.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(VersionElement, PostfixElement);

    public override string ToString() => text;
}
