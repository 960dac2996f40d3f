/*
 * Single-method contract for generating a security report; the method takes no arguments and
 * returns nothing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Main
{
    public interface ISecurityReportManager
    {
        void GenerateSecurityReport();
    }
}
