/*
 * Maps a parameter, named by a read-only ParameterName, to a settable argument expression that may
 * be null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows {
    public interface INamedParameterMapping : IDocumentObject, IUndoManagerProvider {
        string ParameterName { get; }
        MicroflowExpression? Argument { get; set; }
    }
}
