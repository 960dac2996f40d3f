namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Representing a project on Sprintr.
    /// </summary>
    public interface ISprintrProject
    {
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Gets the ID of the project.
        /// </summary>
        string ProjectID { get; }

        /// <summary>
        /// Gets the logo for the project.
        /// </summary>
        string Base64Image { get; }
    }
}
