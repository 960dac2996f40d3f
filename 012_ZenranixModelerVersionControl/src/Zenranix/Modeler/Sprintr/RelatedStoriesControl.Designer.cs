using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	partial class RelatedStoriesControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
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
			this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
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
			this.trvStories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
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
		#endregion

		private System.Windows.Forms.Timer autoCheckTimer;
		private Aga.Controls.Tree.TreeViewAdv trvStories;
		private Aga.Controls.Tree.TreeColumn colStory;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStoryCaption;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeStoryIcon;
		private Aga.Controls.Tree.TreeColumn colStatus;
		private ToolStripButton btnRefresh;
		private ToolStripEx toolStrip;
		private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeCheckBox;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeStatusText;
	}
}
