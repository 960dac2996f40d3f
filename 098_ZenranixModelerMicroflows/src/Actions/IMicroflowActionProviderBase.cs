using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions {
    [RegisterAll]
    public interface IMicroflowActionProviderBase {
        /// <summary>
        /// Dispatch event is action types have changed, e.g. when extensions are installed or uninstalled.
        /// </summary>
        event Action ActionTypesChanged;

        /// <summary>
        /// May change at run time, signalled by ActionTypesChanged.
        /// </summary>
        IEnumerable<IMicroflowActionType> Types { get; }
        IEnumerable<IMicroflowActionCategory> Categories { get; }
    }
}
