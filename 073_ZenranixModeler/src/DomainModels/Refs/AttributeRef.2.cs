/*
 * Member reference to one attribute, optionally reached through an entity path inherited from
 * MemberRef. It converts itself to an AttributePath, describes itself from that path and reports
 * the attribute as a usage.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [UINameAttribute("Attribute")]
  [ModelClass("DomainModels", "AttributeRef", SdkName = "DomainModels$AttributeRef")]
  public sealed class AttributeRef : MemberRef, IDescribable, IHasUsages
  {
    AttributeIdentifier attributeId;

    /// <summary>
    /// With no entity path, the AttributePath gets a null entity part instead of throwing.
    /// </summary>
    public AttributePath ToPath()
    {
      return new AttributePath(EntityRef?.ToPath(), AttributeId);
    }

    /// <summary>
    /// Short descriptions give only the type; Long and any higher level also add the path's
    /// description in brackets.
    /// </summary>
    string IDescribable.GetCustomDescription(DescriptionType descriptionType)
    {
      var builder = new System.Text.StringBuilder();
      builder.Append(Description.Type(GetType()));
      if (descriptionType >= DescriptionType.Long)
        builder.Append(" [" + ToPath().GetDescription() + "]");
      return builder.ToString();
    }

    public AttributeRef(IDocumentObject container, IndirectEntityRef entityRef, [NotNull] AttributeIdentifier attributeId)
      : base(container, entityRef)
    {
      if (attributeId == null)
        throw new ArgumentNullException("attributeId");
      this.attributeId = attributeId;
    }

    /// <summary>
    /// The placeholder identifier keeps attributeId non-null for this constructor.
    /// </summary>
    [UsedImplicitly]
    private AttributeRef(IDocumentObject container)
      : this(container, null, AttributeIdentifier.FromString("Dummy.Dummy.Attribute"))
    { }

    [ModelProperty("Attribute", RetentionType.Embed, SdkName = "attribute")]
    public AttributeIdentifier AttributeId {
      get {
        return attributeId;
      }
      // Keeps the same null rule as the constructor, so attributeId is never null.
      private set {
        if (value == null)
          throw new ArgumentNullException("value");
        this.attributeId = value;
      }
    }

    public void CollectUsages(UsagesInfo usages)
    {
      usages.AddUsage(this, AttributeId, "Attribute");
    }
  }
}
