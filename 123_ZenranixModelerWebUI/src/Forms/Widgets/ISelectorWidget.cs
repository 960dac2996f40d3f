/*
 * Declares a source entity and a selector entity, the latter returned as a Result.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface ISelectorWidget : IDocumentObject {
        IEntity GetSourceEntity();
        Result<IEntity> GetSelectorEntity();
    }
}
