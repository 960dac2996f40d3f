using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP012RepeatedCommit;

/// <summary>
/// Stores a commit activity and the commited object.
/// </summary>
class CommittingActivityAndVariable
{
    /// <summary>
    /// Equality and hashing use this object's ID together with the variable.
    /// </summary>
    public readonly IMicroflowObject microflowObject;

    /// <summary>
    /// The committed variable.
    /// </summary>
    public Variable variable;

    /// <param name = "microflowObject">A commit activity.</param>
    /// <param name = "variable">Commited variable.</param>
    public CommittingActivityAndVariable(IMicroflowObject microflowObject, Variable variable)
    {
        this.microflowObject = microflowObject;
        this.variable = variable;
    }

    /// <param name = "microflowObject">The operation to be used in look up.</param>
    /// <returns>
    /// The returned option is empty if no object can be created e.g.  passed microflowObject
    /// is not of type microflow object operation.
    /// </returns>
    public static Option<CommittingActivityAndVariable> From(IMicroflowObject microflowObject)
    {
        if (microflowObject is not ActionActivity microflowActionActivity)
        {
            return Option.None;
        }

        switch (microflowActionActivity.Action)
        {
            case CommitAction commitAction:
                return Option.Some(new CommittingActivityAndVariable(microflowObject, commitAction.GetVariable()));
            // A change only commits, and so counts, when its Commit setting is not No.
            case ChangeAction changeAction when changeAction.Commit != CommitEnum.No:
                return Option.Some(new CommittingActivityAndVariable(microflowObject, changeAction.GetChangeVariable()));
            default:
                return Option.None;
        }
    }

    /// <summary>
    /// True when the other record is a different activity, meaning a different object and a
    /// different ID, that commits the same variable. This marks the variable as committed more than
    /// once.
    /// </summary>
    public bool IsRepeating(CommittingActivityAndVariable other)
    {
        return
            ReferenceEquals(this, other) == false &&
            microflowObject.ID != other.microflowObject.ID &&
            other.variable.Equals(variable);
    }

    public override bool Equals(object obj)
    {
        return (obj is CommittingActivityAndVariable other) && this.equalityComparerImplementation.Equals(this, other);
    }

    public override int GetHashCode()
    {
        return this.equalityComparerImplementation.GetHashCode(this);
    }

    /// <summary>
    /// Built for each instance and delegates to the static Compare and ComputeHashCode, so Equals
    /// and GetHashCode stay consistent.
    /// </summary>
    private readonly IEqualityComparer<CommittingActivityAndVariable> equalityComparerImplementation
        = new GenericEqualityComparer<CommittingActivityAndVariable>(Compare, ComputeHashCode);

    private static int ComputeHashCode(CommittingActivityAndVariable one)
    {
        // The ID hash is multiplied by 397 before the XOR, so swapping hash contributions between
        // the two fields gives different results.
        return one.microflowObject.ID.GetHashCode() * 397 ^
               one.variable.GetHashCode();
    }

    private static bool Compare(CommittingActivityAndVariable one, CommittingActivityAndVariable two)
    {
        return one.microflowObject.ID == two.microflowObject.ID &&
               one.variable.Equals(two.variable);
    }
}
