/*
 * Supplies the machine name, either as-is or limited to valid ASCII characters.
 */
using Zenranix.Modeler.Utility;
using System.Security.Cryptography;

namespace Zenranix.Modeler.Main
{
    public interface IMachineNameProvider
    {
        string GetMachineName();
        
        string GetMachineNameWithOnlyValidASCII();

    }
}
