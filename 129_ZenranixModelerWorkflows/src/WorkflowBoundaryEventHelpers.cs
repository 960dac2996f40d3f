/*
 * Creates timer boundary events on a container and converts an existing timer boundary event
 * between its interrupting and non-interrupting kinds. ChangeBoundaryEventType builds an event of
 * the opposite kind from the old one. It then copies the old flow onto the new event through the
 * copier. Finally it fixes the flow's last activity: an interrupting path ends with an
 * end-of-workflow activity, and a non-interrupting path ends with an end-of-boundary-path
 * activity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System;
using System.Linq;

namespace Zenranix.Modeler.Workflows
{
	public static class WorkflowBoundaryEventHelpers
	{
		/// <summary>
		/// Appends the event and links it back to its container before PostInsert runs, so
		/// PostInsert sees an event that is already placed.
		/// </summary>
		internal static void AddBoundaryEvent(this IBoundaryEventContainer container, BoundaryEvent boundaryEvent)
		{
			container.BoundaryEvents.Add(boundaryEvent);
			boundaryEvent.Container = container;

			WorkflowUtils.PostInsert(boundaryEvent);
		}

		/// <summary>
		/// The action argument is only type-tested, and only the three timer kinds pass; a null
		/// action fails every test and throws. With a null index the event is appended, so with 2
		/// existing events it lands at position 2.
		/// </summary>
		internal static BoundaryEvent AddBoundaryEvent(this IBoundaryEventContainer container, [CanBeNull] IActionBoundaryEvent boundaryEventAction = null, int? index = null)
		{
			BoundaryEvent boundaryEvent;

			if (boundaryEventAction is NonInterruptingTimerBoundaryEvent || 
				boundaryEventAction is InterruptingTimerBoundaryEvent || 
				boundaryEventAction is WaitForTimerActivity)
			{
				boundaryEvent = WorkflowUtils.CreateTimerBoundaryEvent(container);
			}
			else
			{
				throw new ArgumentException("Unsupported boundary event type");
			}

			container.BoundaryEvents.Insert(index ?? container.BoundaryEvents.Count, boundaryEvent);

			return boundaryEvent;
		}

		/// <summary>
		/// The kind flips: a non-interrupting event becomes interrupting and the reverse; any other
		/// type throws ArgumentException.
		/// </summary>
		internal static BoundaryEvent ChangeBoundaryEventType(BoundaryEvent boundaryEvent, [CanBeNull] ICopier copier)
		{
			BoundaryEvent newBoundaryEvent;

			switch (boundaryEvent)
			{
				case NonInterruptingTimerBoundaryEvent nonInterruptingTimerBoundaryEvent:
					newBoundaryEvent = ChangeExistingBoundaryToInterruptingTimerBoundaryEvent(nonInterruptingTimerBoundaryEvent);
					break;
				case InterruptingTimerBoundaryEvent interruptingTimerBoundaryEvent:
					newBoundaryEvent = ChangeExistingBoundaryToNonInterruptingTimerBoundaryEvent(interruptingTimerBoundaryEvent);
					break;
				default:
					throw new ArgumentException("Unsupported boundary event type");
			}
			// The copied flow replaces any flow set while building the new event, and it is owned
			// by newBoundaryEvent.
			newBoundaryEvent.Flow = copier.MakeCopy(boundaryEvent.Flow, newBoundaryEvent);

			// This must come after the flow copy because it edits the copied flow's activities.
			ChangeBoundaryEventFinalActivity(newBoundaryEvent);

			return newBoundaryEvent;
		}

		private static InterruptingTimerBoundaryEvent ChangeExistingBoundaryToInterruptingTimerBoundaryEvent(NonInterruptingTimerBoundaryEvent boundaryEvent)
		{
			if (boundaryEvent == null)
			{
				return null;
			}

			var firstExecutionTime = boundaryEvent.FirstExecutionTime;
			
			return new InterruptingTimerBoundaryEvent(boundaryEvent.Container)
			{
				Caption = boundaryEvent.Caption,
				FirstExecutionTime = firstExecutionTime ?? MicroflowExpression.FromString("addDays([%CurrentDateTime%], 1)")
			};
		}

		private static NonInterruptingTimerBoundaryEvent ChangeExistingBoundaryToNonInterruptingTimerBoundaryEvent(InterruptingTimerBoundaryEvent boundaryEvent)
		{
			if (boundaryEvent == null)
			{
				return null;
			}

			var firstExecutionTime = boundaryEvent.FirstExecutionTime;
			
			return new NonInterruptingTimerBoundaryEvent(boundaryEvent.Container)
			{
				Caption = boundaryEvent.Caption,
				FirstExecutionTime = firstExecutionTime ?? MicroflowExpression.FromString("addDays([%CurrentDateTime%], 1)"),
				Flow = boundaryEvent.Flow
			};
		}

		private static void ChangeBoundaryEventFinalActivity(BoundaryEvent boundaryEvent)
		{
			// An empty flow gives null, which matches neither terminal type, so the matching end
			// activity is simply appended.
			var lastActivity = boundaryEvent.Flow.Activities.LastOrDefault();

			// boundary path has to end with EndWorkflowActivity if it's interrupting || boundary path has to end with EndOfBoundaryEventPathActivity if it's non-interrupting
			if (IsInterruptingBoundaryEvent(boundaryEvent) && !(lastActivity is EndWorkflowActivity))
			{
				// The terminal of the other kind is removed first so the path does not end with
				// two terminators.
				if (lastActivity is EndOfBoundaryEventPathActivity)
				{
					boundaryEvent.Flow.Activities.Remove(lastActivity);
				}

				WorkflowUtils.AddToFlow(WorkflowUtils.CreateEndActivity(), boundaryEvent.Flow);
			}
			else if (!IsInterruptingBoundaryEvent(boundaryEvent) && !(lastActivity is EndOfBoundaryEventPathActivity))
			{
				if (lastActivity is EndWorkflowActivity)
				{
					boundaryEvent.Flow.Activities.Remove(lastActivity);
				}

				WorkflowUtils.AddToFlow(WorkflowUtils.CreateEndOfBoundaryEventPath(), boundaryEvent.Flow);
			}
		}

		public static bool IsInterruptingBoundaryEvent(BoundaryEvent boundaryEvent)
		{
			return boundaryEvent is InterruptingTimerBoundaryEvent;
		}
	}
}
