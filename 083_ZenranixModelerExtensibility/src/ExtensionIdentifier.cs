namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Identifies a loaded extension in a registry: where it comes from and its key
    /// (a folder extension's directory and change key, or an add-on module's "package/extension" key).
    /// Compared by value, so it serves as a dictionary key.
    /// </summary>
    public sealed record ExtensionIdentifier(ExtensionLifecycle ExtensionLifecycle, string ExtensionKey);
}
