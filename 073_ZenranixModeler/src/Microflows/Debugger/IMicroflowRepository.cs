/*
 * Looks up a microflow by its Guid and returns it as IMicroflowBase.
 */
using System;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal interface IMicroflowRepository
    {
        IMicroflowBase GetMicroflow(Guid guid);
    }
}
