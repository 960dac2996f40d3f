/*
 * Declares a document object that supplies an attribute path configuration and the entity that
 * forms its context.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Forms.Common {
    public interface IAttributePathContextProvider
        : IDocumentObject
    {
        IAttributePathConfig AttributePathConfig { get; }
        IEntity ContextEntity { get; }
    }
}
