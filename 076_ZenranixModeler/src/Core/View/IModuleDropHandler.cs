namespace Zenranix.Modeler.Core.View
{
    /// <summary>
    /// Module import entry point for a dropped file path; returns a success flag.
    /// </summary>
    public interface IModuleDropHandler
    {
        /// <summary>
        /// Starts the module import flow for the given module path
        /// </summary>
        bool ImportModule(string filePath);
    }
}
