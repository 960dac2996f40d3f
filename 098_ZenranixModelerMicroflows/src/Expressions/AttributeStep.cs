/*
 * Represents attribute access in a microflow expression path, with the attribute name held in the
 * token text. Postprocess looks up the attribute by name on the given entity and caches it.
 * CollectIdentifiers and Check both read that cached value, so Postprocess must run first, or the
 * attribute is reported as not found. Check rejects missing and hashed string attributes and
 * otherwise derives the data type from the attribute.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
public class AttributeStep : PathStep
{
    private readonly ITextToken attributeToken;

    internal AttributeStep(ITextToken attributeToken)
    {
        this.attributeToken = attributeToken;
    }

    [CanBeNull, PublicAPI]
    public IAttr Attribute { get; private set; }

    public string AttributeName
    {
        get => attributeToken.Text;
        set => attributeToken.Text = value;
    }

    internal override void Postprocess(IEntity entity)
    {
        Attribute = FindAttribute(entity);
    }

    private IAttr FindAttribute(IEntity entity)
    {
        if (entity == null)
            return null;

        // The name match is exact, and the result is null when no attribute matches; the three
        // true flags are passed through unchanged.
        return entity.GetAttributes(true, true, true).Find(a => a.Name == AttributeName);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
        if (Attribute != null)
        {
            var attributeId = Attribute.Identifier;
            // Renaming the attribute's identifier writes the new name back into the token text.
            attributeId.Changed += () => AttributeName = attributeId.Name;
            identifiers.Add(attributeId);
        }
    }

    internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
    {
        if (Attribute == null)
        {
            errors.AddError(ProblemDescriptions.CE6706__COULD_NOT_FIND_ATTRIBUTE(AttributeName), Range);
            return DataType.Unknown;
        }

        // Hashed string attributes exist on the entity but cannot be used in these expressions, so
        // the step reports them as unsupported.
        if (Attribute.Type is HashedStringAttributeType)
        {
            errors.AddError(ProblemDescriptions.CE6707__ATTRIBUTE_TYPE_NOT_SUPPORTED_BY_MICROFLOW_EXPRESSIONS(
                Description.TypeAndName(Attribute, false), Description.Type(Attribute.Type, false)), Range);
            return DataType.Unknown;
        }

        return DataType.FromAttribute(Attribute);
    }

    public override string ToString()
    {
        return attributeToken.Text;
    }
}
}
