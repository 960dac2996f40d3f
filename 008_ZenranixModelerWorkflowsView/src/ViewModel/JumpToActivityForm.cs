/*
 * Builds the property form for a jump activity, with a "Target" selector that picks another
 * activity in the same workflow. Both the form's selector and the static
 * SelectAndSetTargetActivity call SelectTargetActivity. That method opens a common selector dialog
 * over a flat list built by CreateTargetActivityTree. The list holds only exclusive splits,
 * parallel splits, user tasks and microflow call tasks found among the workflow's stored
 * activities. The view class reuses SelectAndSetTargetActivity from its context menu, and passes
 * the icon manager in to build node icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Provides access to properties of <see cref="JumpToActivity"/>. 
    /// </summary>
    public class JumpToActivityForm : WorkflowActivityForm<JumpToActivity>
    {

        private readonly IIconManager iconManager;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="element">Entity, for which to provide access.</param>
        public JumpToActivityForm([NotNull] JumpToActivity element, IIconManager iconManager) : base(element, true)
        {
            this.iconManager = iconManager;
        }

        /// <inheritdoc />
        protected override void CollectGeneralControls(IGroup grp)
        {
            base.CollectGeneralControls(grp);
            // The selector's getter and setter read and write Element.TargetActivity directly, so
            // the form binding applies the chosen activity.
            grp.AddSelector<WorkflowActivity>("Target", selection => SelectTargetActivity(Element, selection, iconManager))
                .Get(() => Element.TargetActivity)
                .Set(v => Element.TargetActivity = v);
        }

        /// <summary>
        /// Selects the new target activity.
        /// </summary>
        /// <param name="currentSelection">Currently set activity</param>
        private static SelectorResult<WorkflowActivity> SelectTargetActivity(JumpToActivity activity,
            WorkflowActivity currentSelection, IIconManager iconManager)
        {
            return CommonSelectors.Select<WorkflowActivity>("Select target activity",
                CreateTargetActivityTree(activity, iconManager), currentSelection);
        }

        /// <summary>
        /// Selects and sets target activity.
        /// </summary>
        internal static void SelectAndSetTargetActivity(JumpToActivity activity, IIconManager iconManager)
        {
            // The current target is passed in so the dialog can open with it preselected.
            var selectorResult = SelectTargetActivity(activity, activity.TargetActivity, iconManager);
            // When the result has no value, the method returns early and the existing target is
            // kept.
            if (!selectorResult.HasValue) 
                return;
            activity.TargetActivity = selectorResult.Value;
        }

        /// <summary>
        /// Creates the list for target activities selection.
        /// </summary>
        private static IReadOnlyList<INode> CreateTargetActivityTree(JumpToActivity activity, 
            IIconManager iconManager)
        {
            var workflow = activity.GetWorkflow();
            // Gathers every stored WorkflowActivity in the jump activity's workflow once, so that
            // each type filter below scans the same array.
            var allActivities = workflow.GetAllStorageObjects<WorkflowActivity>().ToArray();

            var billableTaskActivityTypes = new List<Type>
            {
                typeof(ExclusiveSplitActivity),
                typeof(ParallelSplitActivity),
                typeof(UserTaskActivity),
                typeof(CallMicroflowTask)
            };

            // Nodes are grouped by the order of the type list, not by workflow order. With one
            // user task and two exclusive splits, the two splits come first, then the user task.
            // Activities of any other type are left out.
            return billableTaskActivityTypes
                .SelectMany(type => allActivities.Where(type.IsInstanceOfType).Select(
                    act => new Node(act, act.Caption,
                        iconManager.GetLegacyIcon(act, IconSize.OneAndAHalf), false, true,
                        null, false, iconManager.GetIcon(act), null)))
                .ToList();
        }
    }
}
