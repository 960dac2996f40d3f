namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Contract definition for a factory that constructs <see cref="ImportProjectForm" />s.
    /// </summary>
    public interface IImportProjectFormFactory
    {
        /// <summary>
        /// Creates a <see cref="ImportProjectForm" />.
        /// </summary>
        /// <param name="suggestedNewProjectName">Suggested project name.</param>
        /// <param name="isAppStoreDownload">indicate whether the project was downloaded from App Store</param>
        /// <param name="suggestToUploadToSprintr">indicate whether the form suggest you that the project can be uploaded to Sprintr</param>
        /// <returns>The <see cref="ImportProjectForm" />.</returns>
        ImportProjectForm CreateImportProjectForm(string suggestedNewProjectName, bool isAppStoreDownload, bool suggestToUploadToSprintr);
    }
}
