using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
    /// <summary>
    /// Construct that enables the possibility to create custom constraints which would let 
    /// the user select which entities from the context would not like to be passed to the widget
    /// </summary>
    public interface ICanRemoveFromContext : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider,
        IHasContext
    {
        /// <summary>
        /// If this property value is false then dialog will not have option "Remove all from context"
        /// </summary>
        bool CanRemoveAllFromContext { get; }
        /// <summary>
        /// If true then all entities should be removed from the context
        /// </summary>
        bool RemoveAllFromContext { get; set; }
        /// <summary>
        /// List of entities to be removed from the context
        /// </summary>
        IList<EntityIdentifier> RemoveFromContextIds { get; }
    }
}
