/*
 * Shows a sprint's stories in a multi-column tree and serves as a thin Windows Forms view over
 * IStoriesPresenter. Toolbar buttons and clicks on tree icons are passed to the presenter, which
 * owns the tree model, the settings and every action. The presenter's ControlStateChangeRequested
 * event locks the panel and shows the loading label while it works. NotifySprintChanged switches
 * between the story panel and the not-connected label and hands the sprint to the model.
 * UpdateWidth keeps the first column filling whatever width the other columns leave.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl.View.Windows.Sprintr
{
    public partial class StoriesLegacyControl : UserControl
    {
        private readonly IStoriesPresenter presenter;
        public StoriesLegacyControl(IStoriesPresenter storiesPresenter)
        {
            presenter = storiesPresenter;
            InitializeComponent();
            // If ModelerCore is not initialized, the control keeps only its designer layout: it
            // subscribes to no presenter events, binds no model and sets no icons.
            if (!ModelerCore.IsInitialized)
                return;
            // When AreControlsEnabled is false, the whole panel is disabled and "Loading..." is
            // shown until a later event sets it back to true.
            presenter.ControlStateChangeRequested += (s, e) => DisenableControls(e.AreControlsEnabled);
            trvStories.Model = presenter.TreeModel;
            btnRefresh.Image = Icons.Refresh;
            btnDetails.Image = Icons.ZoomIn;
            btnOpenDocument.Image = Icons.PageOpen;
            btnShowCompletedStories.Image = Icons.Check;
            btnShowCompletedStories.Checked = presenter.ModelerSettings.ShowCompletedStories;

        }

        public void NotifySprintChanged(Sprint sprint, bool isSprintrProject)
        {
            if (isSprintrProject)
            {
                pnlAllControls.Visible = true;
                lblNoSprintr.Visible = false;
                // Only this branch reads the sprint's members, so the sprint must not be null when
                // isSprintrProject is true. The due date is formatted in the current culture's
                // short date format.
                lblSprintInfo.Text = "Stories of sprint '" + sprint.Title + "' due " + sprint.DueDate.ToShortDateString();
            }
            else
            {
                pnlAllControls.Visible = false;
                lblNoSprintr.Visible = true;
                lblSprintInfo.Text = string.Empty;
            }
            // The sprint is passed to the tree model in both branches, whether or not the project
            // is connected.
            presenter.TreeModel.SetSprint(sprint);
            UpdateWidth();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            presenter.RefreshStories();
        }

        private void trvStories_SelectionChanged(object sender, EventArgs e)
        {
            TreeNodeAdv node = trvStories.SelectedNode;
            btnDetails.Enabled = node != null;
            // Open document is enabled only when the selected node's tag is a Story with a
            // non-empty FeedbackDocumentName.
            btnOpenDocument.Enabled = node?.Tag is Story story && !string.IsNullOrEmpty(story.FeedbackDocumentName);
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            if (!TryGetStory(trvStories.SelectedNode, out var story))
                return;

            presenter.ShowDetails(story);
        }

        private void trvStories_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (!TryGetStory(e.Node, out var story))
                return;

            presenter.ShowDetails(story);
            e.Handled = true;
        }

        private void trvStories_Resize(object sender, EventArgs e)
        {
            UpdateWidth();
        }

        private void UpdateWidth()
        {
            // The space left after every column except the first goes to the story column. For
            // example, a view width of 500 minus 20 for feedback and 60 for status gives 420. A
            // result of zero or less leaves the width as it is.
            int availableWidth = trvStories.ViewWidth - trvStories.Columns.Skip(1).Sum(c => c.Width);
            if (availableWidth > 0)
                trvStories.Columns[0].Width = availableWidth;
        }

        private void trvStories_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (!TryGetStory(e.Node, out var story))
                return;

            // e.Control is the node control that was hit. A click on the status icon updates the
            // status and a click on the feedback icon opens the document. Clicks anywhere else
            // stay unhandled, so normal selection still takes place.
            if (e.Control == nodeStatusIcon)
            {
                presenter.UpdateStatus(story);
                e.Handled = true;
            }
            else if (e.Control == nodeFeedbackIcon)
            {
                presenter.OpenDocument(story);
                e.Handled = true;
            }
        }

        private void DisenableControls(bool enable)
        {
            pnlAllControls.Enabled = enable;
            lblLoading.Visible = !enable;
        }

        private void trvStories_MouseMove(object sender, MouseEventArgs e)
        {
            NodeControlInfo info = trvStories.GetNodeControlInfoAt(e.Location);
            TreeNodeAdv node = trvStories.GetNodeAt(e.Location);

            // The hand cursor means "clickable": it always appears over a status icon, but over a
            // feedback icon only when the story has one. The cast expects the node under the
            // pointer to hold a Story.
            if (info.Control == nodeStatusIcon || (info.Control == nodeFeedbackIcon && ((Story)node.Tag).NodeFeedbackIcon != null))
            {
                trvStories.Cursor = Cursors.Hand;
            }
            else
            {
                trvStories.Cursor = Cursors.Default;
            }
        }

        private void trvStories_MouseLeave(object sender, EventArgs e)
        {
            trvStories.Cursor = Cursors.Default;
        }

        private void btnShowCompletedStories_Click(object sender, EventArgs e)
        {
            // The setting is stored before the refresh so that the refresh uses the new value.
            presenter.ModelerSettings.ShowCompletedStories = btnShowCompletedStories.Checked;
            presenter.RefreshStories();
        }

        private void btnOpenDocument_Click(object sender, EventArgs e)
        {
            if (TryGetStory(trvStories.SelectedNode, out var story))
                presenter.OpenDocument(story);
        }

        private static bool TryGetStory(TreeNodeAdv treeNode, out Story story)
        {
            // A null node or a tag that is not a Story produces null, and the method returns
            // false.
            story = treeNode?.Tag as Story;
            return story != null;
        }
    }
}
