/*
 * Describes a callable's parameter and return types for auto-complete. It can be built from a
 * function signature, widening enumeration, object and list parameters to their Any kinds.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class AutoCompleteSignature
	{
		public override string ToString()
		{
			// With no parameters only the return type appears, as "(R)"; otherwise it prints "(A,
			// B) => (R)".
			return (ParameterTypes.Any() ? "(" + string.Join(", ", ParameterTypes) + ") => " : "") + $"({ReturnType})";
		}

		public DataType ReturnType { get; set; }

		public static AutoCompleteSignature GeneralizeFunctionSignature(FunctionSignature functionSignature)
		{
			return new AutoCompleteSignature
			{
				ParameterTypes = functionSignature.ParameterTypes.Select(GeneralizeType).Select(DataType.FromKind),
				ReturnType = DataType.FromKind(functionSignature.ReturnType)
			};
		}

		/// <summary>
		/// Only parameters are widened; the return kind is kept unchanged.
		/// </summary>
		private static DataTypeKind GeneralizeType(DataTypeKind kind)
		{
			if (kind == DataTypeKind.Enumeration)
			{
				return DataTypeKind.AnyEnumeration;
			}
			if (kind == DataTypeKind.Object)
			{
				return DataTypeKind.AnyObject;
			}
			if (kind == DataTypeKind.List)
			{
				return DataTypeKind.AnyList;
			}
			return kind;
		}

		public IEnumerable<DataType> ParameterTypes { get; set; } = new List<DataType>();
	}
}
