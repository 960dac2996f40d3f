/*
 * Supplies the current machine name from Environment.MachineName as a service.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [Service]
    public class MachineNameProvider : IMachineNameProvider
    {
        public string GetMachineName()
        {
            return Environment.MachineName;
        }
    }
}
