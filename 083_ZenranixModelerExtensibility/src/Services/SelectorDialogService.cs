using System.Threading.Tasks;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Emp = Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Lets the user pick a document or an entity of the app model for an extension; the choices
    /// come from the app model, which the IDE does not give extensions yet.
    /// </summary>
    [Utility.Service]
    public class SelectorDialogService : ISelectorDialogService
    {
        public Task<SelectorResult<TDocument>> SelectDocumentAsync<TDocument>(DocumentSelectorDialogOptions<TDocument> options)
            where TDocument : class, Emp.IDocument => throw ExtensionServices.NoAppModel();

        public Task<SelectorResult<Emp.IDocument>> SelectDocumentUntypedAsync(DocumentSelectorDialogOptions<Emp.IDocument> options) =>
            throw ExtensionServices.NoAppModel();

        public Task<SelectorResult<Emd.IEntity>> SelectEntityAsync(EntitySelectorDialogOptions options) => throw ExtensionServices.NoAppModel();
    }
}
