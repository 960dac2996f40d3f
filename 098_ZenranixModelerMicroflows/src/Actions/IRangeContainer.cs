/*
 * A document object that builds expression contexts and reports two independent flags: whether an
 * offset is used and whether a limit is used.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface IRangeContainer : IDocumentObject, IUndoManagerProvider, IHasContext {
        IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
        bool UseOffset { get; }
        bool UseLimit { get; }
    }
}
