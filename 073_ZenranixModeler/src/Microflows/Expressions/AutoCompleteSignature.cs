/*
 * Describes a function's parameter and return types for autocomplete, with a readable text form
 * and a conversion from FunctionSignature that widens object, list and enumeration parameters to
 * their generic kinds.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class AutoCompleteSignature
    {
        public IEnumerable<DataType> ParameterTypes { get; set; } = new List<DataType>();
        public DataType ReturnType { get; set; }
        /// <summary>
        /// Yields "(A, B) =&gt; (R)" when there are parameters and just "(R)" when there are none.
        /// </summary>
        public override string ToString() => 
            $"{(ParameterTypes.Any() ? "(" + string.Join(", ", ParameterTypes) + ") => " : "")}({ReturnType})";

        /// <summary>
        /// Only the parameter kinds are generalized; the return kind is kept exactly as declared.
        /// </summary>
        public static AutoCompleteSignature GeneralizeFunctionSignature(FunctionSignature functionSignature) =>
            new AutoCompleteSignature
            {
                ParameterTypes = functionSignature.ParameterTypes.Select(GeneralizeType).Select(DataType.FromKind),
                ReturnType = DataType.FromKind(functionSignature.ReturnType)
            };

        private static DataTypeKind GeneralizeType(DataTypeKind kind) =>
            kind switch
            {
                DataTypeKind.Enumeration => DataTypeKind.AnyEnumeration,
                DataTypeKind.Object => DataTypeKind.AnyObject,
                DataTypeKind.List => DataTypeKind.AnyList,
                _ => kind
            };
    }
}
