/*
 * Maps an XPathHandlingType to whether tokens are limited and which function library applies.
 * ClientOnly and Offline share ClientOnlyFunctionLibrary. ClientToServer uses
 * FunctionLibrary(false) and ServerOnly uses FunctionLibrary(true).
 */
namespace Zenranix.Modeler.XPathConstraints
{
    using Zenranix.Modeler.Expressions;
    using System.Collections.Generic;

    public static class XPathHandlingTypeUtils
    {
        /// <summary>
        /// Only the client-side types (ClientOnly, Offline) limit tokens.
        /// </summary>
        public static bool LimitTokens(this XPathHandlingType xpathHandlingType)
        {
            return xpathHandlingType == XPathHandlingType.ClientOnly || xpathHandlingType == XPathHandlingType.Offline;
        }


        public static IDictionary<string, IFunctionDefinition<Expr>> Functions(this XPathHandlingType xpathHandlingType)
        {
            // There is no default arm, so any value outside these four makes the switch expression
            // throw. A new library is built on every call.
            return xpathHandlingType switch
            {
                XPathHandlingType.ClientOnly => new ClientOnlyFunctionLibrary().GetFunctions(),
                XPathHandlingType.Offline => new ClientOnlyFunctionLibrary().GetFunctions(),
                XPathHandlingType.ClientToServer => new FunctionLibrary(false).GetFunctions(),
                XPathHandlingType.ServerOnly => new FunctionLibrary(true).GetFunctions(),
            };
        }
    }
}
