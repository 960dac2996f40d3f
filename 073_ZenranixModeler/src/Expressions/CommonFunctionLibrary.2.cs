/*
 * Base for function libraries over an expression type TExpr. Subclasses register
 * IFunctionDefinition entries by name through AddFunction, usually building them with the
 * CreateSimpleFunction or CreateLogicalFunction helpers. Callers read the whole table through
 * GetFunctions. The short DataTypeKind constants only alias enum members so that signature lists
 * stay compact.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.Expressions {
  public class CommonFunctionLibrary<TExpr> {
    protected const DataTypeKind BOOL = DataTypeKind.Boolean;
    protected const DataTypeKind INT = DataTypeKind.Integer;
    protected const DataTypeKind FLOAT = DataTypeKind.Float;
    protected const DataTypeKind DECIMAL = DataTypeKind.Decimal;
    protected const DataTypeKind STRING = DataTypeKind.String;
    protected const DataTypeKind DATE_TIME = DataTypeKind.DateTime;
    protected const DataTypeKind ENUMERATION = DataTypeKind.Enumeration;
    protected const DataTypeKind OBJECT = DataTypeKind.Object;
    protected const DataTypeKind LIST = DataTypeKind.List;
    protected const DataTypeKind ID = DataTypeKind.Id;
    protected const DataTypeKind ID_LIST = DataTypeKind.IdList;
    protected const DataTypeKind EMPTY = DataTypeKind.Empty;

    protected const DataTypeKind OPTIONAL_DATE_TIME = DataTypeKind.OptionalDateTime;
    protected const DataTypeKind OPTIONAL_INT = DataTypeKind.OptionalInteger;
    protected const DataTypeKind OPTIONAL_DECIMAL = DataTypeKind.OptionalDecimal;
    protected const DataTypeKind OPTIONAL_FLOAT = DataTypeKind.OptionalFloat;

    /// <summary>
    /// Keyed by each definition's Name, so one name maps to one definition. Overloads have to be
    /// expressed as several signatures of a single definition.
    /// </summary>
    protected readonly IDictionary<string, IFunctionDefinition<TExpr>> functions;

    protected CommonFunctionLibrary() {
      functions = new Dictionary<string, IFunctionDefinition<TExpr>>();
    }

    protected void AddFunction(IFunctionDefinition<TExpr> functionDefinition) {
      // Dictionary.Add throws ArgumentException when a function with the same name is already
      // registered.
      functions.Add(functionDefinition.Name, functionDefinition);
    }

    protected static IFunctionDefinition<TExpr> CreateSimpleFunction(string name, IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType, ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null) {
      return new SimpleFunction<TExpr>(name, parameterTypes, returnType, customErrorMessageProvider);
    }

    /// <summary>
    /// Use this overload when one name accepts several parameter lists. The created function tries
    /// the signatures in the given order.
    /// </summary>
    protected static IFunctionDefinition<TExpr> CreateSimpleFunction(string name, IEnumerable<FunctionSignature> signatures, ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null) {
      return new SimpleFunction<TExpr>(name, signatures, customErrorMessageProvider);
    }

    /// <summary>
    /// Builds one signature (Boolean, Boolean) returning Boolean, whose mismatch text comes from
    /// LogicalErrorMessageProvider instead of the generic message.
    /// </summary>
    protected static IFunctionDefinition<TExpr> CreateLogicalFunction(string name) {
      return CreateSimpleFunction(name, new[] { BOOL, BOOL }, BOOL, new LogicalErrorMessageProvider<TExpr>());
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change a caller makes alters this
    /// library's table.
    /// </summary>
    public IDictionary<string, IFunctionDefinition<TExpr>> GetFunctions() {
      return functions;
    }
  }
}
