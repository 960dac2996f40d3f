/*
 * Builds a configuration dialog with two tabs, each holding a tree: one for the project's app
 * model and one for best practices. The constructor asks a PerformanceBotConfigurationViewModel
 * for both node sets, built from the project, suppression ids and disabled best practices. It
 * wraps each set in a TreeViewModel exposed as a property. CollectControls adds the tabs with tree
 * controls supplied as factories, and each tree's toolbar gets Select All and Clear All buttons.
 * Those buttons walk every root of the matching tree view model and pass it to
 * PerformanceBotTreeUtils.SelectOrClearAll with true or false.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.UIFramework;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal class PerformanceBotConfigurationDialog : DefaultFormSpec
    {

        /// <summary>
        /// Assigned only in the constructor; the app model Select All and Clear All handlers read
        /// its Nodes.
        /// </summary>
        public TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> ProjectModelViewModel { get; private set; }
        public TreeViewModel<Controls.BestPracticeTree.BestPracticeTreeItemModel> BestPracticeViewModel { get; private set; }

        public PerformanceBotConfigurationDialog(IProject project, IEnumerable<Guid> suppressionIds, IEnumerable<string> disabledBestPractices, IStaticCodeAnalysisController staticCodeAnalysisController)
        {
            // The configuration view model is held only in this local, long enough to read its two
            // node collections.
            var performanceBotConfigurationViewModel = new PerformanceBotConfigurationViewModel(project, suppressionIds, disabledBestPractices, staticCodeAnalysisController);

            var treeNodes = performanceBotConfigurationViewModel.ProjectModelTreeNodes;
            var bestPracticeTreeNodes = performanceBotConfigurationViewModel.BestPracticeTreeNodes;

            ProjectModelViewModel = new TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel>
            {
                Nodes = treeNodes,
            };
            BestPracticeViewModel = new TreeViewModel<Controls.BestPracticeTree.BestPracticeTreeItemModel>
            {
                Nodes = bestPracticeTreeNodes
            };
        }

        public override string Title => "ObleVio Performance Bot Configuration";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var configuration = grp.AddGroupBox("Configuration");

            var tabControl = configuration.AddTabControl();
            var appModelTab = tabControl.AddTabPage("App Model", true);
            var bestPracticeTab = tabControl.AddTabPage("Best Practice", false);

            // Each tree is passed as a lambda, so it is built when the UI framework calls it, at a
            // height of 400.
            appModelTab.AddUserControl(() => CreateProjectModelContent(this.ProjectModelViewModel), height: 400);
            bestPracticeTab.AddUserControl(() => CreateBestPracticeContent(this.BestPracticeViewModel), height: 400);

        }

        private Control CreateProjectModelContent(TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> viewModel)
        {
            var tree = new StaticCodeAnalysisProjectModelTree(viewModel)
            {
            };

            // If ToolBar is null, both buttons are skipped without error.
            tree.ToolBar?.AddButton(EtoIcons.CheckAll, OnClickSelectAll, "Select All", "Select All");
            tree.ToolBar?.AddButton(EtoIcons.Clear, OnClickClearAll, "Clear All", "Clear All");

            return tree;
        }
        private Control CreateBestPracticeContent(TreeViewModel<Controls.BestPracticeTree.BestPracticeTreeItemModel> viewModel)
        {
            var bestPracticeTree = new Controls.BestPracticeTree.BestPracticeTree(viewModel)
            {
            };

            bestPracticeTree.ToolBar?.AddButton(EtoIcons.CheckAll, OnClickSelectAllBestPractice, "Select All", "Select All");
            bestPracticeTree.ToolBar?.AddButton(EtoIcons.Clear, OnClickClearAllBestPractice, "Clear All", "Clear All");

            return bestPracticeTree;
        }

        /// <summary>
        /// Passes each root of the app model tree with true; any descent into child nodes is left
        /// to SelectOrClearAll.
        /// </summary>
        private void OnClickSelectAll()
        {
            foreach (var root in ProjectModelViewModel.Nodes)
            {
                PerformanceBotTreeUtils.SelectOrClearAll(root, true);
            }
        }

        private void OnClickClearAll()
        {

            foreach (var root in ProjectModelViewModel.Nodes)
            {
                PerformanceBotTreeUtils.SelectOrClearAll(root, false);
            }
        }

        private void OnClickSelectAllBestPractice()
        {
            foreach (var root in BestPracticeViewModel.Nodes)
            {
                PerformanceBotTreeUtils.SelectOrClearAll(root, true);
            }
        }

        private void OnClickClearAllBestPractice()
        {
            foreach (var root in BestPracticeViewModel.Nodes)
            {
                PerformanceBotTreeUtils.SelectOrClearAll(root, false);
            }
        }
    }
}
