/*
 * Contract for an action placed in a microflow. It is a document object with undo and context
 * access, it knows its containing activity and its microflow, and it builds expression contexts.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface IMicroflowAction: IDocumentObject, IUndoManagerProvider, IHasContext {
        /// <summary>
        /// Gets the <see cref="MicroflowObjectBase"/> that contains the current <see cref="MicroflowAction"/>.
        /// </summary>
        ActionActivity Container { get; }
        /// <summary>
        /// Variables visible to this action, exposed as an IList.
        /// </summary>
        IList<Variable> ScopeVariables { get; }
        MicroflowBase GetMicroflow();
        /// <summary>
        /// With params, a call with no arguments passes an empty array of expected types.
        /// </summary>
        IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
    }
}
