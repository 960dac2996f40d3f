/*
 * Models a binary operator node holding a lower-cased operator and two operands. The result type
 * is derived from the operator and both operand types. Error checking first validates the operand
 * kinds allowed for each operator and then recurses into the left and then the right operand.
 * Post-processing and identifier and column collection simply visit left then right. Equality with
 * a quoted string on the right gets special handling so that Boolean and enumeration values can be
 * compared with literals.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast; 

public class BinaryExpr : Expr {
  private static readonly string[] allowedOps = [ "or", "and", "=", "!=", ">", "<", ">=", "<=", "+", "-", "*", ":", "%", "^" ];

  private readonly string op;
  private readonly Expr lhs;
  private readonly Expr rhs;

  internal BinaryExpr(string op, Expr lhs, Expr rhs) {
    // The operator is lower-cased before it is stored so that input such as "AND" or "Or" matches
    // the lower-case labels in both switch statements.
    op = op.ToLowerInvariant();
    this.op = op;
    this.lhs = lhs;
    this.rhs = rhs;
  }

  internal string Op => op;

  internal Expr Lhs => lhs;

  internal Expr Rhs => rhs;

  internal override DataType GetExprType(IHasContext context) {
    DataType lhsType = lhs.GetExprType(context);
    DataType rhsType = rhs.GetExprType(context);

    // Logical and comparison operators give Boolean no matter what the operand types are.
    switch (op) {
      case "or":
      case "and":
      case "=":
      case "!=":
      case ">":
      case "<":
      case ">=":
      case "<=":
        return DataType.Boolean;

      case "+":
        // For "+" the kinds are tried in a fixed order: String, then Decimal, then Float, and
        // otherwise the left type. For example, Integer + String gives String, Integer + Float
        // gives Float, and Integer + Integer gives Integer.
        if (lhsType.Kind == DataTypeKind.String || rhsType.Kind == DataTypeKind.String) {
          return DataType.String;
        }
        if (lhsType.Kind == DataTypeKind.Decimal || rhsType.Kind == DataTypeKind.Decimal) {
          return DataType.Decimal;
        }
        if (lhsType.Kind == DataTypeKind.Float || rhsType.Kind == DataTypeKind.Float) {
          return DataType.Float;
        }
        return lhsType;

      case "-":
      case "*":
      case ":":
      case "%":
      case "^":
        // Other arithmetic uses the same order without String. For example, Integer * Decimal
        // gives Decimal and Integer % Integer gives the left operand's type.
        if (lhsType.Kind == DataTypeKind.Decimal || rhsType.Kind == DataTypeKind.Decimal) {
          return DataType.Decimal;
        }
        if (lhsType.Kind == DataTypeKind.Float || rhsType.Kind == DataTypeKind.Float) {
          return DataType.Float;
        }
        return lhsType;

      default:
        // The constructor accepts any operator string, so an operator that matches no case only
        // fails here, when the type is asked for.
        throw new System.InvalidOperationException("Invalid operator '" + op + "'.");
    }
  }

  internal override void PostProcess(OqlQueryContext context, OqlScope scope) {
    lhs.PostProcess(context, scope);
    rhs.PostProcess(context, scope);
  }

  internal override void CollectIdentifiers(List<Identifier> identifiers) {
    lhs.CollectIdentifiers(identifiers);
    rhs.CollectIdentifiers(identifiers);
  }

  internal override void CheckForErrors(IHasContext context, ErrorCollection errors) {
    // An operator with no matching case gets no kind checks, but its operands are still checked
    // below.
    switch (op) {
      case "or":
      case "and":
        CheckType(context, errors, lhs, DataTypeKind.Boolean);
        CheckType(context, errors, rhs, DataTypeKind.Boolean);
        break;

      case "=":
      case "!=":
        // When the right side is a string literal compared with a Boolean or enumeration, the
        // literal's text has already been validated. The general compatibility check is then
        // skipped, because it would otherwise report a string against a Boolean or enum.
        if (!CheckBoolOrEnum(context, errors)) {
          CheckCompatibleTypes(context, errors, lhs, rhs, this.Range);
        }
        break;

      case ">":
      case "<":
      case ">=":
      case "<=":
        // also allowed for String and DateTime
        CheckType(context, errors, lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal,
          DataTypeKind.String, DataTypeKind.DateTime);
        CheckType(context, errors, rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal,
          DataTypeKind.String, DataTypeKind.DateTime);
        // Both sides must be of an orderable kind and also compatible with each other, so
        // comparing a String with a DateTime passes the first two checks but is reported here.
        CheckCompatibleTypes(context, errors, lhs, rhs, this.Range);
        break;

      case "+":
        // also allowed for text
        CheckType(context, errors, lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal,
          DataTypeKind.String);
        CheckType(context, errors, rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal,
          DataTypeKind.String);
        break;

      case "-":
      case "*":
      case ":":
      case "%":
      case "^":
        CheckType(context, errors, lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
        CheckType(context, errors, rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
        break;
    }

    // The operands are checked after this node's own rules, so errors for this operator come
    // before errors from inside its operands.
    lhs.CheckForErrors(context, errors);
    rhs.CheckForErrors(context, errors);
  }

  /// <summary>
  /// This returns true only when the right operand is a string literal and the left type is Boolean
  /// or an enumeration; the caller then skips the usual compatibility check. Only the right side is
  /// examined, so 'Open' = Status takes the general path.
  /// </summary>
  private bool CheckBoolOrEnum(IHasContext context, ErrorCollection errors) {
    DataType lhsType = lhs.GetExprType(context);
    DataType rhsType = rhs.GetExprType(context);

    if (rhs is LiteralExpr && rhsType.Kind == DataTypeKind.String) {
      // 1: handle '= true' or '= false'
      string text = ((LiteralExpr)rhs).GetText();
      if (lhsType.IsBoolean) {
        // The comparison ignores case, so flag = 'TRUE' is accepted while flag = 'yes' is
        // reported.
        if (text.ToLowerInvariant() != "true" && text.ToLowerInvariant() != "false") {
          errors.LegacyAddError($"'{text}' is not a valid Boolean value.", this.Range);
        }
        return true;
      } else if (lhsType.IsEnumeration) { // 2
        // handle '= Status.Open' or '= Status.Open'
        IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(lhsType.EnumerationId, context);
        // If the enumeration does not resolve, no error is added here but true is still returned,
        // so the literal is neither validated nor type-checked.
        if (enumeration != null) {
          if (enumeration.FindValue(text) == null) {
            errors.LegacyAddError($"'{text}' is not a valid enumeration value for {lhsType}.", this.Range);
          }
        }
        return true;
      }
    }
    return false;
  }

  internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate) {
    // The inAggregate flag is passed through unchanged; only an aggregate node sets it.
    lhs.CollectReferredColumns(columns, inAggregate);
    rhs.CollectReferredColumns(columns, inAggregate);
  }
}
