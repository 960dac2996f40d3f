/*
 * Shows the project's sprint stories in a two-column tree with check boxes and refreshes them from
 * the Sprintr service on demand. A refresh signs in, fetches the current sprint behind a progress
 * display, and carries check marks over by story ID. It then puts the new sprint into both the
 * tree model and the project. The story column is widened to fill whatever width the status column
 * leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	public class RelatedStoriesControl : UserControl
	{
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IProject project;

		private readonly SprintrTreeModel treeModel;

		#region "Construction"

		public RelatedStoriesControl([NotNull] ISprintrConnector sprintrConnector, [NotNull] ISignInManager signInManager, [NotNull] IProject project)
		{
			this.sprintrConnector = sprintrConnector ?? throw new ArgumentNullException(nameof(sprintrConnector));
			this.signInManager = signInManager ?? throw new ArgumentNullException(nameof(signInManager));
			this.project = project ?? throw new ArgumentNullException(nameof(project));

			// The model starts from the sprint already stored on the project.
			treeModel = new SprintrTreeModel(project.Sprint);

			// Must run before the button and tree are used below, since it creates them.
			this.InitializeComponent();

			this.btnRefresh.Image = Icons.Refresh;
			this.trvStories.Model = treeModel;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// If sign-in does not succeed, the tree and the project stay unchanged.
			if (!signInManager.SignIn())
				return;

			string sprintrProjectID = sprintrConnector.GetSprintrProjectID(project.FilePath);

			Result<Sprint> result = ProgressUtil.Do(
				"Retrieving stories of current sprint...",
				() => sprintrConnector.GetCurrentSprint(sprintrProjectID)
			);

			// The refresh stops here when the result carried an error and a dialog was shown.
			if (ResultUtil.ShowErrorDialog(result))
				return;

			// Check marks are read from the old sprint before it is replaced, then matched by ID
			// and only ever set, never cleared. For example, if stories 5 and 9 were checked and
			// the new sprint holds 9 and 12, only 9 ends up checked.
			List<long> checkedStoryIDs = project.Sprint.GetAllStories().FindAll(s => s.NodeChecked).ConvertAll(s => s.ID);
			Sprint newSprint = result.Value;
			newSprint.GetAllStories().ForEach(s =>
				{
					if (checkedStoryIDs.Contains(s.ID))
						s.NodeChecked = true;
				}
			);

			// The model and the project end up holding the same sprint object.
			treeModel.SetSprint(newSprint);
			project.Sprint = result.Value;

			this.UpdateWidth();
		}

		private void trvStories_Resize(object sender, EventArgs e)
		{
			this.UpdateWidth();
		}

		private void UpdateWidth()
		{
			// Columns[0] is the story column and Columns[1] the status column, in the order they
			// were added. For example, a view width of 600 with a status width of 60 gives a story
			// width of 540; if the result is zero or less, the width stays as it is.
			int storyWidth = this.trvStories.ViewWidth - this.trvStories.Columns[1].Width;

			if (storyWidth > 0)
				this.trvStories.Columns[0].Width = storyWidth;
		}

		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.autoCheckTimer = new System.Windows.Forms.Timer(this.components);
			this.trvStories = new Aga.Controls.Tree.TreeViewAdv();
			this.colStory = new Aga.Controls.Tree.TreeColumn();
			this.colStatus = new Aga.Controls.Tree.TreeColumn();
			this.nodeCheckBox = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
			this.nodeStoryIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeStoryCaption = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.nodeStatusText = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.btnRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStrip = new Utility.ToolStripEx();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// trvStories
			// 
			this.trvStories.BackColor = System.Drawing.SystemColors.Window;
			this.trvStories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trvStories.Columns.Add(this.colStory);
			this.trvStories.Columns.Add(this.colStatus);
			this.trvStories.DefaultToolTipProvider = null;
			this.trvStories.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvStories.DragDropMarkColor = System.Drawing.Color.Black;
			this.trvStories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.trvStories.LineColor = System.Drawing.SystemColors.ControlDark;
			this.trvStories.Location = new System.Drawing.Point(0, 29);
			this.trvStories.Model = null;
			this.trvStories.Name = "trvStories";
			this.trvStories.NodeControls.Add(this.nodeCheckBox);
			this.trvStories.NodeControls.Add(this.nodeStoryIcon);
			this.trvStories.NodeControls.Add(this.nodeStoryCaption);
			this.trvStories.NodeControls.Add(this.nodeStatusText);
			this.trvStories.RowHeight = 18;
			this.trvStories.SelectedNode = null;
			this.trvStories.Size = new System.Drawing.Size(631, 234);
			this.trvStories.TabIndex = 1;
			this.trvStories.Text = "treeViewAdv1";
			this.trvStories.UseColumns = true;
			this.trvStories.Resize += new System.EventHandler(this.trvStories_Resize);
			// 
			// colStory
			// 
			this.colStory.Header = "Story";
			this.colStory.SortOrder = System.Windows.Forms.SortOrder.None;
			this.colStory.TooltipText = null;
			this.colStory.Width = 400;
			// 
			// colStatus
			// 
			this.colStatus.Header = "Status";
			this.colStatus.SortOrder = System.Windows.Forms.SortOrder.None;
			this.colStatus.TooltipText = null;
			this.colStatus.Width = 60;
			// 
			// nodeCheckBox
			// 
			this.nodeCheckBox.DataPropertyName = "NodeChecked";
			this.nodeCheckBox.LeftMargin = 0;
			this.nodeCheckBox.ParentColumn = this.colStory;
			// 
			// nodeStoryIcon
			// 
			this.nodeStoryIcon.DataPropertyName = "NodeStoryIcon";
			this.nodeStoryIcon.LeftMargin = 1;
			this.nodeStoryIcon.ParentColumn = this.colStory;
			// 
			// nodeStoryCaption
			// 
			this.nodeStoryCaption.DataPropertyName = "NodeStoryCaption";
			this.nodeStoryCaption.EditEnabled = false;
			this.nodeStoryCaption.IncrementalSearchEnabled = true;
			this.nodeStoryCaption.LeftMargin = 3;
			this.nodeStoryCaption.ParentColumn = this.colStory;
			this.nodeStoryCaption.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeStatusText
			// 
			this.nodeStatusText.DataPropertyName = "NodeStatusText";
			this.nodeStatusText.EditEnabled = false;
			this.nodeStatusText.IncrementalSearchEnabled = true;
			this.nodeStatusText.LeftMargin = 3;
			this.nodeStatusText.ParentColumn = this.colStatus;
			// 
			// btnRefresh
			// 
			this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(70, 24);
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRefresh});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(631, 29);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "Check Now";
			// 
			// RelatedStoriesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trvStories);
			this.Controls.Add(this.toolStrip);
			this.Name = "RelatedStoriesControl";
			this.Size = new System.Drawing.Size(631, 263);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ToolStripEx toolStrip;
		private System.ComponentModel.IContainer components;
		private Timer autoCheckTimer;
		private Aga.Controls.Tree.TreeViewAdv trvStories;
		private Aga.Controls.Tree.TreeColumn colStory;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStoryCaption;
		private Aga.Controls.Tree.TreeColumn colStatus;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeStoryIcon;
		private ToolStripButton btnRefresh;
		private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeCheckBox;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStatusText;

		#endregion
	}
}
