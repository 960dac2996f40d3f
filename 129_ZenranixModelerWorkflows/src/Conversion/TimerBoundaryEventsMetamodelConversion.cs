/*
 * Replaces each old timer boundary event in workflow documents with an interrupting or a
 * non-interrupting timer boundary event, chosen by the old IsInterrupting flag. The old Delay
 * becomes FirstExecutionTime, and the caption, flow and annotation are carried over. The new event
 * goes in place of the old one in its container's BoundaryEvents list. FixIDs runs once per
 * workflow, after all of that workflow's events are replaced.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Conversion
{
    public class TimerBoundaryEventsMetamodelConversion : OneTimeConversionBase
    {
        public override string Name => "TimerBoundaryEventsMetamodelConversion";

        public override void Convert(IProject project)
        {
            foreach (Model.Workflow workflow in project.GetDocuments<Model.Workflow>(
                    ModuleTypeFilter.All,
                    AppStoreModuleFilter.Exclude, true))
            {
                // The matches are copied to an array first, because replacing events changes the
                // workflow tree while it is being walked.
                foreach (OldTimerBoundaryEvent oldTimerBoundaryEvent in workflow.GetAllStorageObjects<OldTimerBoundaryEvent>().ToArray())
                {
                    BoundaryEvent newTimerEvent = ConvertToNewTimerEvent(oldTimerBoundaryEvent);

                    ReplaceOldTimerBoundaryEventInFlow(oldTimerBoundaryEvent, newTimerEvent);
                }

                FixIDs(workflow);
            }
        }

        private static BoundaryEvent ConvertToNewTimerEvent(OldTimerBoundaryEvent oldTimerBoundaryEvent)
        {
            BoundaryEvent newTimerEvent;
            if (!oldTimerBoundaryEvent.IsInterrupting)
            {
                // Both new types are constructed with the old event's container, and both get the
                // same FirstExecutionTime; only the concrete type differs between the branches.
                var nonInterruptingTimerBoundaryEvent = new NonInterruptingTimerBoundaryEvent(oldTimerBoundaryEvent.Container);
                nonInterruptingTimerBoundaryEvent.FirstExecutionTime = oldTimerBoundaryEvent.Delay;
                newTimerEvent = nonInterruptingTimerBoundaryEvent;
            }
            else
            {
                var interruptingTimerBoundaryEvent = new InterruptingTimerBoundaryEvent(oldTimerBoundaryEvent.Container);
                interruptingTimerBoundaryEvent.FirstExecutionTime = oldTimerBoundaryEvent.Delay;
                newTimerEvent = interruptingTimerBoundaryEvent;
            }

            newTimerEvent.Caption = oldTimerBoundaryEvent.Caption;
            newTimerEvent.Flow = oldTimerBoundaryEvent.Flow;
            newTimerEvent.Annotation = oldTimerBoundaryEvent.Annotation;

            return newTimerEvent;
        }

        private void ReplaceOldTimerBoundaryEventInFlow(OldTimerBoundaryEvent oldTimerEventToBeReplaced, BoundaryEvent newTimerEvent)
        {
            oldTimerEventToBeReplaced.Container.BoundaryEvents.ReplaceFirst(oldTimerEventToBeReplaced, newTimerEvent);
        }
    }
}
