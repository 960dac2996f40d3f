namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Loads the IDE's own extensions, for the whole session.
    /// </summary>
    public interface IIdeLevelExtensionLoader
    {
        /// <param name="extensionsRoot">The folder of the extensions' folders, beside the program.</param>
        IReadOnlyList<ExtensionLoadInfo> LoadExtensions(string extensionsRoot);
    }
}
