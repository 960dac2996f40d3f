/*
 * A path of one or more steps, each an association and the entity reached through it, kept as a
 * private copy. AddStep returns a new path and leaves this one unchanged; the end point is the
 * last step's entity. The class also builds references and text forms from the steps, checks
 * association kinds against a PathAssociationType, and compares paths step by step in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public class StepsEntityPath : EntityPath
  {
    private readonly IList<EntityPathStep> steps;

    public StepsEntityPath(IList<EntityPathStep> steps)
    {
      Validate.ListArgument(steps, "steps");
      // At least one step is required, so EndPointId can always read a last step.
      Validate.Argument(steps.Any(), "at least one step required");
      // The caller's list is copied, so later changes to it do not reach this path.
      this.steps = new List<EntityPathStep>(steps);
    }

    public StepsEntityPath(params EntityPathStep[] steps) : this(steps.ToList())
    {
    }

    public IList<EntityPathStep> Steps
    {
      get
      {
        return steps;
      }
    }

    public override EntityRef ToRef(IDocumentObject container = null)
    {
      return new IndirectEntityRef(container, steps.Select(step => step.ToRef()));
    }

    public override bool HasSteps
    {
      get
      {
        return true;
      }
    }

    public override EntityPath AddStep(EntityPathStep step)
    {
      // The existing steps are copied into a new list before the new step is appended.
      return new StepsEntityPath(new List<EntityPathStep>(steps)
      {
        step
      });
    }

    public override IEnumerable<IIdentifier> Identifiers
    {
      get
      {
        // Yields the association and then the entity of each step, in path order.
        foreach (EntityPathStep step in steps)
        {
          yield return step.AssociationId;
          yield return step.EntityId;
        }
      }
    }

    public override string ToString()
    {
      StringBuilder builder = new StringBuilder();
      bool first = true;
      foreach (EntityPathStep step in steps)
      {
        if (!first)
        {
          builder.Append("/");
        }
        else
        {
          first = false;
        }
        // For steps (a1, e1) and (a2, e2) the result is a1/e1/a2/e2, built from each identifier's
        // ToString.
        builder.Append(step.AssociationId).Append("/").Append(step.EntityId);
      }
      return builder.ToString();
    }

    public override string GetDescription()
    {
      StringBuilder builder = new StringBuilder();
      for (int i = 0; i < steps.Count; i++)
      {
        if (i > 0)
        {
          builder.Append("/");
        }
        // Same layout as ToString but with identifier names.
        builder.Append(steps[i].AssociationId.Name).Append("/").Append(steps[i].EntityId.Name);
      }
      return builder.ToString();
    }

    public override Result CheckAssociationTypes(Zenranix.Modeler.Projects.IHasContext context, PathAssociationType pathType)
    {
      // Arbitrary accepts any mix of association kinds without resolving them.
      if (pathType == PathAssociationType.Arbitrary)
      {
        return Result.Success();
      }
      for (int i = 0; i < Steps.Count; i++)
      {
        IAssociation assoc = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAssociation>(Steps[i].AssociationId, context);
        // A step whose association cannot be resolved is skipped rather than reported.
        if (assoc == null)
        {
          continue;
        }
        switch (pathType)
        {
          // Ref requires every step to be a reference.
          case PathAssociationType.Ref:
            if (assoc.Type != AssociationType.Reference)
            {
              return Result.Failure("{0} must be a reference (not a reference set).", assoc.TypeAndName(false, true));
            }
            break;
          // RefOrRefSet requires a reference on every step except the last, which may be either
          // kind.
          case PathAssociationType.RefOrRefSet:
            if (i != Steps.Count - 1 && assoc.Type != AssociationType.Reference)
            {
              return Result.Failure("{0} must be a reference (not a reference set).", assoc.TypeAndName(false, true));
            }
            break;
          // RefSet also ends in a reference set: ref, ref, refset passes, while ref, refset,
          // refset fails on the second step.
          case PathAssociationType.RefSet:
            if (i != Steps.Count - 1 && assoc.Type != AssociationType.Reference)
            {
              return Result.Failure("{0} must be a reference (not a reference set).", assoc.TypeAndName(false, true));
            }
            else if (i == Steps.Count - 1 && assoc.Type != AssociationType.ReferenceSet)
            {
              return Result.Failure("{0} must be a reference set (not a reference).", assoc.TypeAndName(false, true));
            }
            break;
        }
      }
      return Result.Success();
    }

    public override EntityIdentifier EndPointId
    {
      get
      {
        return steps.Last().EntityId;
      }
    }

    private bool Equals(StepsEntityPath other)
    {
      if (ReferenceEquals(null, other))
        return false;
      if (ReferenceEquals(this, other))
        return true;

      // Order matters: the same steps in a different order make a different path.
      return other.steps.SequenceEqual(steps);
    }

    public override bool Equals(System.Object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      return Equals(obj as StepsEntityPath);
    }

    public override int GetHashCode()
    {
      // The hash is built from the step hashes in order, matching the ordered equality above.
      return HashUtil.Combine(steps.Select(s => s.GetHashCode()).ToArray());
    }
  }
}
