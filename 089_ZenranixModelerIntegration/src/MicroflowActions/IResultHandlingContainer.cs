/*
 * Marks a microflow action that exposes a result handling configuration.
 */
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    public interface IResultHandlingContainer : IMicroflowAction
    {
        ResultHandlingConfig ResultHandlingConfig { get; }
    }
}
