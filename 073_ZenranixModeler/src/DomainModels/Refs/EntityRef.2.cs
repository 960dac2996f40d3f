/*
 * Abstract base for entity references: subclasses supply the destination entity and an EntityPath,
 * and the shared description is built from that path.
 */
using System;
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [ModelClass("DomainModels", "EntityRef", SdkName = "DomainModels$EntityRef")]
  public abstract class EntityRef : DocumentObject<IDocumentObject>, IDescribable
  {
    public abstract EntityIdentifier DestinationEntityId { get; }

    public abstract EntityPath ToPath();

    /// <summary>
    /// The path is built only when the requested level is Long or higher; shorter levels give just
    /// the type.
    /// </summary>
    string IDescribable.GetCustomDescription(DescriptionType descriptionType)
    {
      var builder = new StringBuilder();
      builder.Append(Description.Type(GetType()));
      if (descriptionType >= DescriptionType.Long)
        builder.Append(" [" + ToPath().GetDescription() + "]");
      return builder.ToString();
    }

    protected EntityRef(IDocumentObject container)
      : base(container)
    { }
  }
}
