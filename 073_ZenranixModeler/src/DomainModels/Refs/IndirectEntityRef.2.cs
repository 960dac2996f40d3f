/*
 * Reaches an entity by following a chain of EntityRefSteps. The destination is the last step's
 * entity, and the path is a StepsEntityPath built from every step in order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [UINameAttribute("Entity")]
  [ModelClass("DomainModels", "IndirectEntityRef", SdkName = "DomainModels$IndirectEntityRef")]
  public sealed class IndirectEntityRef : EntityRef
  {
    private readonly IList<EntityRefStep> steps;

    /// <summary>
    /// Needs at least one step, because Last throws on an empty list.
    /// </summary>
    public override EntityIdentifier DestinationEntityId {
      get {
        return Steps.Last().DestinationEntityId;
      }
    }

    public override EntityPath ToPath()
    {
      return new StepsEntityPath(Steps.Select(step => step.ToPath()).ToList());
    }

    public IndirectEntityRef(IDocumentObject container, IEnumerable<EntityRefStep> steps)
      : base(container)
    {
      // Copies the sequence into its own list, then sets each step's container to this through
      // UndoManager.JustDo.
      this.steps = new List<EntityRefStep>(steps);
      foreach (EntityRefStep element in Steps)
        UndoManager.JustDo(this, () => element.Container = this);
    }

    [UsedImplicitly]
    private IndirectEntityRef(IDocumentObject container)
      : this(container, new EntityRefStep[0])
    { }

    /// <summary>
    /// The list is exposed directly, and steps added to it later are not reparented by this class.
    /// </summary>
    [ModelProperty("Steps", RetentionType.Embed, SdkName = "steps")]
    public IList<EntityRefStep> Steps {
      get {
        return this.steps;
      }
    }
  }
}
