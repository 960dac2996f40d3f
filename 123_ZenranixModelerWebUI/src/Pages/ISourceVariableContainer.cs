using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Pages
{
    public interface ISourceVariableContainer : IPageVariableContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, ModelSDK.Structures.IElement, IPostprocess, IPostInsert
    {
        PageVariable? SourceVariableStorage { get; set; }
        /// <summary>
        /// This differs from SourceVariableStorage, which holds the stored value; both can be null.
        /// </summary>
        PageVariable? SourceVariable { get; set; }
        [CanBeNull]
        IPath? SelectedPath { get; }
        /// <summary>
        /// Whether the container needs a selected path before a default variable applies (most
        /// do; the delete action does not).
        /// </summary>
        bool RequiresPath { get; }
    }
}
