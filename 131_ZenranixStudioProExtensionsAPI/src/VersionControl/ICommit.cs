/*
 * Read-only commit details; the date is exposed as a string.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.VersionControl;

public interface ICommit
{
    string ID { get; }

    string Author { get; }

    string Date { get; }

    string Message { get; }
}
