/*
 * Defines a fixed 20-by-20 error event node with no outgoing flows and no properties of its own.
 * It accepts at most one incoming sequence flow, and only from an object in the same collection;
 * other flows are accepted freely. Post-processing, usage collection and part of checking are
 * forwarded to a lazily resolved breakpoint manager shared by all instances. Check also reports
 * CE0076 when the node sits inside a LoopedActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ErrorEvent", SdkName="Microflows$ErrorEvent")]
	public sealed class ErrorEvent : MicroflowObject, ICopyable, IDeletable, IPostprocess
	{
		public override bool IsResizable =>false;

		/// <summary>
		/// Created on first Value access and shared across all ErrorEvent instances.
		/// </summary>
		private static readonly Lazy<IBreakpointManager> breakpointManager = new Lazy<IBreakpointManager>(ServiceLocator.ObsoleteResolve<IBreakpointManager>);
		public ErrorEvent(IMicroflowObjectCollection container, Location relativeMiddlePoint)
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
		private ErrorEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			SequenceFlow sequenceFlow = flow as SequenceFlow;
			List<SequenceFlow> sequenceFlows = GetIncomingSequenceFlows();
			if (sequenceFlow?.Origin != null)
			{
				// Limits the event to one incoming sequence flow. Example: with flow F attached, a
				// second flow G is refused, while F itself still passes.
				if (sequenceFlows.Count > 0 && sequenceFlows[0] != sequenceFlow)
					return false;

				// Sequence flows from another collection, such as from inside a loop body, are
				// refused.
				if (sequenceFlow.Origin.Container != Container)
					return false;

				// Rejects the flow if any other listed incoming flow shares its origin.
				return sequenceFlows.All(incomingFlow => incomingFlow == flow || incomingFlow.Origin != flow.Origin);
			}

			// Reached for non-sequence flows and for sequence flows without an origin; both are
			// accepted.
			return true;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}

		public void Postprocess()
		{
			breakpointManager.Value.Postprocess(this);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			// The event holds no expressions, so only breakpoint usages are reported.
			breakpointManager.Value.CollectUsages(addUsage, this);
		}

		public override void Check(IProblems problems)
		{
			// Raised when the collection holding the event is owned by a LoopedActivity; the
			// breakpoint check still runs afterwards.
			if (ContainerInternal.Container is LoopedActivity)
			{
				problems.AddError(ProblemDescriptions.CE0076__ERROR_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP).At(this);
			}
			breakpointManager.Value.Check(this, problems);
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public override string GetHelpPageName()
		{
			return "error-event";
		}
	}
}
