/*
 * Member reference to one association, optionally reached through the IndirectEntityRef path held
 * by the MemberRef base. The association identifier is the persisted embedded property and is
 * reported as a usage.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [ModelClass("DomainModels", "AssociationRef", SdkName = "DomainModels$AssociationRef")]
  public sealed class AssociationRef : MemberRef, IHasUsages
  {
    /// <summary>
    /// Never null, because both the constructor and the private setter reject null.
    /// </summary>
    AssociationIdentifier associationId;

    public AssociationRef(IDocumentObject container, IndirectEntityRef entityRef, [NotNull] AssociationIdentifier associationId)
      : base(container, entityRef)
    {
      if (associationId == null)
        throw new System.ArgumentNullException("associationId");
      this.associationId = associationId;
    }

    /// <summary>
    /// Fills a placeholder identifier so the non-null rule holds without a real association.
    /// </summary>
    [UsedImplicitly]
    private AssociationRef(IDocumentObject container)
      : this(container, null, AssociationIdentifier.FromString("Dummy.Association"))
    { }

    [ModelProperty("Association", RetentionType.Embed, SdkName = "association")]
    public AssociationIdentifier AssociationId {
      get {
        return associationId;
      }
      private set {
        if (value == null)
          throw new System.ArgumentNullException("value");
        this.associationId = value;
      }
    }

    public void CollectUsages(UsagesInfo usages)
    {
      usages.AddUsage(this, AssociationId, "Association");
    }
  }
}
