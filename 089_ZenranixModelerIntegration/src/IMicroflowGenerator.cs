/*
 * Single-method contract that returns a generated Microflow.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
    public interface IMicroflowGenerator
    {
        Microflow Generate();
    }
}
