using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows;

//interface for building expression context used to autocomplete message templates
public interface ITemplateContainer : IDocumentObject, IUndoManagerProvider {
    /// <summary>
    /// The expected types limit which values autocomplete offers.
    /// </summary>
    IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
}
