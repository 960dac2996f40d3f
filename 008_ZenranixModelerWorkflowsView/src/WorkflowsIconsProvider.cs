/*
 * Supplies icons for workflow activity types and for workflow-related microflow action types to
 * the multi-scale icon provider base. One table maps each type to a theme image. A second, legacy
 * table maps each type to a function that draws a System.Drawing image at a requested IconSize.
 * Both tables list the same eleven types. SingleUserTaskActivity and MultiUserTaskActivity share
 * one user task icon in each table.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Workflows.Model;
using EtoIcons = Zenranix.Modeler.Theming.EtoIcons;
using Zenranix.Modeler.Workflows.MicroflowActions;
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.View
{
    [Service]
    internal class WorkflowsIconsProvider : MultiScaleIconProvider
    {
        /// <summary>
        /// The getter builds a new dictionary on every access, unlike the legacy table, which is
        /// created once by its initializer.
        /// </summary>
        protected override Dictionary<Type, Eto.Drawing.Image> IconMapping
        {
            get
            {
                // A collection initializer adds entries through Add, so a type listed twice would
                // throw an ArgumentException whenever this property is read.
                return new Dictionary<Type, Eto.Drawing.Image>
                {
                    { typeof(WorkflowCallAction), EtoIcons.WorkflowMicroflowCallWorkflow},
                    { typeof(OpenUserTaskAction), EtoIcons.WorkflowMicroflowOpenUserTaskPage},
                    { typeof(OpenWorkflowAction), EtoIcons.WorkflowMicroflowOpenWorkflowPage },
                    { typeof(SetTaskOutcomeAction), EtoIcons.WorkflowMicroflowCompleteTask },
                    { typeof(EndWorkflowActivity), EtoIcons.WorkflowEventEnd },
                    { typeof(ExclusiveSplitActivity), EtoIcons.WorkflowDecision },
                    { typeof(ParallelSplitActivity), EtoIcons.WorkflowParallelSplit },
                    { typeof(SingleUserTaskActivity), EtoIcons.WorkflowUserTask },
                    { typeof(MultiUserTaskActivity), EtoIcons.WorkflowUserTask },
                    { typeof(CallMicroflowTask), EtoIcons.WorkflowCallMicroflow },
                    { typeof(JumpToActivity), EtoIcons.WorkflowJumpTo }
                };
            }
        }

        /// <summary>
        /// Initialized once, with the same keys as IconMapping. Each entry receives the requested
        /// size and returns an image drawn for it.
        /// </summary>
        protected override Dictionary<Type, Func<IconSize, System.Drawing.Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, System.Drawing.Image>>
        {
            { typeof(WorkflowCallAction), Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCallWorkflowWithSize},
            { typeof(OpenUserTaskAction), Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenUserTaskPageWithSize},
            { typeof(OpenWorkflowAction), Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenWorkflowPageWithSize },
            { typeof(SetTaskOutcomeAction), Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCompleteTaskWithSize },
            { typeof(EndWorkflowActivity), Zenranix.Modeler.Theming.Icons.WorkflowEventEndWithSize },
            { typeof(ExclusiveSplitActivity), Zenranix.Modeler.Theming.Icons.WorkflowDecisionWithSize },
            { typeof(ParallelSplitActivity), Zenranix.Modeler.Theming.Icons.WorkflowParallelSplitWithSize },
            { typeof(SingleUserTaskActivity), Zenranix.Modeler.Theming.Icons.WorkflowUserTaskWithSize },
            { typeof(MultiUserTaskActivity), Zenranix.Modeler.Theming.Icons.WorkflowUserTaskWithSize },
            { typeof(CallMicroflowTask), Zenranix.Modeler.Theming.Icons.WorkflowCallMicroflowWithSize },
            { typeof(JumpToActivity), Zenranix.Modeler.Theming.Icons.WorkflowJumpToWithSize }
        };
    }
}
