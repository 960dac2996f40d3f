/*
 * Variable source that can return its microflow and exposes how its result is handled.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    public interface IHandlesMicroflowResult : IVariableSource
    {
        MicroflowBase GetMicroflow();
        ResultHandling ResultHandling { get; }
    }
}
