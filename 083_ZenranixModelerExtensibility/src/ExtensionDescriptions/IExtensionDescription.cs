/*
 * Describes an extension: name, source, version, identifier, lifecycle, and whether it is
 * project-specific or a development extension.
 */
namespace Zenranix.Modeler.Extensibility.ExtensionDescriptions;

public interface IExtensionDescription
{
    string ExtensionName { get; }
    string SourceName { get; }
    string Version { get; }

    ExtensionLifecycle ExtensionLifecycle { get; }

    bool IsProjectSpecific();
    bool IsDevExtension();

    string ExtensionIdentifier { get; }
}
