using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Emp = Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Lets the user pick a document or an entity of the app model for an extension, in the IDE's
    /// own selectors.
    /// </summary>
    [Utility.Service]
    public class SelectorDialogService : ISelectorDialogService
    {
        /// <summary>
        /// The IDE's document selector over the app's documents whose model class is given to
        /// extensions as TDocument (and that the options' filter takes), positioned at the options'
        /// context, with None when the options allow it and New when they can create one.
        /// </summary>
        public Task<SelectorResult<TDocument>> SelectDocumentAsync<TDocument>(DocumentSelectorDialogOptions<TDocument> options)
            where TDocument : class, Emp.IDocument
        {
            var context = (IHasContext)ExtensionModel.OriginalOf(options.Context);
            var model = ExtensionModel.ModelOf(options.Context);
            bool Offered(INamedDocument document) => ExtensionModel.ApiInterfaceOf(document.GetType()) == typeof(TDocument)
                && (options.Filter == null || options.Filter((TDocument)model.Wrap(document, typeof(TDocument))));

            var documentType = Database.TypeCache.GetAllTypes().Select(type => type.Type)
                .First(type => !type.IsAbstract && typeof(INamedDocument).IsAssignableFrom(type) && ExtensionModel.ApiInterfaceOf(type) == typeof(TDocument));
            var documentTypeView = Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().GetView(documentType);
            var initialSelection = CommonSelectors.GetInitialSelection(
                options.InitialSelection == null ? null : (IIdentifiable)ExtensionModel.OriginalOf(options.InitialSelection),
                context as IFolder ?? (context as IDocumentObject)?.GetFolderBase());
            var selected = CommonSelectors.Select<INamedDocument>("Select " + Utility.StringUtil.TitleCase(documentTypeView.Name),
                Trees.GetModuleNodes(context.GetProject(), false, Offered, ModuleCategory.SystemAndAppStoreAndUser), initialSelection, options.AllowNone,
                createElement: options.CreateElement == null ? null : pathNodes => CommonSelectors.CreateDocument(pathNodes, documentTypeView.EditNewDocument,
                    folder => options.CreateElement((Emp.IFolderBase)model.Wrap(folder, typeof(Emp.IFolderBase))) is { } created ? (INamedDocument)ExtensionModel.OriginalOf(created) : null));

            return Task.FromResult(new SelectorResult<TDocument>(!selected.HasValue, selected.HasValue ? (TDocument)model.Wrap(selected.Value, typeof(TDocument)) : null));
        }

        public Task<SelectorResult<Emp.IDocument>> SelectDocumentUntypedAsync(DocumentSelectorDialogOptions<Emp.IDocument> options) =>
            throw ExtensionServices.NoAppModel();

        public Task<SelectorResult<Emd.IEntity>> SelectEntityAsync(EntitySelectorDialogOptions options) => throw ExtensionServices.NoAppModel();
    }
}
