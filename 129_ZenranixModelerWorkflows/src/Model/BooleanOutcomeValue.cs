/*
 * Holds a true/false outcome attached to a flow in an undo-aware wrapper that starts at
 * DEFAULT_OUTCOME. Its caption is the lowercase literal, and two values match only when both are
 * BooleanOutcomeValue with the same Outcome.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "BooleanOutcomeValue", SdkName = "Workflows$BooleanOutcomeValue")]
    public sealed class BooleanOutcomeValue : FlowValue
    {
        private readonly UndoAware<bool> _outcome;

        public const bool DEFAULT_OUTCOME = false;

        public BooleanOutcomeValue(Flow container, bool outcome)
            : this(container)
        {
            UndoManager.JustDo(this, () => Outcome = outcome);
        }

        public override string ToCaption()
        {
            return Outcome ? "true" : "false";
        }

        internal override bool IsEqualTo(FlowValue otherValue)
        {
            // The var pattern always matches, so the null check does the type test: against a
            // NoValue the cast gives null and the method returns false.
            return otherValue as BooleanOutcomeValue is var other && other != null && other.Outcome == Outcome;
        }

        #region Model properties

        [ModelProperty("Outcome", SdkName = "outcome")]
        public bool Outcome
        {
            get { return _outcome.Value; }
            set { _outcome.Value = value; }
        }

        #endregion

        public BooleanOutcomeValue(Flow container) : base(container)
        {
            _outcome = new UndoAware<bool>(this, DEFAULT_OUTCOME);
        }
    }
}
