/*
 * Tests SemanticVersion and the element Parser: how text splits into element kinds, how versions
 * sort, and how == (which compares parsed parts) differs from Equals (which compares the original
 * text).
 */
using Xunit;
using Zenranix.Common.Versioning;
using Zenranix.Common.Versioning.Elements;
using Zenranix.Common.Versioning.Parsing;

namespace Zenranix.Common.Versioning.Tests;

public class SemanticVersionTests
{
    [Fact]
    public void VersionsParsedAndOrdered()
    {
        // Numbers compare as numbers, so 9.24.0 sorts before 10.0.0. When the shared parts are
        // equal, the shorter version sorts first, so 10.0 comes before 10.0.0.
        var versions = new[] { "10.1.0", "10.0.0", "9.24.0", "10.0" }.Select(SemanticVersion.Parse).OrderBy(v => v);

        Assert.Equal(new[] { "9.24.0", "10.0", "10.0.0", "10.1.0" }, versions.Select(v => v.Version));
        Assert.True(SemanticVersion.Parse("9.24.0") < SemanticVersion.Parse("10.0.0"));
        // Any version compares as greater than null.
        Assert.Equal(1, SemanticVersion.Parse("1.0").CompareTo(null));
    }

    [Fact]
    public void ElementKindsParsedAndComparedAsTheParserDefines()
    {
        // Dots split "1.rc+7.x" into three elements. "rc+7" becomes a postfixed element: text rc
        // plus number 7.
        Assert.True(Parser.TryParse("1.rc+7.x", out var elements));
        Assert.IsType<NumericalValueElement>(elements[0]);
        var postfixed = Assert.IsType<PostFixedVersionElement>(elements[1]);
        Assert.IsType<TextValueElement>(postfixed.VersionElement);
        Assert.IsType<NumericalValueElement>(postfixed.PostfixElement);
        Assert.IsType<TextValueElement>(elements[2]);

        // A numeric part against a text part sorts by spelling.
        Assert.True(SemanticVersion.Parse("1.10") < SemanticVersion.Parse("1.a"));
        // More than one plus sign is plain text.
        Assert.True(Parser.TryParse("1+2+3", out var text));
        // The whole string stays one text element.
        Assert.IsType<TextValueElement>(Assert.Single(text));
    }

    [Fact]
    public void EqualityUsesTextWhileOperatorMatchesParts()
    {
        // The texts differ, but the numbers match once leading zeros are dropped: 02 equals 2 and
        // 3 equals 03.
        var a = SemanticVersion.Parse("1.02+3");
        var b = SemanticVersion.Parse("1.2+03");

        Assert.True(a == b);
        Assert.False(a.Equals(b));
        Assert.True(a.Equals("1.02+3"));
        // A different number of parts makes == false even when the extra part is zero.
        Assert.False(SemanticVersion.Parse("1.2") == SemanticVersion.Parse("1.2.0"));
        Assert.False(SemanticVersion.Parse("1.a") == SemanticVersion.Parse("1.2"));
    }

    [Fact]
    public void MalformedInputRejected()
    {
        // Whitespace-only input fails TryParse and sets the out value to null.
        Assert.False(SemanticVersion.TryParse("  ", out var none));
        Assert.Null(none);
        // Assert.Throws needs the exact type, so Parse must throw the base Exception, not a
        // subclass.
        Assert.Throws<Exception>(() => SemanticVersion.Parse(""));
    }
}
