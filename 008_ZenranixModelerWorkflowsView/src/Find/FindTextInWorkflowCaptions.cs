/*
 * Walks every workflow document in the project and passes each searchable string, paired with the
 * object it belongs to, to the match callback. The strings are the workflow's title, name and
 * description, each user-task outcome value, each activity caption, and each user-task name and
 * description.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System;

namespace Zenranix.Modeler.Workflows.View.Find
{
    [Service]
    public class FindTextInWorkflowCaptions : IFindTextQuery
    {
        public string Name { get { return "Workflow captions and display information"; } }

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {
            foreach (var workflow in project.GetDocuments<Workflow>(false, false))
            {
                // Each call passes the owning object with a single string, so a hit can be traced
                // to the element that holds it.
                match(workflow, workflow.Title);
                match(workflow, workflow.WorkflowName.Text);
                match(workflow, workflow.WorkflowDescription.Text);

                foreach (var outcome in workflow.GetAllStorageObjects<UserTaskOutcome>())
                    match(outcome, outcome.Value);

                foreach (var element in workflow.GetAllStorageObjects<WorkflowActivity>())
                    match(element, element.Caption);

                foreach (var task in workflow.GetAllStorageObjects<UserTaskActivity>())
                {
                    match(task, task.TaskName.Text);
                    match(task, task.TaskDescription.Text);
                }
            }
        }

        public float Weight { get { return 5f; } }
    }
}
