/*
 * Declares a lookup of the DocumentOperations for one project document, the same type
 * IModelGenerator receives in lists for startup setup and placeholder replacement.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction
{
    public interface IOperationImplementations
    {
        DocumentOperations GetDocumentOperations(IDocument document);
    }
}
