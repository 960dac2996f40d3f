/*
 * An entity path made of one or more association/entity steps, ending at the last step's target
 * entity. The steps are copied at construction. AddStep returns a new path instead of changing
 * this one. CheckAssociationTypes resolves each association against the previous step's target, or
 * against the context object for the first step. Equality and hashing follow the step sequence in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public class StepsEntityPath : EntityPath
    {
        private readonly IList<EntityPathStep> steps;

        public StepsEntityPath(IList<EntityPathStep> steps)
        {
            // At least one step is required, which keeps steps.Count - 1 a valid index for
            // EndPointId.
            Validate.ListArgument(steps, nameof(steps));
            Validate.Argument(steps.Any(), "at least one step required");

            // Copies the list so that later changes to the caller's list do not reach this path.
            this.steps = new List<EntityPathStep>(steps);
        }

        public StepsEntityPath(params EntityPathStep[] steps)
            : this(steps.ToList())
        {
        }

        public IList<EntityPathStep> Steps
        {
            get { return steps; }
        }

        public override EntityRef ToRef(IDocumentObject container = null)
        {
            return new IndirectEntityRef(container, steps.Select(step => step.ToRef()));
        }

        public override bool HasSteps
        {
            get { return true; }
        }

        public override EntityPath AddStep(EntityPathStep step)
        {
            // Builds a fresh path from a copy of the steps plus the new step, leaving this path
            // unchanged.
            return new StepsEntityPath(new List<EntityPathStep>(steps) { step });
        }

        public override IEnumerable<IIdentifier> Identifiers
        {
            get
            {
                // Yields the association identifier and then the entity identifier for each step,
                // in order.
                foreach (var step in steps)
                {
                    yield return step.AssociationId;
                    yield return step.EntityId;
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            var first = true;
            foreach (var step in steps)
            {
                if (!first)
                {
                    sb.Append("/");
                }
                else
                {
                    first = false;
                }

                // Steps A1/E1 and A2/E2 render as "A1/E1/A2/E2".
                sb.Append(step.AssociationId).Append("/").Append(step.EntityId);
            }
            return sb.ToString();
        }

        public override string GetDescription()
        {
            var sb = new StringBuilder();
            for (var i = 0; i < steps.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("/");
                }

                // Same layout as ToString, but uses the identifiers' names.
                sb.Append(this.steps[i].AssociationId.Name)
                    .Append("/")
                    .Append(this.steps[i].EntityId.Name);
            }
            return sb.ToString();
        }

        public override Result CheckAssociationTypes(IHasContext context, PathAssociationType pathType, IEntity contextObject = null)
        {
            // Arbitrary path types accept any association, so nothing is resolved.
            if (pathType == PathAssociationType.Arbitrary)
            {
                return Result.Success();
            }
            for (var i = 0; i < Steps.Count; i++)
            {
                // The first step is resolved against contextObject, and each later step against
                // the entity the previous step leads to.
                var association = Steps[i].AssociationId.ResolveSystemAware(context, i > 0 ? Steps[i-1].EntityId.Resolve<IEntity>(context) : contextObject);
                // Associations that do not resolve are skipped, not reported.
                if (association != null)
                {
                    switch (pathType)
                    {
                        case PathAssociationType.Ref:
                            // Ref requires every step to be a single reference.
                            if (association.Type != AssociationType.Reference)
                            {
                                return Result.Failure(
                                    "{0} must be a reference (not a reference set).",
                                    Description.TypeAndName(association, false, true));
                            }
                            break;

                        case PathAssociationType.RefOrRefSet:
                            // RefOrRefSet lets only the last step be a reference set.
                            if (i != Steps.Count-1 && association.Type != AssociationType.Reference)
                            {
                                return Result.Failure(
                                    "{0} must be a reference (not a reference set).",
                                    Description.TypeAndName(association, false, true));
                            }
                            break;

                        case PathAssociationType.RefSet:
                            // RefSet needs references before the last step and a reference set at
                            // the last. For three steps, steps 0 and 1 must be Reference and step
                            // 2 must be ReferenceSet.
                            if (i != Steps.Count-1 && association.Type != AssociationType.Reference)
                            {
                                return Result.Failure(
                                    "{0} must be a reference (not a reference set).",
                                    Description.TypeAndName(association, false, true));
                            }
                            if (i == Steps.Count-1 && association.Type != AssociationType.ReferenceSet)
                            {
                                return Result.Failure(
                                    "{0} must be a reference set (not a reference).",
                                    Description.TypeAndName(association, false, true));
                            }
                            break;
                    }
                }
            }
            return Result.Success();
        }

        /// <summary>
        /// The endpoint is the last step's target entity.
        /// </summary>
        public override EntityIdentifier EndPointId => steps[steps.Count - 1].EntityId;

        #region Equality

        private bool Equals(StepsEntityPath other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Paths are equal when their steps match pairwise in the same order.
            return other.steps.SequenceEqual(this.steps);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as StepsEntityPath);
        }

        public override int GetHashCode()
        {
            // Hashes the step hashes in order, matching SequenceEqual.
            return HashUtil.Combine(this.steps.Select(s => s.GetHashCode()).ToArray());
        }

        #endregion
    }
}
