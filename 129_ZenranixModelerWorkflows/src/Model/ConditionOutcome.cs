/*
 * Base class for outcomes owned by a ConditionOutcomeActivity. Moving left or right delegates to
 * the owner's outcome list, and the Can checks bound the move by the outcome's index in that list.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[ModelClass("Workflows", "ConditionOutcome", SdkName = "Workflows$ConditionOutcome")]
public abstract class ConditionOutcome : Outcome
{
    protected ConditionOutcome(ConditionOutcomeActivity container) : base(container)
    {
    }

    /// <summary>
    /// The cast holds because the constructor accepts only a ConditionOutcomeActivity as container.
    /// </summary>
    internal ConditionOutcomeActivity ConditionActivity => (ConditionOutcomeActivity) this.Container!;

    internal abstract string Caption { get; }

    public override bool CanMoveLeft() => this.ConditionActivity.Outcomes.IndexOf(this) > 0;

    /// <summary>
    /// With three outcomes, the one at index 2 gives 2 &lt; 2, which is false, so the last outcome
    /// cannot move right.
    /// </summary>
    public override bool CanMoveRight() => this.ConditionActivity.Outcomes.IndexOf(this) < this.ConditionActivity.Outcomes.Count - 1;

    public override void MoveLeft() => this.ConditionActivity.MoveOutcomeLeft(this);

    public override void MoveRight() => this.ConditionActivity.MoveOutcomeRight(this);
}
