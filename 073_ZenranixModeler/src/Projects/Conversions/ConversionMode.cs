namespace Zenranix.Modeler.Projects.Conversions
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// ModelOnly leaves files on disk untouched; ModelAndFileSystem changes them as well.
    /// </summary>
    public enum ConversionMode
    {
        /// <summary>
        /// Only changes model.
        /// </summary>
        ModelOnly,

        /// <summary>
        /// Changes model and file system.
        /// </summary>
        ModelAndFileSystem
    }
}
