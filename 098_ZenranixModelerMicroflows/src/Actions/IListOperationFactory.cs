/*
 * Reports the list operation types on offer and creates one of them for a given
 * ListOperationAction container.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions;

public interface IListOperationFactory {
    IEnumerable<Type> AvailableTypes { get; }

    ListOperation CreateListOperation(Type type, ListOperationAction container);
}
