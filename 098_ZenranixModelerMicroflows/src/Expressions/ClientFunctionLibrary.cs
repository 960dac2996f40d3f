/*
 * Adapts the inherited function table for client-side expressions. The constructor first removes
 * parseDecimal and formatDecimal, then adds isSynced and isSyncing, and finally re-adds the two
 * decimal functions with their own signature sets.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
internal class ClientFunctionLibrary : FunctionLibrary
{
    private static readonly ISet<string> disabledFunctionList = new HashSet<string>
    {
        "parseDecimal", "formatDecimal"
    };
    public ClientFunctionLibrary()
    {
        // The matches are copied with ToList before removal so the collection is not changed while
        // it is being enumerated.
        foreach (var existingFunction in functions.Where(kv => disabledFunctionList.Contains(kv.Key)).ToList())
            functions.Remove(existingFunction.Key);

        functions.Add(
            "isSynced", new IsSyncedFunction());
        functions.Add(
            "isSyncing", new IsSyncingFunction());
        // parseDecimal takes a string, optionally followed by an integer or decimal, and returns a
        // Decimal; formatDecimal accepts only a decimal argument.
        functions.Add("parseDecimal", new SimpleFunction<Expr>("parseDecimal", new[]
        {
            new FunctionSignature(new[] { DataTypeKind.String }, DataTypeKind.Decimal),
            new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.Decimal),
            new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.Decimal)
        }));
        functions.Add("formatDecimal", new SimpleFunction<Expr>("formatDecimal", new[]
        {
            new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.String)
        }));
    }
}
}
