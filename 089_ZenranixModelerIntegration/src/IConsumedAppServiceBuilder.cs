using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Turns a chosen application service source into a consumed service document inside a project
    /// folder.
    /// </summary>
    public interface IConsumedAppServiceBuilder
    {
        /// <summary>
        /// Imports an application service into the current project and returns the result.
        /// </summary>
        /// <param name="folder">The folder to import to.</param>
        /// <param name="suggestedName">The name to suggest to the user to create the imported service.</param>
        /// <param name="appServiceSource">The AppServiceSource that was used to select the imported service.</param>
        /// <param name="source">If the import comes from a file, local path to the uploaded file, otherwise null.</param>
        /// <returns>The imported service.</returns>
        ConsumedAppService ImportAppService(IFolder folder, string suggestedName, AppServiceSource appServiceSource, string source);
    }
}
