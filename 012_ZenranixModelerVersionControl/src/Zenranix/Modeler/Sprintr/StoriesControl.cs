/*
 * Shows the current sprint's stories in a dockable tree pane and forwards user actions to a
 * presenter resolved from the service locator, which also owns the tree model and settings.
 * Opening a project either subscribes to its sprint changes and shows the tree panel, or shows a
 * not-connected label instead. Sprint updates go through UpdateUI, which resets the model,
 * rewrites the titles and refits the story column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using IContainer = System.ComponentModel.IContainer;

namespace Zenranix.Modeler.Sprintr
{
	public class StoriesControl : ModelerDockControl
	{
		private readonly IStoriesPresenter presenter;

		/// <summary>
		/// The stories tree, for the plugins that add their own columns and buttons to it.
		/// </summary>
		public TreeViewAdv TrvStories => this.trvStories;
		
		public StoriesControl()
		{
			this.InitializeComponent();
			// Without an initialized core only the layout is built and presenter stays null. The
			// project and click handlers rely on it being set.
			if (!ModelerCore.IsInitialized)
			{
				return;
			}
			this.presenter = ServiceLocator.Resolve<IStoriesPresenter>();
			// While the presenter signals disabled controls, the whole panel is greyed out and the
			// "Loading..." label is shown.
			this.presenter.ControlStateChangeRequested += delegate(object s, StoriesControlStateEventArgs e)
			{
				this.DisenableControls(e.AreControlsEnabled);
			};
			this.trvStories.Model = this.presenter.TreeModel;
			this.btnRefresh.Image = Icons.Refresh;
			this.btnDetails.Image = Icons.ZoomIn;
			this.btnOpenDocument.Image = Icons.PageOpen;
			this.btnShowCompletedStories.Image = Icons.Check;
			this.btnShowCompletedStories.Checked = this.presenter.ModelerSettings.ShowCompletedStories;
		}

		protected override void ProjectOpened(IProject project)
		{
			base.ProjectOpened(project);
			if (this.presenter.IsSprintrProject(project))
			{
				// Only a Sprintr project gets the SprintChanged subscription. Any other project
				// gets NO_SPRINT and the explanatory label.
				project.SprintChanged += this.Project_SprintChanged;
				this.UpdateUI(project.Sprint);
				this.pnlAllControls.Visible = true;
				this.lblNoSprintr.Visible = false;
				return;
			}
			this.UpdateUI(Sprint.NO_SPRINT);
			this.pnlAllControls.Visible = false;
			this.lblNoSprintr.Visible = true;
		}
		
		protected override void ProjectClosed(IProject project)
		{
			base.ProjectClosed(project);
			// The handler is removed here even for projects that never had it added.
			project.SprintChanged -= this.Project_SprintChanged;
			this.UpdateUI(Sprint.NO_SPRINT);
		}

		private void Project_SprintChanged(Sprint sprint)
		{
			// The sprint is handed to UpdateUI through ExecuteInGuiThread, so the controls are
			// touched only from the GUI thread.
			this.presenter.ExecuteInGuiThread(delegate
			{
				this.UpdateUI(sprint);
			});
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			this.presenter.RefreshStories();
		}
		
		private void trvStories_SelectionChanged(object sender, EventArgs e)
		{
			TreeNodeAdv selectedNode = this.trvStories.SelectedNode;
			this.btnDetails.Enabled = (selectedNode != null);
			// Open document needs a Story node whose FeedbackDocumentName is neither null nor
			// empty.
			this.btnOpenDocument.Enabled = (selectedNode != null && selectedNode.Tag is Story && !string.IsNullOrEmpty((selectedNode.Tag as Story).FeedbackDocumentName));
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			if (TryGetStory(trvStories.SelectedNode, out Story story))
			{
				presenter.ShowDetails(story);
			}
		}
		
		private void trvStories_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (TryGetStory(e.Node, out Story story))
			{
				presenter.ShowDetails(story);
				e.Handled = true;
			}
		}

		private void trvStories_Resize(object sender, EventArgs e)
		{
			this.UpdateWidth();
		}

		private void UpdateWidth()
		{
			// Columns are Story, Feedback and Status, in that order. With ViewWidth 600 and widths
			// 20 and 60, the story column becomes 520. A result of zero or less leaves the width
			// unchanged.
			int num = this.trvStories.ViewWidth - this.trvStories.Columns.Skip(1).Sum(c => c.Width);
			if (num > 0)
			{
				this.trvStories.Columns[0].Width = num;
			}
		}

		private void trvStories_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (TryGetStory(e.Node, out Story story))
			{
				// e.Control tells which cell was hit. The status icon updates the story's status
				// and the feedback icon opens its document; clicks on other cells are left
				// unhandled.
				if (e.Control == nodeStatusIcon)
				{
					this.presenter.UpdateStatus(story);
					e.Handled = true;
				}
				else if (e.Control == nodeFeedbackIcon)
				{
					this.presenter.OpenDocument(story);
					e.Handled = true;
				}
			}
		}

		private void DisenableControls(bool enable)
		{
			this.pnlAllControls.Enabled = enable;
			this.lblLoading.Visible = !enable;
		}

		private void UpdateUI(Sprint sprint)
		{
			this.presenter.TreeModel.SetSprint(sprint);
			string newTitle = "";
			string newToolTip = "";
			// With 5 stories the tab reads "Stories (5)" and the dock title adds the sprint title
			// and its short due date. NO_SPRINT leaves both titles as plain "Stories".
			if (sprint != Sprint.NO_SPRINT)
			{
				newTitle = string.Format(" ({0})", sprint.Stories.Count);
				newToolTip = " of sprint '" + sprint.Title + "' due " + sprint.DueDate.ToShortDateString();
			}
			this.SetTabTitle("Stories" + newTitle);
			this.SetDockTitle("Stories" + newToolTip);
			this.UpdateWidth();
		}

		private void trvStories_MouseMove(object sender, MouseEventArgs e)
		{
			NodeControlInfo nodeControlInfoAt = this.trvStories.GetNodeControlInfoAt(e.Location);
			TreeNodeAdv nodeAt = this.trvStories.GetNodeAt(e.Location);
			// The hand cursor shows over every status icon, but over a feedback icon only when the
			// story has one.
			if (nodeControlInfoAt.Control == this.nodeStatusIcon || (nodeControlInfoAt.Control == this.nodeFeedbackIcon && ((Story)nodeAt.Tag).NodeFeedbackIcon != null))
			{
				this.trvStories.Cursor = Cursors.Hand;
				return;
			}
			this.trvStories.Cursor = Cursors.Default;
		}

		private void trvStories_MouseLeave(object sender, EventArgs e)
		{
			this.trvStories.Cursor = Cursors.Default;
		}

		private void btnShowCompletedStories_Click(object sender, EventArgs e)
		{
			// CheckOnClick toggles Checked before Click fires, so the stored setting is the new
			// state. The refresh then applies it.
			this.presenter.ModelerSettings.ShowCompletedStories = this.btnShowCompletedStories.Checked;
			this.presenter.RefreshStories();
		}

		private void btnOpenDocument_Click(object sender, EventArgs e)
		{
			if (TryGetStory(trvStories.SelectedNode, out Story story))
			{
				presenter.OpenDocument(story);
			}
		}

		private static bool TryGetStory(TreeNodeAdv treeNode, out Story story)
		{
			// A null node or a tag that is not a Story gives false.
			story = treeNode?.Tag as Story;
			return story != null;
		}

		/// <summary>Clean up any resources being used.</summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.toolStrip = new ToolStripEx();
			this.btnRefresh = new ToolStripButton();
			this.btnDetails = new ToolStripButton();
			this.lblLoading = new ToolStripLabel();
			this.btnShowCompletedStories = new ToolStripButton();
			this.btnOpenDocument = new ToolStripButton();
			this.trvStories = new TreeViewAdv();
			this.colStory = new TreeColumn();
			this.colStatus = new TreeColumn();
			this.nodeStoryIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeStoryCaption = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.nodeStatusIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.pnlAllControls = new Panel();
			this.lblNoSprintr = new Label();
			this.colFeedback = new TreeColumn();
			this.nodeFeedbackIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.toolStrip.SuspendLayout();
			this.pnlAllControls.SuspendLayout();
			base.SuspendLayout();
			this.toolStrip.ClickThrough = true;
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[]
			{
				this.btnRefresh,
				this.btnDetails,
				this.lblLoading,
				this.btnShowCompletedStories,
				this.btnOpenDocument
			});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
			this.toolStrip.Size = new System.Drawing.Size(631, 30);
			this.toolStrip.SuppressHighlighting = false;
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "Check Now";
			this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(50, 19);
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			this.btnDetails.Enabled = false;
			this.btnDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.Size = new System.Drawing.Size(46, 19);
			this.btnDetails.Text = "Details";
			this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
			this.lblLoading.Alignment = ToolStripItemAlignment.Right;
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(59, 19);
			this.lblLoading.Text = "Loading...";
			this.lblLoading.Visible = false;
			this.btnShowCompletedStories.CheckOnClick = true;
			this.btnShowCompletedStories.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnShowCompletedStories.Name = "btnShowCompletedStories";
			this.btnShowCompletedStories.Size = new System.Drawing.Size(137, 19);
			this.btnShowCompletedStories.Text = "Show completed stories";
			this.btnShowCompletedStories.Click += new EventHandler(this.btnShowCompletedStories_Click);
			this.btnOpenDocument.Enabled = false;
			this.btnOpenDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnOpenDocument.Name = "btnOpenDocument";
			this.btnOpenDocument.Size = new System.Drawing.Size(98, 19);
			this.btnOpenDocument.Text = "Open document";
			this.btnOpenDocument.Click += new EventHandler(this.btnOpenDocument_Click);
			this.trvStories.BackColor = System.Drawing.SystemColors.Window;
			this.trvStories.BorderStyle = BorderStyle.None;
			this.trvStories.Columns.Add(this.colStory);
			this.trvStories.Columns.Add(this.colFeedback);
			this.trvStories.Columns.Add(this.colStatus);
			this.trvStories.DefaultToolTipProvider = null;
			this.trvStories.Dock = DockStyle.Fill;
			this.trvStories.DragDropMarkColor = System.Drawing.Color.Black;
			this.trvStories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.trvStories.LineColor = System.Drawing.SystemColors.ControlDark;
			this.trvStories.Location = new System.Drawing.Point(0, 30);
			this.trvStories.Model = null;
			this.trvStories.Name = "trvStories";
			this.trvStories.NodeControls.Add(this.nodeStoryIcon);
			this.trvStories.NodeControls.Add(this.nodeStoryCaption);
			this.trvStories.NodeControls.Add(this.nodeStatusIcon);
			this.trvStories.NodeControls.Add(this.nodeFeedbackIcon);
			this.trvStories.RowHeight = 18;
			this.trvStories.SelectedNode = null;
			this.trvStories.ShowNodeToolTips = true;
			this.trvStories.Size = new System.Drawing.Size(631, 233);
			this.trvStories.TabIndex = 1;
			this.trvStories.Text = "treeViewAdv1";
			this.trvStories.UseColumns = true;
			this.trvStories.NodeMouseClick += new EventHandler<TreeNodeAdvMouseEventArgs>(this.trvStories_NodeMouseClick);
			this.trvStories.NodeMouseDoubleClick += new EventHandler<TreeNodeAdvMouseEventArgs>(this.trvStories_NodeMouseDoubleClick);
			this.trvStories.SelectionChanged += new EventHandler(this.trvStories_SelectionChanged);
			this.trvStories.MouseLeave += new EventHandler(this.trvStories_MouseLeave);
			this.trvStories.MouseMove += new MouseEventHandler(this.trvStories_MouseMove);
			this.trvStories.Resize += new EventHandler(this.trvStories_Resize);
			this.colStory.Header = "Story";
			this.colStory.SortOrder = SortOrder.None;
			this.colStory.TooltipText = null;
			this.colStory.Width = 400;
			this.colStatus.Header = "Status";
			this.colStatus.SortOrder = SortOrder.None;
			this.colStatus.TooltipText = null;
			this.colStatus.Width = 60;
			this.nodeStoryIcon.DataPropertyName = "NodeStoryIcon";
			this.nodeStoryIcon.LeftMargin = 1;
			this.nodeStoryIcon.ParentColumn = this.colStory;
			this.nodeStoryCaption.DataPropertyName = "NodeStoryCaption";
			this.nodeStoryCaption.EditEnabled = false;
			this.nodeStoryCaption.IncrementalSearchEnabled = true;
			this.nodeStoryCaption.LeftMargin = 3;
			this.nodeStoryCaption.ParentColumn = this.colStory;
			this.nodeStoryCaption.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.nodeStatusIcon.DataPropertyName = "NodeStatusIcon";
			this.nodeStatusIcon.LeftMargin = 1;
			this.nodeStatusIcon.ParentColumn = this.colStatus;
			this.nodeStatusIcon.HorizontalAlign = HorizontalAlignment.Center;
			this.pnlAllControls.Controls.Add(this.trvStories);
			this.pnlAllControls.Controls.Add(this.toolStrip);
			this.pnlAllControls.Dock = DockStyle.Fill;
			this.pnlAllControls.Location = new System.Drawing.Point(0, 0);
			this.pnlAllControls.Name = "pnlAllControls";
			this.pnlAllControls.Size = new System.Drawing.Size(631, 263);
			this.pnlAllControls.TabIndex = 2;
			this.lblNoSprintr.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.lblNoSprintr.Location = new System.Drawing.Point(0, 20);
			this.lblNoSprintr.Name = "lblNoSprintr";
			this.lblNoSprintr.Size = new System.Drawing.Size(631, 13);
			this.lblNoSprintr.TabIndex = 0;
			this.lblNoSprintr.Text = "This project is not connected to the Zenranix Platform online services. Use the menu item 'Version Control > Upload to Version Control Server' to start using Zenranix Platform features.";
			this.lblNoSprintr.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.colFeedback.Header = "";
			this.colFeedback.SortOrder = SortOrder.None;
			this.colFeedback.TooltipText = null;
			this.colFeedback.Width = 20;
			this.nodeFeedbackIcon.DataPropertyName = "NodeFeedbackIcon";
			this.nodeFeedbackIcon.LeftMargin = 1;
			this.nodeFeedbackIcon.ParentColumn = this.colFeedback;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.lblNoSprintr);
			base.Controls.Add(this.pnlAllControls);
			base.Name = "StoriesControl";
			base.Size = new System.Drawing.Size(631, 263);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.pnlAllControls.ResumeLayout(false);
			this.pnlAllControls.PerformLayout();
			base.ResumeLayout(false);
		}
		
		private IContainer components;
		
		private ToolStripEx toolStrip;
		
		private ToolStripButton btnRefresh;
		
		private TreeViewAdv trvStories;
		
		private TreeColumn colStory;
		
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStoryCaption;
		
		/// <summary>
		/// This icon and nodeFeedbackIcon are compared by reference in the click and mouse-move
		/// handlers to tell which cell the pointer is on.
		/// </summary>
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeStatusIcon;
		
		private ToolStripButton btnDetails;
		
		private TreeColumn colStatus;
		
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeStoryIcon;
		
		private Panel pnlAllControls;
		
		private Label lblNoSprintr;
		
		private ToolStripLabel lblLoading;
		
		private ToolStripButton btnShowCompletedStories;
		
		private ToolStripButton btnOpenDocument;
		
		private TreeColumn colFeedback;
		
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeFeedbackIcon;
	}
}
