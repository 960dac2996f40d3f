/*
 * Builds the function table for client-side expressions. It starts from the base library's
 * functions, drops parseDecimal and formatDecimal, then registers isSynced, isSyncing and its own
 * versions of the two decimal functions.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expressions
{
    class ClientFunctionLibrary : FunctionLibrary
    {
        private static readonly ISet<string> disabledFunctionList = new HashSet<string>
        {
            "parseDecimal",
            "formatDecimal"
        };

        public ClientFunctionLibrary()
        {
            // The matches are copied with ToList before removal, because changing the collection
            // while enumerating it would throw.
            foreach (var disabledFunction in functions.Where(kv => disabledFunctionList.Contains(kv.Key)).ToList())
            {
                functions.Remove(disabledFunction.Key);
            }

            functions.Add("isSynced", new IsSyncedFunction());
            functions.Add("isSyncing", new IsSyncingFunction());
            // The earlier removal lets these Adds succeed under the same names. Here parseDecimal
            // accepts a string alone, a string with an empty second argument, or a string with a
            // decimal second argument.
            functions.Add("parseDecimal", new SimpleFunction<Expr>("parseDecimal", new[]
                {
                    new FunctionSignature(new[] { DataTypeKind.String }, DataTypeKind.Decimal),
                    new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Empty }, DataTypeKind.Decimal),
                    new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.Decimal)
                }, null));
            functions.Add("formatDecimal", new SimpleFunction<Expr>("formatDecimal", new[]
                {
                    new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.String)
                }, null));
		}
	}
}
