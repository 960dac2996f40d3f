/*
 * Abstract base for each parsed dot-separated version segment.
 */
namespace Zenranix.Common.Versioning.Elements;

public abstract class VersionElement
{
    protected VersionElement() { }
}
