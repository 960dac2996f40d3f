/*
 * Turns every old user task in workflow documents into a single or a multi user task activity. The
 * kind is picked from the old completion setting, and shared properties, including ID, are copied.
 * Outcomes are then moved over one by one, and the new activity takes the old task's place in its
 * flow's Activities list. FixIDs runs once per workflow, after all of that workflow's tasks are
 * converted.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.Conversion
{
    public class UserTaskActivityTypesConversion : OneTimeConversionBase
    {
        public override string Name => nameof(UserTaskActivityTypesConversion);

        public override void Convert(IProject project)
        {
            foreach (Model.Workflow workflow in project.GetDocuments<Model.Workflow>(
                ModuleTypeFilter.All,
                AppStoreModuleFilter.Exclude, true))
            {
                // The tasks are copied into an array, in the reverse of the order in which they
                // are found, because replacing them edits the tree being walked.
                foreach (OldUserTask oldUserTask in workflow.GetAllStorageObjects<OldUserTask>().Reverse().ToArray())
                {
                    UserTaskActivity newUserTaskActivity = ConvertToNewUserTaskActivity(oldUserTask);

                    ReplaceOldUserTaskInFlow(oldUserTask, newUserTaskActivity);
                }

                FixIDs(workflow);
            }
        }

        private UserTaskActivity ParseBaseNewUserTaskActivity(OldUserTask oldUserTask)
        {
            // A missing completion and a single-input completion both give a single user task. Any
            // other completion is read as multi-input, and its three settings are copied.
            if (oldUserTask.OldUserTaskCompletion == null ||
                oldUserTask.OldUserTaskCompletion is OldSingleInputCompletion)
            {
                return new SingleUserTaskActivity(null);
            }

            var oldMultiInput = oldUserTask.OldUserTaskCompletion as OldMultiInputCompletion;
            // Created without a container; ReplaceOldUserTaskInFlow assigns one later.
            return new MultiUserTaskActivity(null)
                   {
                       TargetUserInput = oldMultiInput.TargetUserInput,
                       CompletionCriteria = oldMultiInput.CompletionCriteria,
                       AwaitAllUsers = oldMultiInput.AwaitAllUsers
                   };
        }

        private UserTaskActivity ConvertToNewUserTaskActivity(OldUserTask oldUserTask)
        {
            UserTaskActivity newUserTaskActivity = ParseBaseNewUserTaskActivity(oldUserTask);

            newUserTaskActivity.UserSource = oldUserTask.UserSource;
            newUserTaskActivity.TaskDescription = oldUserTask.TaskDescription;
            newUserTaskActivity.DueDate = oldUserTask.DueDate;
            newUserTaskActivity.TaskPageId = oldUserTask.TaskPageId;
            newUserTaskActivity.OnCreatedEvent = oldUserTask.OnCreatedEvent;
            newUserTaskActivity.AutoAssignSingleTargetUser = oldUserTask.AutoAssignSingleTargetUser;
            newUserTaskActivity.Annotation = oldUserTask.Annotation;
            newUserTaskActivity.Caption = oldUserTask.Caption;
            newUserTaskActivity.Name = oldUserTask.Name;
            // Copying ID keeps the new activity's identifier the same as the replaced task's.
            newUserTaskActivity.ID = oldUserTask.ID;
            newUserTaskActivity.TaskName = oldUserTask.TaskName;
            
            return newUserTaskActivity;
        }

        private void ReplaceOldUserTaskInFlow(OldUserTask oldUserTaskToBeReplaced, UserTaskActivity newUserTaskToReplaceWith)
        {
            // Iterates over a copy, because each outcome is removed from the old list inside the
            // loop. Outcomes keep their order and get the new activity as their container.
            foreach (UserTaskOutcome outcome in oldUserTaskToBeReplaced.Outcomes.ToArray())
            {
                outcome.Container = newUserTaskToReplaceWith;
                newUserTaskToReplaceWith.Outcomes.Add(outcome);
                oldUserTaskToBeReplaced.Outcomes.Remove(outcome);
            }
            Flow container = oldUserTaskToBeReplaced.Container;
            // The old task is detached before the new activity takes over its container and its
            // slot in Activities.
            oldUserTaskToBeReplaced.Container = null;
            newUserTaskToReplaceWith.Container = container;
            container.Activities.ReplaceFirst(oldUserTaskToBeReplaced, newUserTaskToReplaceWith);
        }
    }
}
