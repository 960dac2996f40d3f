using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Defines how to create <see cref="MicroflowAction"/> instances for a given business domain value.
    /// </summary>
    [RegisterAll]
    public interface IMicroflowActionCreator {
        /// <summary>
        /// The selection is optional and may be null.
        /// </summary>
        bool CanCreate(MicroflowBase microflowBase, object obj,
            [CanBeNull] object? selection = null);
        /// <summary>
        /// Call only when CanCreate has returned true for the same object.
        /// </summary>
        MicroflowAction CreateAction(ActionActivity container, object obj);
    }
}
