/*
 * Declares a document object that holds an attribute path, gives the entity it starts from,
 * describes the path as text and tells whether it uses the context entity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Common {
    public interface IHaveAttributePath
        : IAttributePathContainer, IDocumentObject {
        IEntity GetSourceEntity();

        string AttributePathDescription { get; }

        bool UsesContextEntity { get; }
    }
}
