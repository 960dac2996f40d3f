/*
 * Exposes action categories and action types, either all of them or those of one named category.
 * It also carries a parameterless ActionTypesChanged event.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface IMicroflowActionManager {
        event Action ActionTypesChanged;
        IEnumerable<IMicroflowActionCategory> GetCategories();
        IEnumerable<IMicroflowActionType> GetTypes(string categoryName);
        IEnumerable<IMicroflowActionType> GetTypes();
    }
}
