/*
 * Type-checks a two-operand comparison operator against the signatures it is given. Checks run in
 * a fixed order: the file document Contents attribute compared with empty, then any binary
 * operand, then signature matching, then compatibility. Object, list or id types need one entity
 * to specialise the other, while other types need one to be usable as the other. Success yields
 * Boolean, and every failure reports an error and yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  internal class EqualityFunction : FunctionDefinitionBase<Expr>, IHasSignatures
  {
    public EqualityFunction(string name, IEnumerable<FunctionSignature> signatures)
      : base(name)
    {
      this.signatures = signatures;
    }

    readonly IEnumerable<FunctionSignature> signatures;

    public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
    {
      // Indexes 0 and 1 are read directly, so this check relies on receiving exactly two
      // arguments.
      var arg0 = arguments[0];
      var type0 = argumentTypes[0];
      var arg1 = arguments[1];
      var type1 = argumentTypes[1];
      // This case is tested before the general binary check, so comparing Contents with empty gets
      // its own message pointing to the HasContents attribute.
      if (((IsFileDocumentContentsAttribute(arg0) && type1.IsEmpty) || (type0.IsEmpty && IsFileDocumentContentsAttribute(arg1))))
      {
        errors.LegacyAddError(Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' cannot compare the System.FileDocument.Contents attribute with 'empty'. Please use the HasContents attribute instead.", type0, type1, this.Name), range);
        return DataType.Unknown;
      }

      if ((type0.IsBinary || type1.IsBinary))
      {
        errors.LegacyAddError(Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' cannot compare binary values.", type0, type1, this.Name), range);
        return DataType.Unknown;
      }

      // The first signature whose IsMatch accepts the argument types is enough. Only its existence
      // matters here.
      var match = this.signatures.FirstOrDefault(s => s.IsMatch(argumentTypes));
      if (match == null)
      {
        errors.LegacyAddError(Localizations.I18n("Invalid argument types {0} and {1}.", type0, type1), range);
        return DataType.Unknown;
      }

      if (type0.IsObjectOrListOrIds && type1.IsObjectOrListOrIds)
      {
        var entity0 = type0.EntityId?.Resolve(context);
        var entity1 = type1.EntityId?.Resolve(context);
        // If either entity cannot be resolved, the result is Unknown and no error is added.
        if (entity0 == null || entity1 == null)
        {
          return DataType.Unknown;
        }
        // Either direction of specialisation is accepted. An entity may be compared with its
        // generalisation, but two unrelated entities may not.
        if (!(entity0.IsSpecializationOf(entity1) || entity1.IsSpecializationOf(entity0)))
        {
          errors.LegacyAddError(Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' can compare entities of the same type or their generalizations.", type0, type1, this.Name), range);
          return DataType.Unknown;
        }
      }
      else if (!type0.CanBeUsedAs(context, type1) && !type1.CanBeUsedAs(context, type0))
      {
        var message = Localizations.I18n("Invalid argument types {0} and {1}.", type0, type1);
        // The message is refined only when the left operand is an enumeration. An enumeration on
        // the right keeps the generic text.
        if (type0.Kind == DataTypeKind.Enumeration)
        {
          message = Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' cannot compare different enumerations.", type0, type1, this.Name);
        }
        errors.LegacyAddError(message, range);
        return DataType.Unknown;
      }
      return DataType.Boolean;
    }

    /// <summary>
    /// True only for a variable expression whose direct member is an attribute step with a resolved
    /// attribute equal to System.FileDocument.Contents. Any other shape gives false.
    /// </summary>
    private static bool IsFileDocumentContentsAttribute(Expr expr)
    {
      var variableExpr = expr as VariableExpr;
      if (variableExpr == null) 
      {
        return false;
      }
      var attributeStep = variableExpr.Member as AttributeStep;
      if (attributeStep == null)
      {
        return false;
      }
      if (attributeStep.Attribute == null)
      {
        return false;
      }
      return attributeStep.Attribute.Identifier == SystemModule.FileDocumentContentsId;
    }

    /// <summary>
    /// The signatures are generalised for autocomplete each time this property is read.
    /// </summary>
    public IEnumerable<AutoCompleteSignature> Signatures => this.signatures.Select(AutoCompleteSignature.GeneralizeFunctionSignature);
  }
}
