/*
 * Defines a fixed 20-by-20 break event node that takes incoming flows but never outgoing ones.
 * Annotation flows always connect. A sequence flow connects only from an object in the same
 * collection. Check reports CE0025 unless the collection holding the event belongs to a
 * LoopedActivity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "BreakEvent", SdkName="Microflows$BreakEvent")]
	public sealed class BreakEvent : MicroflowObject, ICopyable, IDeletable
	{
		public override bool IsResizable =>false;

		public BreakEvent(IMicroflowObjectCollection container, Location relativeMiddlePoint)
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
		private BreakEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// Accepted before any origin test, whatever the annotation flow starts from.
			if (flow is AnnotationFlow)
				return true;

			var sequenceFlow = flow as SequenceFlow;
			// Any flow that is not a sequence flow, or has no origin yet, is rejected here.
			if (sequenceFlow?.Origin == null)
				return false;

			// Rejects sequence flows that cross a collection boundary, such as one from outside
			// the loop body.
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
			// ContainerInternal.Container is the owner of the collection holding this event; at
			// the microflow's top level it is not a LoopedActivity, so the error is raised.
			if (!(ContainerInternal.Container is LoopedActivity))
			{
				problems.AddError(ProblemDescriptions.CE0025__BREAK_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS).At(this);
			}
		}

		public override string GetHelpPageName()
		{
			return "break-event";
		}
	}
}
