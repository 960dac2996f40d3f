/*
 * One overload of a function: an ordered list of parameter kinds and a return kind. IsMatch
 * decides whether a call's argument types fit it.
 */
using Zenranix.Modeler.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Expressions {
  public sealed class FunctionSignature {
    private readonly IList<DataTypeKind> parameterTypes;
    private readonly DataTypeKind returnType;

    public FunctionSignature(IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType) {
      // The input is copied to a list, so later changes to the passed sequence do not affect this
      // signature.
      this.parameterTypes = parameterTypes.ToList();
      this.returnType = returnType;
    }

    public IList<DataTypeKind> ParameterTypes {
      get { return parameterTypes; }
    }

    public DataTypeKind ReturnType {
      get { return returnType; }
    }

    public bool IsMatch(IList<DataType> argumentTypes) {
      // The count check comes first because Zip stops at the shorter list. Without it, (Integer,
      // Integer) would accept three arguments. With no parameters and no arguments, the result is
      // true.
      return argumentTypes.Count == parameterTypes.Count && !parameterTypes.Zip(argumentTypes, TypesMatch).Contains(false);
    }

    private static bool TypesMatch(DataTypeKind expectedKind, DataType actualType) {
      // A type fits when its kind is among the kinds DataType.GetCompatibleKinds allows for the
      // expected kind, not only an exact match.
      return DataType.GetCompatibleKinds(expectedKind).Contains(actualType.Kind);
    }
  }
}
