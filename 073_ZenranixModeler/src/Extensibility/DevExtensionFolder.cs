/*
 * Holds an immutable record pairing an extension name with its folder path, compared by value.
 */
namespace Zenranix.Modeler.Extensibility
{

    public record DevExtensionFolder(string ExtensionName, string Path);
}
