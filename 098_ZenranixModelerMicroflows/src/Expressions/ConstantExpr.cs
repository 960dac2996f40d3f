/*
 * Represents a reference to a project constant inside a microflow expression. The constant is
 * parsed from a token whose first character is dropped, and that character is restored as '@' when
 * the text is written back. Type checking resolves the constant through the project and returns
 * the constant's data type.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  /// <inheritdoc />
  /// <summary>A constant id in an expression, for example 'APP_VERSION'.</summary>
  public class ConstantExpr : Expr
  {
    internal ConstantExpr(ITextToken token)
    {
      // Substring(1) drops the token's leading character, so the token '@Mod.C' yields the
      // identifier 'Mod.C'.
      this.ConstantId = NamedDocumentIdentifier<ConstantIdentifier, IConstant>.FromString(token.Text.Substring(1));
      // Keeps the source token in step with the identifier: after a rename, the token text is
      // rebuilt through ToString, which puts the '@' prefix back.
      this.ConstantId.Changed += (() => token.Text = this.ToString());
    }

    /// <summary>The constant to use in the expression.</summary>
    [PublicAPI]
    public ConstantIdentifier ConstantId { get; }

    public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
    {
      var project = context.GetProject();
      var constant = project.Resolve(this.ConstantId);
      if (constant == null)
      {
        // An unresolved constant reports an error at this node's range and yields Unknown, so
        // surrounding checks can continue without a real type.
        errors.LegacyAddError(Internationalization.Localizations.I18n("Unknown constant '{0}'.", this.ConstantId), this.Range);
        return DataType.Unknown;
      }
      // A constant that resolves can still be refused by the context; a value in HasValue is
      // reported in the same way.
      var unusableProblem = context.ValidateConstantUsage(constant);
      if (unusableProblem.HasValue)
      {
        errors.AddError(unusableProblem.Value, this.Range);
        return DataType.Unknown;
      }
      return constant.DataType;
    }

    public override IEnumerable<Expr> GetChildren()
    {
      yield break;
    }

    internal override void Postprocess(IMicroflowExpressionContext context)
    {
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      identifiers.Add(this.ConstantId);
    }

    /// <inheritdoc />
    public override string ToString()
    {
      return "@" + this.ConstantId.ToString();
    }
  }
}
