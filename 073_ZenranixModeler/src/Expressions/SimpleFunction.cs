/*
 * Function definition built from a fixed list of signatures. Check picks the first signature that
 * the argument types fit and returns its return type. If none fits, it adds one error, using the
 * custom provider's text when there is one, and returns an unknown type. The same signatures are
 * also exposed for autocompletion, with the generic kinds widened.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Expressions {
  public sealed class SimpleFunction<TExpr> : FunctionDefinitionBase<TExpr>, IHasSignatures {
    private readonly IList<FunctionSignature> signatures;
    private readonly ICustomErrorMessageProvider<TExpr> customErrorMessageProvider;

    /// <summary>
    /// Wraps a single parameter list and return kind in a one-element signature list and defers to
    /// the main constructor.
    /// </summary>
    public SimpleFunction(string name, IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType, ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null) :
      this(name, new[] { new FunctionSignature(parameterTypes, returnType) }, customErrorMessageProvider) {
    }

    public SimpleFunction(string name, IEnumerable<FunctionSignature> signatures, ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null) : base(name) {
      // The input is copied, so the order of the given signatures is fixed here. That order
      // decides which overload wins.
      this.signatures = signatures.ToList();
      this.customErrorMessageProvider = customErrorMessageProvider;
    }

    public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<TExpr> arguments, IList<DataType> argumentTypes) {
      // Signatures are tried in list order and the first match wins. For example, with (Integer)
      // listed before (Float), an argument that fits both returns Integer's return kind.
      var signature = signatures.FirstOrDefault(s => s.IsMatch(argumentTypes));
      if (signature == null) {
        string message;
        if (customErrorMessageProvider != null) {
          message = customErrorMessageProvider.GetInvalidSignatureMessage(Name, arguments, argumentTypes);
        } else {
          // Either says no arguments, when every signature is parameterless (which also holds for
          // an empty signature list), or lists each shown signature as a parenthesized
          // comma-separated set of kind captions, joined through StringUtil.CommasAnd with or.
          message = "Invalid argument types " + GetTypesText(argumentTypes.Select(t => t.Kind)) + "." + System.Environment.NewLine + "Function '" + Name + "' expects " + (signatures.All(s => !s.ParameterTypes.Any()) ? "no arguments" : "argument types " + StringUtil.CommasAnd(signatures.Where(ShowToUser).Select(s => GetTypesText(s.ParameterTypes)), " or ")) + ".";
        }
        errors.LegacyAddError(message, range);
        return DataType.Unknown;
      } else {
        // The result type is built only from the signature's return kind, whatever the actual
        // argument types were.
        return DataType.FromKind(signature.ReturnType);
      }
    }

    /// <summary>
    /// Signatures with an Empty parameter are left out of the error text but still take part in
    /// matching.
    /// </summary>
    private static bool ShowToUser(FunctionSignature signature) {
      return !signature.ParameterTypes.Contains(DataTypeKind.Empty);
    }

    private static string GetTypesText(IEnumerable<DataTypeKind> types) {
      return "(" + EnumerableUtil.CommaSeparated(types.Select(EnumUtil.GetCaption)) + ")";
    }

    public IEnumerable<AutoCompleteSignature> Signatures {
      get {
        return signatures.Select(FromFunctionSignature);
      }
    }

    private static AutoCompleteSignature FromFunctionSignature(FunctionSignature functionSignature) {
      return new AutoCompleteSignature {
        ParameterTypes = functionSignature.ParameterTypes.Select(ConvertFromDataTypeKind),
        ReturnType = ConvertFromDataTypeKind(functionSignature.ReturnType)
      };
    }

    /// <summary>
    /// For autocompletion, Enumeration, List and Object become their AnyEnumeration, AnyList and
    /// AnyObject kinds. Every other kind maps to itself.
    /// </summary>
    private static DataType ConvertFromDataTypeKind(DataTypeKind kind) {
      if (kind == DataTypeKind.Enumeration) {
        return DataType.FromKind(DataTypeKind.AnyEnumeration);
      } else if (kind == DataTypeKind.List) {
        return DataType.FromKind(DataTypeKind.AnyList);
      } else if (kind == DataTypeKind.Object) {
        return DataType.FromKind(DataTypeKind.AnyObject);
      } else {
        return DataType.FromKind(kind);
      }
    }
  }
}
