/*
 * Holds an optional reference to an enumeration value as a flow's outcome, in an undo-aware
 * wrapper that starts as null. The caption falls back to "(unknown)" when the identifier or its
 * name is missing, and CollectUsages hands the identifier to the usage callback under the
 * "Outcome" label.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "EnumerationValueOutcomeValue", SdkName = "Workflows$EnumerationValueOutcomeValue")]
    public sealed class EnumerationValueOutcomeValue : FlowValue, IHasUsages
    {
        private readonly UndoAware<EnumerationValueIdentifier> _outcomeId;

        public EnumerationValueOutcomeValue(Flow container, EnumerationValueIdentifier enumerationId)
            : this(container)
        {
            UndoManager.JustDo(this, () => OutcomeId = enumerationId);
        }

        public override string ToCaption()
        {
            return OutcomeId?.Name ?? "(unknown)";
        }

        internal override bool IsEqualTo(FlowValue otherValue)
        {
            // The cast yields null for any other FlowValue type, and the null check turns that
            // into false before the identifiers are compared.
            return otherValue as EnumerationValueOutcomeValue is var other && other != null && other.OutcomeId == OutcomeId;
        }

        #region Model properties

        [ModelProperty("Outcome", SdkName = "outcome", Optional = true)]
        public EnumerationValueIdentifier OutcomeId
        {
            get { return _outcomeId.Value; }
            set { _outcomeId.Value = value; }
        }

        #endregion

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // OutcomeId is passed as it is, so the callback can receive null when the optional
            // property is unset.
            addUsage(this, OutcomeId, "Outcome");
        }

        public EnumerationValueOutcomeValue(Flow container) : base(container)
        {
            _outcomeId = new UndoAware<EnumerationValueIdentifier>(this, null);
        }
    }
}
