/*
 * Tests whether an arbitrary object can become a MicroflowAction for a microflow, and builds one.
 * The selection argument may be null.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions;

public interface IMicroflowActionCreatorManager
{
    bool CanCreateAction(object obj, MicroflowBase microflowBase, [CanBeNull] object? selection);
    MicroflowAction CreateAction(object obj, ActionActivity container, [CanBeNull] object? selection);
}
