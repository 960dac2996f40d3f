using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Opens the IDE's editor of a document of the app model, or of the domain model that holds an entity.
    /// </summary>
    [Service]
    public class DocumentViewService : IDocumentViewService
    {
        private readonly ITabbedEditorManager tabbedEditorManager;

        public DocumentViewService(ITabbedEditorManager tabbedEditorManager)
        {
            this.tabbedEditorManager = tabbedEditorManager;
        }

        public void EditDocument(IDocument document) => tabbedEditorManager.EditDocument((Common.IDocument)ExtensionModel.OriginalOf(document));

        public void EditDomainModel(IEntity entity) =>
            tabbedEditorManager.EditDocument(((Common.IDocumentObject<DomainModels.IDomainModel>)ExtensionModel.OriginalOf(entity)).Container);
    }
}
