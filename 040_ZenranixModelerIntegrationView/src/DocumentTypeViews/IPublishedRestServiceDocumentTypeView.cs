using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.View.DocumentTypeViews
{
    /// <summary>
    /// Naming support for published REST service documents.
    /// </summary>
    public interface IPublishedRestServiceDocumentTypeView
    {
        /// <summary>
        /// Gets a unique rest service name for the given folder using the suggested name.
        /// </summary>
        string GetUniqueName(IFolder folder, string suggestedName = null);
    }
}
