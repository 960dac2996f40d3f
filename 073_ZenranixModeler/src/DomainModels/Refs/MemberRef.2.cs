/*
 * Base for references to a member of an entity. It holds an optional IndirectEntityRef that
 * describes how the entity is reached and keeps that reference's container pointed at this object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [ModelClass("DomainModels", "MemberRef", SdkName = "DomainModels$MemberRef")]
  public abstract class MemberRef : DocumentObject<IDocumentObject>
  {
    IndirectEntityRef entityRef;

    protected MemberRef(IDocumentObject container, IndirectEntityRef entityRef)
      : base(container)
    {
      this.entityRef = entityRef;
      // The constructor reparents through UndoManager.JustDo, while the setter assigns the
      // container directly; a null reference leaves nothing to reparent.
      if (EntityRef != null)
        UndoManager.JustDo(this, () => EntityRef.Container = this);
    }

    [ModelProperty("EntityRef", RetentionType.Embed, SdkName = "entityRef", Optional = true)]
    public IndirectEntityRef EntityRef {
      get {
        return this.entityRef;
      }
      protected set {
        entityRef = value;
        if (value != null)
          value.Container = this;
      }
    }
  }
}
