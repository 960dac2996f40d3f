/*
 * Read-only naming contract for a branch line, exposing several name and caption forms of the same
 * line.
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    public interface IRevLine
    {
        string Caption { get; }
        string Name { get; }
        string FullName { get; }
        string ShortCaption { get; }
        string WebSafeName { get; }
    }
}
