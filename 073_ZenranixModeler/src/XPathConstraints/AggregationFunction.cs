/*
 * Type-checks calls to an aggregation function in an XPath constraint and supplies the signatures
 * offered for auto-completion. Check validates the argument count, the first argument's data type
 * against the configured category, and (optionally) that the first argument is a location path,
 * reporting an error and returning DataType.Unknown at the first failure. A non-Boolean second
 * argument is reported but does not stop the check. The return type is then looked up in the same
 * Signatures list used for auto-completion, so the accepted input types and the inferred result
 * types always come from one table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
  /// <summary>
  /// Each instance is configured once through its constructor. The three fields decide which
  /// first-argument types are accepted, how the result type is derived, and whether only location
  /// paths may be aggregated.
  /// </summary>
  public class AggregationFunction : FunctionDefinitionBase<Expr>, IHasSignatures
  {
    private readonly SupportedAggregationDataTypes supportedAggregationDataTypes;
    private readonly AggregationFunctionReturnType returnType;
    private readonly bool onlyAllowLocationPaths;

    public AggregationFunction(string name, SupportedAggregationDataTypes supportedAggregationDataTypes, AggregationFunctionReturnType returnType = AggregationFunctionReturnType.FirstArgumentType, bool onlyAllowLocationPaths = false)
      : base(name)
    {
      this.supportedAggregationDataTypes = supportedAggregationDataTypes;
      this.returnType = returnType;
      this.onlyAllowLocationPaths = onlyAllowLocationPaths;
    }

    public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
    {
      // Zero or three or more arguments end the check here, so later steps can safely read
      // argumentTypes.First() and, when there are two arguments, argumentTypes[1].
      if (arguments.Count == 0 || arguments.Count > 2)
      {
        errors.AddError(ProblemDescriptions.CE5809__AGGREGATION_FUNCTION_TAKES_ONE_OR_TWO_ARGUMENTS(Name), range);
        return DataType.Unknown;
      }
      if (!CheckFirstParameterDataType(errors, range, argumentTypes.First()))
        return DataType.Unknown;

      if (!CheckFirstParameter(errors, range, arguments.First()))
        return DataType.Unknown;

      // This error is only recorded; the method still goes on to compute a return type from the
      // first argument.
      if (arguments.Count == 2 && argumentTypes[1] != DataType.Boolean)
        errors.AddError(ProblemDescriptions.CE5810__AGGREGATION_FUNCTION_ACCEPTS_ONLY_BOOLEAN_AS_SECOND_ARGUMENT(Name), range);

      // The first signature in list order whose first parameter accepts the argument supplies the
      // result; if none match, FirstOrDefault yields the default DataType. For example, a Numeric
      // function built with AggregationFunctionReturnType.Integer and called with a Decimal
      // argument matches the (Decimal) signature and returns Integer.
      return Signatures.Where(s => CanBeUsedAs(context, argumentTypes.First(), s.ParameterTypes.First())).Select(s => s.ReturnType).FirstOrDefault();
    }

    private static bool CanBeUsedAs(IHasContext context, DataType dataType, DataType expected)
    {
      // The AnyObject signature exists only for the All category. This shortcut lets an argument
      // of any object type match it, without depending on how DataType.CanBeUsedAs treats
      // AnyObject.
      if (expected.IsAnyObject && dataType.IsObject)
        return true;

      return dataType.CanBeUsedAs(context, expected);
    }

    private bool CheckFirstParameterDataType(ErrorCollection errors, TextRange range, DataType argumentType)
    {
      switch (supportedAggregationDataTypes)
      {
        case SupportedAggregationDataTypes.Numeric:
          if (!argumentType.IsNumeric)
          {
            errors.AddError(ProblemDescriptions.CE5811__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_TYPE_AS_FIRST_ARGUMENT(Name), range);
            return false;
          }
          break;
        case SupportedAggregationDataTypes.Orderable:
          // Orderable widens Numeric by adding String and DateTime, and All widens it further by
          // adding Boolean and object types. These sets mirror the type lists passed to
          // SignaturesForInput below.
          if (!(argumentType.IsNumeric || argumentType == DataType.String || argumentType == DataType.DateTime))
          {
            errors.AddError(ProblemDescriptions.CE5812__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT(Name), range);
            return false;
          }
          break;
        case SupportedAggregationDataTypes.All:
          if (!(argumentType.IsNumeric || argumentType == DataType.String || argumentType == DataType.DateTime || argumentType == DataType.Boolean || argumentType.IsObject))
          {
            errors.AddError(ProblemDescriptions.CE5813__AGGREGATION_FUNCTION_ACCEPTS_ONLY_NUMERIC_STRING_BOOLEAN_OR_DATETIME_TYPE_AS_FIRST_ARGUMENT(Name), range);
            return false;
          }
          break;
      }
      return true;
    }

    private bool CheckFirstParameter(ErrorCollection errors, TextRange range, Expr argument)
    {
      // This check applies only when the constructor flag is set; then an expression such as a
      // literal or a function call as the first argument is rejected, even if its type is
      // acceptable.
      if (onlyAllowLocationPaths && !(argument is LocationPath))
      {
        errors.AddError(ProblemDescriptions.CE5814__AGGREGATION_FUNCTION_ACCEPTS_ONLY_LOCATION_PATHS_AS_FIRST_ARGUMENT(Name), range);
        return false;
      }
      return true;
    }

    public IEnumerable<AutoCompleteSignature> Signatures
    {
      get
      {
        switch (supportedAggregationDataTypes)
        {
          case SupportedAggregationDataTypes.Numeric:
            return SignaturesForInput(returnType, DataType.Integer, DataType.Float, DataType.Decimal);
          case SupportedAggregationDataTypes.Orderable:
            return SignaturesForInput(returnType, DataType.Integer, DataType.Float, DataType.Decimal, DataType.String, DataType.DateTime);
          case SupportedAggregationDataTypes.All:
            return SignaturesForInput(returnType, DataType.Integer, DataType.Float, DataType.Decimal, DataType.String, DataType.DateTime, DataType.Boolean, DataType.AnyObject);
          default:
            throw new System.InvalidOperationException($"Unmatched value: {supportedAggregationDataTypes}"); // net48 has no SwitchExpressionException
        }
      }
    }

    /// <summary>
    /// The method yields two signatures for each input type, one with a single argument and one
    /// with an extra Boolean argument. Both have the same return type. For example, Numeric with
    /// FirstArgumentType gives six signatures: Integer→Integer, Float→Float and Decimal→Decimal,
    /// each with and without the Boolean argument.
    /// </summary>
    private static IEnumerable<AutoCompleteSignature> SignaturesForInput(AggregationFunctionReturnType returnType, params DataType[] dataTypes)
    {
      foreach (var dataType in dataTypes)
      {
        DataType returnDataType;
        switch (returnType)
        {
          case AggregationFunctionReturnType.FirstArgumentType:
            returnDataType = dataType;
            break;
          case AggregationFunctionReturnType.Integer:
            returnDataType = DataType.Integer;
            break;
          case AggregationFunctionReturnType.Decimal:
            returnDataType = DataType.Decimal;
            break;
          default:
            throw new System.InvalidOperationException($"Unmatched value: {returnType}"); // net48 has no SwitchExpressionException
        }

        yield return new AutoCompleteSignature { ParameterTypes = new[] { dataType }, ReturnType = returnDataType };
        yield return new AutoCompleteSignature { ParameterTypes = new[] { dataType, DataType.Boolean }, ReturnType = returnDataType };
      }
    }
  }
}
