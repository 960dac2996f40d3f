/*
 * Defines a fixed 20-by-20 continue event node with incoming flows only. Annotation flows are
 * always accepted. A sequence flow is accepted only when its origin sits in the same object
 * collection. Check adds CE0048 when the owner of that collection is not a LoopedActivity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ContinueEvent", SdkName="Microflows$ContinueEvent")]
	public sealed class ContinueEvent : MicroflowObject, ICopyable, IDeletable
	{
		public override bool IsResizable =>false;

		public ContinueEvent(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container, relativeMiddlePoint)
		{
			UndoManager.JustDo(this, () =>
			{
				var size = new Dimensions(20, 20);
				SizeStorage = size;
				return size;
			});
		}

		#pragma warning disable 414    //needed by NewItemService to create a new persistable with only a container
		[UsedImplicitly]
		private ContinueEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// Annotation flows skip the origin test entirely.
			if (flow is AnnotationFlow)
				return true;

			var sequenceFlow = flow as SequenceFlow;
			// Non-sequence flows and sequence flows still lacking an origin are refused.
			if (sequenceFlow?.Origin == null)
				return false;

			// Accepts the flow only when source and event share one collection, so a flow from
			// outside the loop body is refused.
			return sequenceFlow.Origin.Container == Container;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public override void Check(IProblems problems)
		{
			// Looks one level up: the owner of the collection holding the event must itself be a
			// LoopedActivity.
			if (!(ContainerInternal.Container is LoopedActivity))
			{
				problems.AddError(ProblemDescriptions.CE0048__CONTINUE_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS).At(this);
			}
		}

		public override string GetHelpPageName()
		{
			return "continue-event";
		}
	}
}
