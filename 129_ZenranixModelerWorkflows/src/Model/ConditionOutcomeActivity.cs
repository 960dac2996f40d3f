/*
 * Base class for activities whose outgoing outcomes follow the type of a condition source supplied
 * by subclasses through ConditionType, SourceName and GetTypeProblem. Check validates outcomes
 * only when that type is known. It first reports a type problem, then whether the outcomes no
 * longer match the type, then each outcome's own check. ShouldRegenerateOutcomes compares the
 * current outcomes with the set the type implies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[ModelClass("Workflows", "ConditionOutcomeActivity", SdkName = "Workflows$ConditionOutcomeActivity")]
public abstract class ConditionOutcomeActivity : WorkflowActivity, IPostprocess
{
    private readonly UndoAwareList<ConditionOutcome> outcomes;

    protected ConditionOutcomeActivity(Flow container) : base(container)
    {
        this.outcomes = new UndoAwareList<ConditionOutcome>(this);
    }

    [ModelProperty("Outcomes", RetentionType.Snapshot, SdkName = "outcomes", IsPublic = true, Mergeable = true)]
    public IList<ConditionOutcome> Outcomes => this.outcomes;

    internal abstract string SourceName { get; }

    internal abstract DataType ConditionType { get; }

    internal abstract Option<ProblemDescription> GetTypeProblem();

    public abstract void Postprocess();

    public void MoveOutcomeLeft(ConditionOutcome outcome) => this.outcomes.MoveUp(outcome);

    public void MoveOutcomeRight(ConditionOutcome outcome) => this.outcomes.MoveDown(outcome);

    internal override void Check(IProblems problems)
    {
        base.Check(problems);
        if (this.ConditionType.IsKnown)
        {
            this.CheckOutgoingFlows(problems, this.ConditionType);
        }
    }

    /// <summary>
    /// Unknown type: any outcome is a mismatch. Boolean: exactly one true and one false outcome.
    /// Enumeration: one outcome per value plus exactly one without a value (false if the
    /// enumeration does not resolve). Void: exactly one VoidConditionOutcome. Any other kind
    /// returns false. Only outcomes of the matching subtype are counted.
    /// </summary>
    public bool ShouldRegenerateOutcomes()
    {
        if (!this.ConditionType.IsKnown)
        {
            return this.Outcomes.Any();
        }
        if (this.ConditionType.Kind == DataTypeKind.Boolean)
        {
            var @default = new[] {true, false};
            var actual = this.Outcomes.OfType<BooleanConditionOutcome>().Select(o => o.Value).ToArray();
            // Except is a set difference, so duplicates collapse. Outcomes true,true leave false
            // in the excess and return true; the length check catches other duplicates.
            var excess = @default.Except(actual);
            if (actual.Length != @default.Length || excess.Any())
            {
                return true;
            }
        }
        else if (this.ConditionType.Kind == DataTypeKind.Enumeration)
        {
            var enumeration = this.ConditionType.EnumerationId?.Resolve(this);
            if (enumeration != null)
            {
                var actual = this.Outcomes.OfType<EnumerationValueConditionOutcome>().Where(x => x.ValueId != null).Select(o => o.ValueId!).ToArray();
                var @default = enumeration.Values.ToArray();
                var excess = @default.Where(v => !actual.Contains(v.Identifier));
                var hasNoValueOutcomes = this.Outcomes.OfType<EnumerationValueConditionOutcome>().Count(o => o.ValueId == null);
                // With values A,B and outcomes A, B and one without a value, this returns false;
                // dropping the valueless outcome or adding a second one returns true.
                if (actual.Length != @default.Length || excess.Any() || hasNoValueOutcomes != 1)
                {
                    return true;
                }
            }
        }
        else if (this.ConditionType.Kind == DataTypeKind.Void)
        {
            var hasNoValueOutcomes = this.Outcomes.OfType<VoidConditionOutcome>().Count();
            if (hasNoValueOutcomes != 1)
            {
                return true;
            }
        }
        return false;
    }

    private void CheckOutgoingFlows(IProblems problems, DataType type)
    {
        var typeProblem = this.GetTypeProblem();
        if (typeProblem.HasValue)
        {
            problems.AddError(typeProblem.Value).At(this);
            // A wrong type skips both the regeneration check and the per-outcome checks, since
            // outcomes for an invalid type mean nothing.
            return;
        }
        if (this.ShouldRegenerateOutcomes())
        {
            problems.AddError(ProblemDescriptions.CE6686__CURRENT_OUTCOMES_NO_LONGER_MATCH_SOURCE(Description.Type(this),
                this.SourceName)).At(this);
        }
        // Outcomes are still checked individually after a mismatch error.
        foreach (var outcome in this.Outcomes) 
        {
            outcome.Check(problems);
        }
    }
}
