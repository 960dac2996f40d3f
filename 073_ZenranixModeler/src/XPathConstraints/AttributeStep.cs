/*
 * Represents the last step of an XPath path, which names an attribute of the current context
 * entity. Postprocess looks the attribute up by name and records its data type; the special name
 * "id" instead gives the context entity's object type. CheckForErrors relies on the type set by
 * Postprocess, so Postprocess must run first. The attribute identifier is known only after a
 * successful lookup.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
  public class AttributeStep : XPathStep
  {
    private readonly ITextToken attributeToken;
    private AttributeIdentifier attributeId;
    private DataType myType;

    internal AttributeStep(ITextToken attributeToken)
    {
      this.attributeToken = attributeToken;
      attributeId = null;
      myType = DataType.Unknown;
    }

    public string Attribute
    {
      get { return attributeToken.Text; }
    }

    public Option<AttributeIdentifier> AttributeId
    {
      get { return Option.From(attributeId); }
    }

    public override XPathStep NextStep
    {
      // An attribute always ends the path, so nothing can follow it.
      get { return null; }
    }

    public override DataType Type
    {
      get { return myType; }
    }

    internal override void Postprocess(IXPathConstraintContext context)
    {
      // The lookup result is cleared on each pass so that a previously found attribute is
      // forgotten if it no longer exists.
      attributeId = null;
      myType = DataType.Unknown;
      if (context.Entity != null)
      {
        // "id" is handled before any attribute lookup, so attributeId stays null. As a result,
        // CollectIdentifiers adds nothing and CheckForErrors skips the attribute checks for it.
        if (Attribute == "id")
          myType = DataType.Object(context.Entity);
        else
        {
          IAttr attr = FindAttribute(context.Entity);
          if (attr != null)
            myType = DataType.FromAttribute(attr);
        }
      }
    }

    private IAttr FindAttribute(IEntity contextEntity)
    {
      if (contextEntity == null)
        return null;

      IAttr foundAttr = null;
      // The first attribute whose name equals the token text exactly, using ordinal string
      // equality, is taken.
      foreach (var attr in contextEntity.GetAttributes(true, true, true))
      {
        if (attr.Name == Attribute)
        {
          foundAttr = attr;
          attributeId = attr.Identifier;
          // A rename writes only the attribute's short name back into the token, not a qualified
          // name.
          attributeId.Changed += delegate { attributeToken.Text = attributeId.Name; };
          break;
        }
      }
      return foundAttr;
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      if (attributeId != null)
        identifiers.Add(attributeId);
    }

    internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
    {
      // The type is still unknown when there was no context entity, when no attribute matched, or
      // when Postprocess was not run.
      if (myType.IsUnknown)
      {
        // With a context entity this produces " in " followed by that entity's type and name;
        // without one it produces an empty string.
        string inText = context.Entity == null ? "" : (" in " + context.Entity.TypeAndName(true, true));
        errors.AddError(ProblemDescriptions.CE6713__COULD_NOT_FIND_ATTRIBUTE(Attribute, inText), Range);
        return;
      }

      if (attributeId != null)
      {
        var attr = context.GetProject().Resolve<IAttr>(attributeId);
        if (attr == null)
          errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(attributeId.TypeAndName(true, true)), Range);
        else
        {
          // A calculated attribute is checked before filterability, so at most one of these two
          // errors is reported.
          if (attr.IsCalculated)
            errors.AddError(ProblemDescriptions.CE6711__CALCULATED_NOT_SUPPORTED_XPATH_CONSTRAINT(attr.TypeAndName(true, true)), Range);
          else if (attr.Capabilities.IsFilterable.Failed)
            errors.AddError(ProblemDescriptions.CE6759__NON_FILTERABLE_NOT_SUPPORTED_XPATH_CONSTRAINT(attr.Name), Range);
        }
      }
    }

    public override string ToString()
    {
      return Attribute;
    }
  }
}
