using Zenranix.Modeler.Utility;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.VersionControl.View.Windows.Sprintr
{
    partial class StoriesLegacyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.toolStrip = new ToolStripEx();
            this.btnRefresh = new ToolStripButton();
            this.btnDetails = new ToolStripButton();
            this.lblLoading = new ToolStripLabel();
            this.btnShowCompletedStories = new ToolStripButton();
            this.btnOpenDocument = new ToolStripButton();
            this.lblSprintInfo = new ToolStripLabel();
            this.trvStories = new Aga.Controls.Tree.TreeViewAdv();
            this.colStory = new Aga.Controls.Tree.TreeColumn();
            this.colStatus = new Aga.Controls.Tree.TreeColumn();
            this.nodeStoryIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeStoryCaption = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeStatusIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.pnlAllControls = new Panel();
            this.lblNoSprintr = new Label();
            this.colFeedback = new Aga.Controls.Tree.TreeColumn();
            this.nodeFeedbackIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.toolStrip.SuspendLayout();
            this.pnlAllControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.ClickThrough = true;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.btnRefresh,
            this.btnDetails,
            this.lblLoading,
            this.btnShowCompletedStories,
            this.btnOpenDocument,
            this.lblSprintInfo});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.SuppressHighlighting = false;
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "Check Now";
            // 
            // btnRefresh
            // 
            this.btnRefresh.ImageTransparentColor = Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.Enabled = false;
            this.btnDetails.ImageTransparentColor = Color.Magenta;
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Text = "Details";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.Alignment = ToolStripItemAlignment.Right;
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Text = "Loading...";
            this.lblLoading.Visible = false;
            // 
            // btnShowCompletedStories
            // 
            this.btnShowCompletedStories.CheckOnClick = true;
            this.btnShowCompletedStories.ImageTransparentColor = Color.Magenta;
            this.btnShowCompletedStories.Name = "btnShowCompletedStories";
            this.btnShowCompletedStories.Text = "Show completed stories";
            this.btnShowCompletedStories.Click += new System.EventHandler(this.btnShowCompletedStories_Click);
            // 
            // btnOpenDocument
            // 
            this.btnOpenDocument.Enabled = false;
            this.btnOpenDocument.ImageTransparentColor = Color.Magenta;
            this.btnOpenDocument.Name = "btnOpenDocument";
            this.btnOpenDocument.Text = "Open document";
            this.btnOpenDocument.Click += new System.EventHandler(this.btnOpenDocument_Click);
            // 
            // lblSprintInfo
            // 
            this.lblSprintInfo.Alignment = ToolStripItemAlignment.Right;
            this.lblSprintInfo.AutoSize = true;
            this.lblSprintInfo.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.lblSprintInfo.Name = "lblSprintInfo";
            // 
            // trvStories
            // 
            this.trvStories.BackColor = System.Drawing.SystemColors.Window;
            this.trvStories.BorderStyle = BorderStyle.None;
            this.trvStories.Columns.Add(this.colStory);
            this.trvStories.Columns.Add(this.colFeedback);
            this.trvStories.Columns.Add(this.colStatus);
            this.trvStories.DefaultToolTipProvider = null;
            this.trvStories.Dock = DockStyle.Fill;
            this.trvStories.DragDropMarkColor = System.Drawing.Color.Black;
            this.trvStories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,  ((byte)(0)));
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
            this.trvStories.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.trvStories_NodeMouseClick);
            this.trvStories.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.trvStories_NodeMouseDoubleClick);
            this.trvStories.SelectionChanged += new System.EventHandler(this.trvStories_SelectionChanged);
            this.trvStories.MouseLeave += new System.EventHandler(this.trvStories_MouseLeave);
            this.trvStories.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvStories_MouseMove);
            this.trvStories.Resize += new System.EventHandler(this.trvStories_Resize);
            // 
            // colStory
            // 
            this.colStory.Header = "Story";
            this.colStory.SortOrder = SortOrder.None;
            this.colStory.TooltipText = null;
            this.colStory.Width = 400;
            // 
            // colStatus
            // 
            this.colStatus.Header = "Status";
            this.colStatus.SortOrder = SortOrder.None;
            this.colStatus.TooltipText = null;
            this.colStatus.Width = 60;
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
            // nodeStatusIcon
            // 
            this.nodeStatusIcon.DataPropertyName = "NodeStatusIcon";
            this.nodeStatusIcon.LeftMargin = 1;
            this.nodeStatusIcon.ParentColumn = this.colStatus;
            this.nodeStatusIcon.HorizontalAlign = HorizontalAlignment.Center;
            // 
            // pnlAllControls
            // 
            this.pnlAllControls.Controls.Add(this.trvStories);
            this.pnlAllControls.Controls.Add(this.toolStrip);
            this.pnlAllControls.Dock = DockStyle.Fill;
            this.pnlAllControls.Location = new System.Drawing.Point(0, 0);
            this.pnlAllControls.Name = "pnlAllControls";
            this.pnlAllControls.Size = new System.Drawing.Size(631, 263);
            this.pnlAllControls.TabIndex = 2;
            // 
            // lblNoSprintr
            // 
            this.lblNoSprintr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNoSprintr.Dock = DockStyle.Fill;
            this.lblNoSprintr.Name = "lblNoSprintr";
            this.lblNoSprintr.TabIndex = 0;
            this.lblNoSprintr.Text = "This project is not connected to the Zenranix Platform online services. Use the menu item 'Version Control > Upload to Version Control Server' to start using Zenranix Platform features.";
            this.lblNoSprintr.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // colFeedback
            // 
            this.colFeedback.Header = "";
            this.colFeedback.TooltipText = null;
            this.colFeedback.Width = 20;
            this.colFeedback.SortOrder = SortOrder.None;
            // 
            // nodeFeedbackIcon
            // 
            this.nodeFeedbackIcon.DataPropertyName = "NodeFeedbackIcon";
            this.nodeFeedbackIcon.LeftMargin = 1;
            this.nodeFeedbackIcon.ParentColumn = this.colFeedback;
            // 
            // StoriesLegacyControl
            // 
            this.Controls.Add(this.lblNoSprintr);
            this.Controls.Add(this.pnlAllControls);
            this.Name = "StoriesLegacyControl";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlAllControls.ResumeLayout(false);
            this.pnlAllControls.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private ToolStripEx toolStrip;
        private ToolStripButton btnRefresh;
        private Aga.Controls.Tree.TreeViewAdv trvStories;
        private Aga.Controls.Tree.TreeColumn colStory;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStoryCaption;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeStatusIcon;
        private ToolStripButton btnDetails;
        private Aga.Controls.Tree.TreeColumn colStatus;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeStoryIcon;
        private Panel pnlAllControls;
        private Label lblNoSprintr;
        private ToolStripLabel lblLoading;
        private ToolStripButton btnShowCompletedStories;
        private ToolStripButton btnOpenDocument;
        private Aga.Controls.Tree.TreeColumn colFeedback;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeFeedbackIcon;
        private ToolStripLabel lblSprintInfo;
    }
}
