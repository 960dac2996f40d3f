/*
 * Moves old state change handlers, both from the project's workflow settings and from each
 * workflow document, onto workflow event handlers. There are two old handler slots, one for
 * workflows and one for user tasks. Each filled slot becomes a new event handler subscribed to a
 * fixed list of event types, unless its microflow has one of two fixed names; in that case the
 * handler is only dropped. Every old slot is then set to null, and FixIDs runs on the settings and
 * on each workflow after their handlers change. Each created handler gets documentation text, and
 * its microflow gets an annotation telling the modeler what still has to be adapted.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Conversion
{
    public class StateChangeEventHandlerConversion : OneTimeConversionBase
    {
        public override string Name => "StateChangeEventHandlerConversion";

        public override void Convert(IProject project)
        {
            // System projects are left entirely unchanged.
            if (project.IsSystemProject)
            {
                return;
            }

            WorkflowsProjectSettingsPart workflowsSettings = project.Settings.GetPart<WorkflowsProjectSettingsPart>();

            if (workflowsSettings.OldWorkflowOnStateChangeEvent != null)
            {
                if (!IsWorkflowCommons(workflowsSettings.OldWorkflowOnStateChangeEvent))
                {
                    // The new handler is appended, so handlers already in OnWorkflowEvent keep
                    // their order.
                    workflowsSettings.OnWorkflowEvent.Add(CreateHandler(workflowsSettings, workflowsSettings.OldWorkflowOnStateChangeEvent, WorkflowEventTypes, "workflow"));
                }

                // The slot is cleared even when no handler was created, so the old setting never
                // survives the conversion.
                workflowsSettings.OldWorkflowOnStateChangeEvent = null;
            }

            if (workflowsSettings.OldUserTaskOnStateChangeEvent != null)
            {
                if (!IsWorkflowCommons(workflowsSettings.OldUserTaskOnStateChangeEvent))
                {
                    workflowsSettings.OnWorkflowEvent.Add(CreateHandler(workflowsSettings, workflowsSettings.OldUserTaskOnStateChangeEvent, UserTaskEventTypes, "user task"));
                }

                workflowsSettings.OldUserTaskOnStateChangeEvent = null;
            }

            FixIDs(workflowsSettings);

            // Workflow documents get the same two-step treatment as the project settings, with the
            // workflow itself as the container of the new handlers.
            foreach (Model.Workflow wf in project.GetDocuments<Model.Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.Exclude, true))
            {
                if (wf.OldWorkflowOnStateChangeEvent != null)
                {
                    if (!IsWorkflowCommons(wf.OldWorkflowOnStateChangeEvent))
                    {
                        wf.OnWorkflowEvent.Add(CreateHandler(wf, wf.OldWorkflowOnStateChangeEvent, WorkflowEventTypes, "workflow"));
                    }

                    wf.OldWorkflowOnStateChangeEvent = null;
                }

                if (wf.OldUserTaskOnStateChangeEvent != null)
                {
                    if (!IsWorkflowCommons(wf.OldUserTaskOnStateChangeEvent))
                    {
                        wf.OnWorkflowEvent.Add(CreateHandler(wf, wf.OldUserTaskOnStateChangeEvent, UserTaskEventTypes, "user task"));
                    }

                    wf.OldUserTaskOnStateChangeEvent = null;
                }

                FixIDs(wf);
            }
        }

        /// <summary>
        /// Compares the microflow's full name with two fixed names. A match means the old handler
        /// is discarded without a replacement.
        /// </summary>
        private static bool IsWorkflowCommons(MicroflowEventHandler handler)
        {
            string name = handler.Microflow.Identifier.FullName;
            return name == "WorkflowCommons.OCh_Workflow_State" || name == "WorkflowCommons.OCh_WorkflowUserTask_State";
        }

        /// <summary>
        /// Thirteen workflow-level event types. A converted workflow handler is subscribed to all
        /// of them, and the generated text asks the modeler to narrow the choice.
        /// </summary>
        private static readonly IList<WorkflowEventType> WorkflowEventTypes = new List<WorkflowEventType>
            {
                WorkflowEventType.WorkflowAborted,
                WorkflowEventType.WorkflowCompleted,
                WorkflowEventType.WorkflowConflicted,
                WorkflowEventType.WorkflowFailed,
                WorkflowEventType.WorkflowInitiated,
                WorkflowEventType.WorkflowJumpToOptionApplied,
                WorkflowEventType.WorkflowPaused,
                WorkflowEventType.WorkflowResolved,
                WorkflowEventType.WorkflowRestarted,
                WorkflowEventType.WorkflowRetried,
                WorkflowEventType.WorkflowUnpaused,
                WorkflowEventType.WorkflowUpdated,
                WorkflowEventType.WorkflowUpgraded
            };

        /// <summary>
        /// Three user task event types, used for converted user task handlers.
        /// </summary>
        private static readonly IList<WorkflowEventType> UserTaskEventTypes = new List<WorkflowEventType>
            {
                WorkflowEventType.MultiUserTaskOutcomeSelected,
                WorkflowEventType.UserTaskEnded,
                WorkflowEventType.UserTaskStarted,
            };

        /// <summary>
        /// Takes the element name as {0} and the GetActions text as {1}; the result becomes the
        /// handler's Documentation.
        /// </summary>
        private const string DOCUMENTATION_TEXT = @"We moved your {0} state change handler here,
because state change handlers are no longer supported in Zenranix 11.

{1}";

        /// <summary>
        /// Takes only the GetActions text, as {0}; the result is placed in the microflow's
        /// annotation note.
        /// </summary>
        private const string ANNOTATION_TEXT = @"This microflow was previously used as a state change handler, which are no longer supported in Zenranix 11.

TODO: Adapt this microflow to be a workflow event handler.

{0}";

        /// <summary>
        /// Takes the element name as {0}, which gives for example "all user task related events",
        /// and MIGRATION_GUIDE_LINK as {1}.
        /// </summary>
        private const string ACTIONS_TEXT = @"You still need to change it in the following way:
- Decide which workflow events are needed (When section below).
- For now we've selected all {0} related events.
- Change the arguments to a System.WorkflowEvent, a System.WorkflowRecord and a System.ActivityRecord.
- Refactor the logic of the microflow to extract the right changes from these arguments.

For more information refer to the Zenranix 11 migration guide for workflows ({1}).";

        private const string MIGRATION_GUIDE_LINK = "https://docs.vendor.example/refguide11/upgrading-from-10-to-11/";

        /// <summary>
        /// Builds a handler owned by container that reuses the old MicroflowEventHandler object and
        /// copies events into its EventTypes. As a side effect, it adds a note to that handler's
        /// microflow. A microflow used by both old slots, or by several workflows, receives one
        /// note per call.
        /// </summary>
        private static WorkflowEventHandler CreateHandler(IDocumentObject container,
                                                          MicroflowEventHandler stateChangeHandler,
                                                          IList<WorkflowEventType> events,
                                                          string element)
        {
            WorkflowEventHandler handler = new WorkflowEventHandler(container)
                   {
                       Description = Localizations.I18n("TODO: Change {0} to an Event handler.", stateChangeHandler.Microflow.Identifier.FullName),
                       MicroflowEventHandler = stateChangeHandler,
                       Documentation = GetDocumentation(element),
                   };
            handler.EventTypes.AddRange(events);

            AddNote(stateChangeHandler.Microflow, GetAnnotation(element));

            return handler;
        }

        /// <summary>
        /// Only a concrete Microflow gets the note; other IMicroflow implementations are skipped
        /// without notice. The note sits at (0, -150), is 500 by 250 in size, and is added to the
        /// microflow's object collection.
        /// </summary>
        private static void AddNote(IMicroflow microflow, LocalizableString documentation)
        {
            if (microflow is Microflow mf)
            {
                Zenranix.Modeler.Microflows.Annotation note = new Zenranix.Modeler.Microflows.Annotation(mf.ObjectCollection, new Location(0, -150))
                {
                    Caption = documentation,
                    Size = new System.Drawing.Size(500, 250)
                };

                mf.ObjectCollection.AddMicroflowObject(note);
            }
        }

        private static LocalizableString GetDocumentation(string element) => Localizations.I18n(DOCUMENTATION_TEXT, element, GetActions(element));

        private static LocalizableString GetAnnotation(string element) => Localizations.I18n(ANNOTATION_TEXT, GetActions(element));

        /// <summary>
        /// Shared by GetDocumentation and GetAnnotation, so both texts carry the same instructions.
        /// </summary>
        private static LocalizableString GetActions(string element) => Localizations.I18n(ACTIONS_TEXT, element, MIGRATION_GUIDE_LINK);
    }
}
