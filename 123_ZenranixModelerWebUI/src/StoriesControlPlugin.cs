/*
 * Adds each story's feedback page to the stories control. Init adds an Open page toolbar button
 * and an icon column to the story tree. The button's enabled state and the icon both depend on the
 * story's FeedbackFormName, and clicking either one calls OpenForm, which finds the page document
 * by GUID if present, otherwise by name, and opens it in the editor.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI {
    [Export(typeof(IStoriesControlPlugin))]
    internal class StoriesControlPlugin : IStoriesControlPlugin {
        private ToolStripButton btnOpenForm;
        /// <summary>
        /// Kept so GetDesiredCursor and the click handler can tell whether a hit lies on this icon
        /// control.
        /// </summary>
        private NodeIcon nodeFeedbackIcon;

        public void Init(StoriesControl control) {
            InitOpenFormButton(control);
            InitTrvStories(control);
        }

        public Cursor GetDesiredCursor(TreeNodeAdv node, NodeControlInfo nodeControlInfo) {
            // Node.Tag is assumed to hold a Story; the cast throws for any other tag.
            return nodeControlInfo.Control == nodeFeedbackIcon && node != null && !string.IsNullOrEmpty(((Story) node.Tag).FeedbackFormName) ?
                Cursors.Hand : null;
        }

        private void InitOpenFormButton(StoriesControl control) {
            btnOpenForm = new ToolStripButton {
                Enabled = false,
                Image = Icons.PageOpen,
                ImageTransparentColor = Color.Magenta,
                Name = "btnOpenForm",
                Size = new Size(85, 22),
                Text = "Open page"
            };
            btnOpenForm.Click += (sender, args) => OpenFormClick(control);
            control.ToolStrip.Items.Add(btnOpenForm);
            var trvStories = control.TrvStories;
            // Re-evaluated on every selection change; an empty selection disables the button.
            trvStories.SelectionChanged += (sender, args) => TrvStoriesHandleSelectionChanged(trvStories);
        }

        private void TrvStoriesHandleSelectionChanged(TreeViewAdv trvStories) {
            var node = trvStories.SelectedNode;
            btnOpenForm.Enabled = node != null && !string.IsNullOrEmpty(((Story) node.Tag).FeedbackFormName);
        }

        private static void OpenFormClick(StoriesControl control) {
            var node = control.TrvStories.SelectedNode;
            if (node != null) OpenForm((Story) node.Tag);
        }

        private void InitTrvStories(StoriesControl control) {
            var trvStories = control.TrvStories;
            var nodeColumnIcon = new TreeColumn();
            // VirtualMode makes the icon ask ValueNeeded for each node instead of storing a value,
            // so it follows the story's current form name.
            nodeFeedbackIcon = new NodeIcon { VirtualMode = true };
            nodeFeedbackIcon.ValueNeeded +=
                (sender, args) => args.Value = string.IsNullOrEmpty(((Story) args.Node.Tag).FeedbackFormName) ? null : Icons.Form;
            nodeFeedbackIcon.LeftMargin = 1;
            nodeFeedbackIcon.ParentColumn = nodeColumnIcon;
            nodeColumnIcon.Header = "";
            nodeColumnIcon.SortOrder = SortOrder.None;
            nodeColumnIcon.TooltipText = null;
            nodeColumnIcon.Width = 20;
            // Index 1 puts the icon column right after the tree's first column.
            trvStories.Columns.Insert(1, nodeColumnIcon);
            trvStories.NodeControls.Add(nodeFeedbackIcon);
            trvStories.NodeMouseClick += (sender, e) => {
                if (e.Node == null)
                    return;
                var story = (Story) e.Node.Tag;
                if (e.Control == nodeFeedbackIcon) {
                    OpenForm(story);
                    // Marked handled so the tree stops processing this click on the icon.
                    e.Handled = true;
                }
            };
        }

        private static void OpenForm(Story story) {
            if (string.IsNullOrEmpty(story.FeedbackFormName) && string.IsNullOrEmpty(story.FeedbackFormGuid))
                return;
            // A non-empty GUID wins over the name; if no document is found, the method returns
            // without opening anything.
            var form = string.IsNullOrEmpty(story.FeedbackFormGuid) ? GetFormByName(story.FeedbackFormName) : GetFormByGuid(story.FeedbackFormGuid);
            if (form == null)
                return;
            DocumentUtil.Edit(form, null, false);
        }

        private static FormBase GetFormByName(string feedbackFormName) {
            // Only the last two dot-separated segments are compared, case-insensitively, with each
            // form's identifier: for "App.Module.Page" the key is "Module.Page", and a name with
            // no dot yields null.
            var parts = feedbackFormName.Split('.');
            if (parts.Length < 2) return null;
            var formName = $"{parts[parts.Length - 2]}.{parts[parts.Length - 1]}";
            return ModelerGui.Instance.Project
                .GetDocuments<FormBase>(false, true)
                .FirstOrDefault(f => f.Identifier.ToString().EqualsIgnoreCase(formName));
        }

        private static FormBase GetFormByGuid(string feedbackFormGuid) {
            // new Guid throws FormatException when the string is not a valid GUID.
            var formID = new Guid(feedbackFormGuid);
            return ModelerGui.Instance.Project
                .GetDocuments<FormBase>(true, true)
                .FirstOrDefault(f => f.ID == formID);
        }
    }
}
