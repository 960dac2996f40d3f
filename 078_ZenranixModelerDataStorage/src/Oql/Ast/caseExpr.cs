/*
 * Models a CASE expression with an optional switch operand, an ordered list of WHEN/THEN pairs and
 * an optional ELSE. Callers fill it through the SwitchExpr and ElseExpr setters and AddWhen.
 * Typing and checking read whens[0], so at least one WHEN must exist before they run. The result
 * type comes from the THEN branches, widened across all numeric branches. Checks compare each WHEN
 * with the switch type and each THEN and the ELSE with the first THEN, and then recurse into every
 * part in the order switch, pairs, ELSE.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast;

public class CaseExpr : Expr {
  /// <summary>
  /// When this is null, each WHEN is treated as a Boolean condition, because CheckForErrors then
  /// uses Boolean as the expected type.
  /// </summary>
  private Expr switchExpr;
  private readonly List<WhenClause> whens;
  private Expr elseExpr;

  internal CaseExpr() {
    this.switchExpr = null;
    this.whens = new List<WhenClause>();
    this.elseExpr = null;
  }

  internal Expr SwitchExpr {
    get => switchExpr;
    set => switchExpr = value;
  }

  internal Expr ElseExpr {
    get => elseExpr;
    set => elseExpr = value;
  }

  internal override DataType GetExprType(IHasContext context) {
    // The first THEN decides the result. If it is numeric, all THEN types are gathered and the
    // widest wins; the ELSE branch is not considered. For example, THEN 1 and THEN 2.5 give Float.
    // With no WHEN clauses, indexing whens[0] throws.
    DataType type = whens[0].ThenExpr.GetExprType(context);
    if (type.IsNumeric) {
      var types = whens.Select(w => w.ThenExpr.GetExprType(context)).ToSet();
      if (types.Contains(DataType.Decimal)) {
        return DataType.Decimal;
      }
      if (types.Contains(DataType.Float)) {
        return DataType.Float;
      }

      return DataType.Integer;
    }

    // A non-numeric first THEN type is returned as is, even if later branches differ; any mismatch
    // is reported by CheckForErrors.
    return type;
  }

  internal void AddWhen(Expr whenExpr, Expr thenExpr) {
    whens.Add(new WhenClause(whenExpr, thenExpr));
  }

  internal override void PostProcess(OqlQueryContext context, OqlScope scope) {
    if (switchExpr != null) {
      switchExpr.PostProcess(context, scope);
    }

    foreach (var w in whens) {
      w.WhenExpr.PostProcess(context, scope);
      w.ThenExpr.PostProcess(context, scope);
    }

    if (elseExpr != null) {
      elseExpr.PostProcess(context, scope);
    }
  }

  internal override void CollectIdentifiers(List<Identifier> identifiers) {
    if (switchExpr != null) {
      switchExpr.CollectIdentifiers(identifiers);
    }

    foreach (var w in whens) {
      w.WhenExpr.CollectIdentifiers(identifiers);
      w.ThenExpr.CollectIdentifiers(identifiers);
    }

    if (elseExpr != null) {
      elseExpr.CollectIdentifiers(identifiers);
    }
  }

  internal override void CheckForErrors(IHasContext context, ErrorCollection errors) {
    // type of switch expression must be primitive
    // if type is boolean or enum, allow string literals in WHEN expression
    DataType type = switchExpr?.GetExprType(context) ?? DataType.Boolean;
    // An unknown switch type adds no error and still checks each WHEN against it.
    if (type.IsKnown && !type.IsPrimitive) {
      TextRange range = switchExpr?.Range ?? new TextRange(0, 0, 0);
      errors.LegacyAddError("CASE expression must be of a primitive type.", range);
    } else {
      foreach (var w in whens) {
        // A string literal WHEN against a Boolean or enumeration switch is validated by its text;
        // every other WHEN must have the switch type.
        if (!CheckBoolOrEnum(context, errors, w.WhenExpr, type)) {
          CheckType(context, errors, w.WhenExpr, type);
        }
      }
    }

    // type of THEN expression must be primitive or an object
    var thenType = whens[0].ThenExpr.GetExprType(context);
    if (thenType.IsKnown && !thenType.IsPrimitive && !thenType.IsObject) {
      errors.LegacyAddError("THEN expression must be of a primitive type.", whens[0].ThenExpr.Range);
    } else {
      foreach (var w in whens) {
        // The loop includes the first clause, which is compared with itself. Each mismatch is
        // reported at the range of the differing branch.
        if (!CheckCompatibleTypes(context, whens[0].ThenExpr, w.ThenExpr)) {
          errors.LegacyAddError($"Incompatible types in THEN expressions: {thenType}, {w.ThenExpr.GetExprType(context)}.", w.ThenExpr.Range);
        }
      }

      if (elseExpr != null) {
        if (!CheckCompatibleTypes(context, whens[0].ThenExpr, elseExpr)) {
          errors.LegacyAddError($"Incompatible types in THEN and ELSE expressions: {thenType}, {elseExpr.GetExprType(context)}.", elseExpr.Range);
        }
      }
    }

    // check subexpressions for errors
    if (switchExpr != null) {
      switchExpr.CheckForErrors(context, errors);
    }

    foreach (var w in whens) {
      w.WhenExpr.CheckForErrors(context, errors);
      w.ThenExpr.CheckForErrors(context, errors);
    }

    if (elseExpr != null) {
      elseExpr.CheckForErrors(context, errors);
    }
  }

  /// <summary>
  /// This follows the equality rule in BinaryExpr, applied to a WHEN literal against the switch
  /// type. Errors are placed at the range of the whole CASE, not at the WHEN. For example, CASE
  /// flag WHEN 'False' is accepted and WHEN 'no' is reported. An enumeration that fails to resolve
  /// still returns true without validating the text.
  /// </summary>
  private bool CheckBoolOrEnum(IHasContext context, ErrorCollection errors, Expr whenExpr, DataType whenType) {
    if (whenExpr is LiteralExpr) {
      if (whenExpr.GetExprType(context).Kind == DataTypeKind.String) {
        string text = ((LiteralExpr)whenExpr).GetText();
        if (whenType.IsBoolean) {
            // 1: handle '= true' or '= false'
            if (text.ToLowerInvariant() != "true" && text.ToLowerInvariant() != "false") {
            errors.LegacyAddError($"'{text}' is not a valid Boolean value.", this.Range);
          }
          return true;
        } else if (whenType.IsEnumeration) {
          // 2: handle '= Status.Open' or '= Status.Open'
          IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(whenType.EnumerationId, context);
          if (enumeration != null) {
            if (enumeration.FindValue(text) == null) {
              errors.LegacyAddError($"'{text}' is not a valid enumeration value for {whenType}.", this.Range);
            }
          }
          return true;
        }
      }
    }
    return false;
  }

  internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate) {
    if (switchExpr != null) {
      switchExpr.CollectReferredColumns(columns, inAggregate);
    }

    foreach (var w in whens) {
      w.WhenExpr.CollectReferredColumns(columns, inAggregate);
      w.ThenExpr.CollectReferredColumns(columns, inAggregate);
    }

    if (elseExpr != null) {
      elseExpr.CollectReferredColumns(columns, inAggregate);
    }
  }

  /// <summary>
  /// This is an immutable pair: the condition or match value and the result chosen when it applies.
  /// </summary>
  private class WhenClause {
    private readonly Expr whenExpr;
    private readonly Expr thenExpr;

    public WhenClause(Expr whenExpr, Expr thenExpr) {
      this.whenExpr = whenExpr;
      this.thenExpr = thenExpr;
    }

    public Expr WhenExpr => whenExpr;

    public Expr ThenExpr => thenExpr;
  }
}
