/*
 * Builds a function library from the standard FunctionLibrary, minus every function whose name
 * contains "dateTime" and minus the "reversed" function.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class ClientFunctionLibrary : CommonFunctionLibrary<Expr>
    {
        public ClientFunctionLibrary()
        {
            new FunctionLibrary().GetFunctions().Values
                .Where(f => !f.Name.Contains("dateTime") && f.Name != "reversed")
                .ForEach(AddFunction);
        }
    }
}
