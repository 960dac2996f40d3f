/*
 * Lets a microflow action expose its ResultHandlingConfig on top of IMicroflowAction.
 */
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings
{
    public interface IResultHandlingContainer : IMicroflowAction
    {
        ResultHandlingConfig ResultHandlingConfig { get; }
    }
}
