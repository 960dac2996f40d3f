/*
 * References one value of an enumeration inside an expression, parsed from the full token text.
 * The identifier's parent is the enumeration. Once the value resolves in the project, that
 * enumeration supplies the expression's type. Renames of the identifier are written back into the
 * token.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  /// <inheritdoc />
  /// <summary>An enumeration value in an expression, for example 'PackageType.Online'.</summary>
  public class EnumerationValueExpr : Expr
  {
    /// <summary>
    /// Kept so that renames can rewrite it and so that the short value name can be cut from the
    /// text after its last '.'.
    /// </summary>
    private readonly ITextToken token;

    internal EnumerationValueExpr(ITextToken token)
    {
      this.token = token;
      this.EnumerationValueId = EnumerationValueIdentifier.FromString(token.Text);
      // On rename, the token text becomes the identifier's ToString, the same text this node
      // renders.
      this.EnumerationValueId.Changed += (() => this.token.Text = this.ToString());
    }

    /// <summary>The enumeration value to use in the expression.</summary>
    [PublicAPI]
    public EnumerationValueIdentifier EnumerationValueId { get; }

    /// <summary>The name of the value, not including the enumeration name, for example 'Online'.</summary>
    internal string EnumerationValueName => this.token.Text.Substring(this.token.Text.LastIndexOf('.') + 1);

    public override IEnumerable<Expr> GetChildren()
    {
      yield break;
    }

    internal override void Postprocess(IMicroflowExpressionContext context)
    {
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      identifiers.Add(this.EnumerationValueId);
    }

    /// <inheritdoc />
    public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
    {
      // The parent id of the value identifier is cast to the enumeration's identifier, which later
      // gives the result type.
      var enumerationId = (EnumerationIdentifier)this.EnumerationValueId.ParentId;

      var project = context.GetProject();
      // Only the existence of the value is checked. For example, 'PackageType.Online' passes if
      // Online exists in PackageType, and the result is the PackageType enumeration type.
      var yo = project.Resolve(this.EnumerationValueId);
      if (yo == null)
      {
        errors.LegacyAddError(Localizations.I18n("Unknown {0}.", Description.TypeAndName(this.EnumerationValueId)), this.Range);
        return DataType.Unknown;
      }
      return DataType.FromEnumerationId(enumerationId);
    }
    /// <inheritdoc />
    public override string ToString()
    {
      return this.EnumerationValueId.ToString();
    }
  }
}
