/*
 * A dockable panel that lists the open project's version-control changes at three drill-down
 * levels: project, document and object. Activate decides which of the three child status controls
 * is visible and which breadcrumb links can be clicked, then refreshes the toolbar from whichever
 * child is now active. A versioned project subscribes to status-cache change events, which are
 * marshalled to the UI thread to refresh the project grid and the tab's change count. Closing the
 * project unsubscribes and resets every child. Toolbar buttons forward to services resolved in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class RevStatusControl : ModelerDockControl, IRevStatusControl
    {
        private readonly IUpdaterUI updaterUI;
        private readonly IRevCommitter revCommitter;
        private readonly IProjectManager projectManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IVersionControlForms versionControlForms;
        private System.ComponentModel.IContainer components = null;
        private ProjectStatusControl projectStatusControl = null;
        private ToolStripEx toolStrip;
        private ToolStripButton btnGoTo = null;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnUpdate;
        private ToolStripButton btnCommit;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnHistory;
        private ToolStripLabel lblShow;
        private ToolStripButton btnConflicts;
        private ToolStripButton btnMyChanges;
        private ToolStripButton btnTheirChanges;
        private FlowLayoutPanel pnlBreadCrumbs;
        private LinkLabel lnkProject;
        private Label lblDocumentSeparator;
        private LinkLabel lnkDocument;
        private Label lblObjectSeparator;
        private Label lblObject;
        private ToolStripDropDownButton btnTasks;
        private Label lblLocation;
        private Panel pnlAllControls;
        private DocumentStatusControl documentStatusControl;
        private ObjectStatusControl objectStatusControl;
        private Label lblNoVersionControl;
        /// <summary>
        /// Drop-down of status-kind groups that filters the project-level grid; it is shown only
        /// while the project level is active.
        /// </summary>
        public FilterMenuItem filterMenu;

        public DocumentStatusControl DocumentStatusControl
        {
            get { return documentStatusControl; }
        }

        public ObjectStatusControl ObjectStatusControl
        {
            get { return objectStatusControl; }
        }

        /// <summary>
        /// Points at the most recently constructed instance, but only when the core was
        /// initialized; designer-created instances never set it.
        /// </summary>
        public static RevStatusControl Instance { get; private set; }

        public RevStatusControl()
        {
            // Must run first, because the icon assignments below need the buttons it creates.
            InitializeComponent();

            btnGoTo.Image = Icons.Export;
            btnUpdate.Image = Icons.RevUpdate;
            btnCommit.Image = Icons.RevCommit;
            btnHistory.Image = Icons.History;
            btnTheirChanges.Image = Icons.Users;
            btnMyChanges.Image = Icons.User;
            btnConflicts.Image = Icons.Critical;

            if (!ModelerCore.IsInitialized)
            {
                // for the windows designer
                return;
            }

            // On the designer path above, the readonly service fields are left null and
            // InitShowMenu never runs.
            Instance = this;
            updaterUI = ServiceLocator.Resolve<IUpdaterUI>();
            revCommitter = ServiceLocator.Resolve<IRevCommitter>();
            projectManager = ServiceLocator.Resolve<IProjectManager>();
            versionControlManager = ServiceLocator.Resolve<IVersionControlManager>();
            sprintrConnector = ServiceLocator.Resolve<ISprintrConnector>();
            statusCacheManager = ServiceLocator.Resolve<IStatusCacheManager>();
            versionControlForms = ServiceLocator.Resolve<IVersionControlForms>();

            // Needs filterMenu and projectStatusControl, which InitializeComponent has already
            // created.
            InitShowMenu();

            // Only records the level without calling Activate, so visibility still comes from the
            // designer defaults: the project grid is shown and the other two are hidden.
            ActiveLevel = StatusLevel.Project;
        }

        private void InitShowMenu()
        {
            // Five groups, each becoming one menu entry; Rename and CopyOrMove share a single
            // entry.
            IList<IList<ProjectStatusKind>> itemss = ListUtil.New<IList<ProjectStatusKind>>(
                ObjectUtil.Singleton(ProjectStatusKind.Conflict),
                ListUtil.New(ProjectStatusKind.Rename, ProjectStatusKind.CopyOrMove),
                ObjectUtil.Singleton(ProjectStatusKind.Modified),
                ObjectUtil.Singleton(ProjectStatusKind.Added),
                ObjectUtil.Singleton(ProjectStatusKind.Deleted)
            );
            // Each group becomes one menu item, so the filter works on whole groups rather than on
            // single kinds.
            filterMenu.Init(itemss.Select(GetShowMenuItem).ToList());
            // Only the project-level grid is re-filtered; the document and object grids ignore
            // this menu.
            filterMenu.OnCheckedChanged += delegate
            {
                if (projectStatusControl.IsActive)
                {
                    projectStatusControl.InitGrid();
                }
            };
        }

        /// <summary>
        /// The caption and icon come from the group's first kind, so the Rename/CopyOrMove entry is
        /// labelled and drawn as Rename. The icon is drawn 2 pixels in from the left of a 16x16
        /// bitmap. Tag keeps the whole group so the filter can match every kind in it. An empty
        /// group would make First throw.
        /// </summary>
        private static ToolStripMenuItem GetShowMenuItem(IEnumerable<ProjectStatusKind> items)
        {
            ProjectStatusKind firstItem = items.First();
            var image = new Bitmap(16, 16);
            Graphics graphics = Graphics.FromImage(image);
            graphics.DrawImage(RevUtil.GetIcon(firstItem), 2, 0);

            return new ToolStripMenuItem(EnumUtil.GetCaption(firstItem), image)
            {
                Tag = items
            };
        }

        public override void Init(IDockControlContainer container)
        {
            base.Init(container);

            // The project grid is built only after the base class has attached the dock container.
            projectStatusControl.InitGrid();
        }

        public void InitDocumentStatusControl(UnitStatusItem item)
        {
            DocumentStatusControl.Init(item);
        }

        /// <summary>
        /// Unversioned projects get no cache subscription; the whole panel is hidden and only the
        /// explanatory label is shown.
        /// </summary>
        protected override void ProjectOpened(IProject project)
        {
            if (versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned())
            {
                statusCacheManager.CacheChanged += OnStatusCacheChanged;
                pnlAllControls.Visible = true;
                lblNoVersionControl.Visible = false;
                projectStatusControl.Rebuild();
                Activate(StatusLevel.Project);
                UpdateTabText();
            }
            else
            {
                pnlAllControls.Visible = false;
                lblNoVersionControl.Visible = true;
            }
        }

        /// <summary>
        /// Invoke blocks the raising thread until this method runs again on the UI thread, where
        /// InvokeRequired is false and the else branch runs.
        /// </summary>
        private void OnStatusCacheChanged()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(OnStatusCacheChanged));
            }
            else
            {
                projectStatusControl.HandleSomethingChanged();
                UpdateTabText();
            }
        }

        protected override void ProjectClosed(IProject project)
        {
            // Removing a handler that was never added, as happens for an unversioned project, is a
            // no-op for C# events.
            statusCacheManager.CacheChanged -= OnStatusCacheChanged;
            projectStatusControl.Rebuild();
            documentStatusControl.ProjectClosed();
            objectStatusControl.ProjectClosed();
            UpdateTabText();
            // Drops the task items left over from the closed project.
            btnTasks.DropDownItems.Clear();
        }

        internal ToolStripButton BtnGoTo
        {
            get { return btnGoTo; }
        }

        internal ToolStripButton BtnConflicts
        {
            get { return btnConflicts; }
        }

        internal ToolStripButton BtnMyChanges
        {
            get { return btnMyChanges; }
        }

        internal ToolStripButton BtnTheirChanges
        {
            get { return btnTheirChanges; }
        }

        public StatusLevel ActiveLevel { get; private set; }

        /// <summary>
        /// A LinkArea of (0,0) makes the current level's label plain text, while the shallower
        /// levels become clickable links. Labels for deeper levels are hidden. At the project and
        /// document levels the Go to button state is delegated to the child control; at the object
        /// level it is simply disabled. UpdateTaskBar and DisenableTaskMenu run last because they
        /// read the children's IsActive state.
        /// </summary>
        internal void Activate(StatusLevel level)
        {
            ActiveLevel = level;
            switch (level)
            {
                case StatusLevel.Project:
                    projectStatusControl.Visible = true;
                    documentStatusControl.Visible = objectStatusControl.Visible = false;
                    lblDocumentSeparator.Visible = lnkDocument.Visible = lblObjectSeparator.Visible = lblObject.Visible
                        = false;
                    lnkProject.LinkArea = new LinkArea(0, 0);
                    projectStatusControl.DisenableGoToButton();
                    break;
                case StatusLevel.Document:
                    documentStatusControl.Visible = true;
                    projectStatusControl.Visible = objectStatusControl.Visible = false;
                    lblDocumentSeparator.Visible = lnkDocument.Visible = true;
                    lblObjectSeparator.Visible = lblObject.Visible = false;
                    lnkProject.LinkArea = new LinkArea(0, lnkProject.Text.Length);
                    lnkDocument.LinkArea = new LinkArea(0, 0);
                    documentStatusControl.DisenableGoToButton();
                    break;
                case StatusLevel.Object:
                    objectStatusControl.Visible = true;
                    projectStatusControl.Visible = documentStatusControl.Visible = false;
                    lblDocumentSeparator.Visible = lnkDocument.Visible = lblObjectSeparator.Visible = lblObject.Visible
                        = true;
                    lnkProject.LinkArea = new LinkArea(0, lnkProject.Text.Length);
                    lnkDocument.LinkArea = new LinkArea(0, lnkDocument.Text.Length);
                    btnGoTo.Enabled = false;
                    break;
            }
            UpdateTaskBar();
            DisenableTaskMenu();
        }

        internal void UpdateTaskBar()
        {
            // The Show label and the three mode buttons appear only when the document level is
            // showing a conflict.
            bool isConflictDocumentStatusShown = documentStatusControl.IsActive && documentStatusControl.IsConflict;
            lblShow.Visible = btnConflicts.Visible = btnMyChanges.Visible = btnTheirChanges.Visible = 
                isConflictDocumentStatusShown;

            filterMenu.Visible = projectStatusControl.IsActive;
        }

        private void UpdateTabText()
        {
            // With no project, or an unversioned one, the tab reads "Changes"; a versioned project
            // with 7 cached status items reads "Changes (7)".
            IProject project = ((ModelerCore)ModelerGui.Instance).Project;
            if (project == null || !versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned())
            {
                DockControlContainer.SetDockTabText(this, "Changes");
            }
            else
            {
                DockControlContainer.SetDockTabText(this, $"Changes ({project.RevStatusCache.Items.Count})");
            }
        }

        /// <summary>
        /// Both children are checked independently rather than with else-if.
        /// </summary>
        private void OnGoToClick(object sender, EventArgs e)
        {
            if (projectStatusControl.IsActive)
            {
                projectStatusControl.GoTo();
            }
            if (documentStatusControl.IsActive)
            {
                documentStatusControl.GoTo();
            }
        }
        
        /// <summary>
        /// The menu is enabled only at the project level and only when the project grid offers at
        /// least one task.
        /// </summary>
        internal void DisenableTaskMenu()
        {
            if (!projectStatusControl.IsActive)
            {
                btnTasks.Enabled = false;
                return;
            }

            var tasks = projectStatusControl.GetTasks().ToArray();
            if (tasks.Length == 0)
            {
                // Here the dropdown keeps its previous items, but the button stays disabled.
                btnTasks.Enabled = false;
                return;
            }

            // Clearing before AddRange stops items from piling up over repeated activations.
            btnTasks.DropDownItems.Clear();
            btnTasks.DropDownItems.AddRange(tasks);
            btnTasks.Enabled = tasks.Any();
        }

        private void OnUpdateClick(object sender, EventArgs e)
        {
            updaterUI.Update(((ModelerCore)ModelerGui.Instance).Project, RevOperationSource.StatusList);
        }

        private void OnCommitClick(object sender, EventArgs e)
        {
            revCommitter.Commit(projectManager.Project, "", RevOperationSource.StatusList);
        }

        private void OnHistoryClick(object sender, EventArgs e)
        {
            // With no project open, the null-conditional operator passes a null path.
            var isSprintrProject = sprintrConnector.IsSprintrProject(projectManager.Project?.FilePath);
            versionControlForms.ShowHistoryForm(isSprintrProject);
        }

        /// <summary>
        /// The three mode buttons act like radio buttons: only the clicked one stays checked, and
        /// the designer starts with Conflicts checked. The document grid is then rebuilt for the
        /// new mode.
        /// </summary>
        private void OnModeClick(object sender, EventArgs e)
        {
            btnConflicts.Checked = (sender == btnConflicts);
            btnMyChanges.Checked = (sender == btnMyChanges);
            btnTheirChanges.Checked = (sender == btnTheirChanges);
            documentStatusControl.InitGrid();
        }

        public void SetDocumentBreadCrumb(string text, bool isConflict)
        {
            lnkDocument.Text = text;
            // Conflicted entries are drawn in red, all others in black.
            lnkDocument.ForeColor = isConflict ? Color.Red : Color.Black;
        }

        public void SetObjectBreadCrumb(string text, bool isConflict)
        {
            lblObject.Text = text;
            lblObject.ForeColor = isConflict ? Color.Red : Color.Black;
        }
        
        private void OnDocumentLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Activate(StatusLevel.Document);
        }

        private void OnProjectLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Activate(StatusLevel.Project);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolStrip is added last to pnlAllControls, so WinForms docks it first at the top.
        /// The breadcrumb panel docks below it, at y=29 with height 21. The three Fill status
        /// controls share the remaining area starting at y=50, and only one of them is visible at a
        /// time. lblNoVersionControl sits directly on this control, beside pnlAllControls, and
        /// ProjectOpened toggles between the two. The mode buttons, the Show label and the filter
        /// menu are right-aligned in the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RevStatusControl));
            this.projectStatusControl = new ProjectStatusControl();
            this.documentStatusControl = new DocumentStatusControl();
            this.objectStatusControl = new ObjectStatusControl();
            this.toolStrip = new ToolStripEx();
            this.btnGoTo = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnTasks = new ToolStripDropDownButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnUpdate = new ToolStripButton();
            this.btnCommit = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnHistory = new ToolStripButton();
            this.btnTheirChanges = new ToolStripButton();
            this.btnMyChanges = new ToolStripButton();
            this.btnConflicts = new ToolStripButton();
            this.lblShow = new ToolStripLabel();
            this.filterMenu = new FilterMenuItem();
            this.pnlBreadCrumbs = new FlowLayoutPanel();
            this.lblLocation = new Label();
            this.lnkProject = new LinkLabel();
            this.lblDocumentSeparator = new Label();
            this.lnkDocument = new LinkLabel();
            this.lblObjectSeparator = new Label();
            this.lblObject = new Label();
            this.pnlAllControls = new Panel();
            this.lblNoVersionControl = new Label();
            this.toolStrip.SuspendLayout();
            this.pnlBreadCrumbs.SuspendLayout();
            this.pnlAllControls.SuspendLayout();
            base.SuspendLayout();
            this.projectStatusControl.Dock = DockStyle.Fill;
            this.projectStatusControl.Location = new Point(0, 50);
            this.projectStatusControl.Name = "projectStatusControl";
            this.projectStatusControl.Size = new Size(827, 290);
            this.projectStatusControl.TabIndex = 0;
            this.documentStatusControl.Dock = DockStyle.Fill;
            this.documentStatusControl.Location = new Point(0, 50);
            this.documentStatusControl.Name = "documentStatusControl";
            this.documentStatusControl.Size = new Size(827, 290);
            this.documentStatusControl.TabIndex = 3;
            this.documentStatusControl.Visible = false;
            this.objectStatusControl.Dock = DockStyle.Fill;
            this.objectStatusControl.Location = new Point(0, 50);
            this.objectStatusControl.Name = "objectStatusControl";
            this.objectStatusControl.Size = new Size(827, 290);
            this.objectStatusControl.TabIndex = 4;
            this.objectStatusControl.Visible = false;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.btnGoTo,
            this.toolStripSeparator2,
            this.btnTasks,
            this.toolStripSeparator3,
            this.btnUpdate,
            this.btnCommit,
            this.toolStripSeparator1,
            this.btnHistory,
            this.btnTheirChanges,
            this.btnMyChanges,
            this.btnConflicts,
            this.lblShow,
            this.filterMenu});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(827, 29);
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "toolStrip1";
            this.btnGoTo.ImageTransparentColor = Color.Magenta;
            this.btnGoTo.Name = "btnGoTo";
            this.btnGoTo.Size = new Size(60, 24);
            this.btnGoTo.Text = "Go to";
            this.btnGoTo.Click += new EventHandler(this.OnGoToClick);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 27);
            this.btnTasks.ImageTransparentColor = Color.Magenta;
            this.btnTasks.Name = "btnTasks";
            this.btnTasks.Size = new Size(68, 24);
            this.btnTasks.Text = "Tasks";
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 27);
            this.btnUpdate.ImageTransparentColor = Color.Magenta;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(69, 24);
            this.btnUpdate.Text = "Update";
            this.btnUpdate.ToolTipText = "Retrieve the latest changes from the repository";
            this.btnUpdate.Click += new EventHandler(this.OnUpdateClick);
            this.btnCommit.ImageTransparentColor = Color.Magenta;
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new Size(75, 24);
            this.btnCommit.Text = "Commit";
            this.btnCommit.ToolTipText = "Send my changes to the repository";
            this.btnCommit.Click += new EventHandler(this.OnCommitClick);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 27);
            this.toolStripSeparator1.Visible = false;
            this.btnHistory.ImageTransparentColor = Color.Magenta;
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new Size(69, 24);
            this.btnHistory.Text = "History";
            this.btnHistory.Click += new EventHandler(this.OnHistoryClick);
            this.btnTheirChanges.Alignment = ToolStripItemAlignment.Right;
            this.btnTheirChanges.ImageTransparentColor = Color.Magenta;
            this.btnTheirChanges.Name = "btnTheirChanges";
            this.btnTheirChanges.Size = new Size(105, 24);
            this.btnTheirChanges.Text = "Their changes";
            this.btnTheirChanges.Click += new EventHandler(this.OnModeClick);
            this.btnMyChanges.Alignment = ToolStripItemAlignment.Right;
            this.btnMyChanges.ImageTransparentColor = Color.Magenta;
            this.btnMyChanges.Name = "btnMyChanges";
            this.btnMyChanges.Size = new Size(95, 24);
            this.btnMyChanges.Text = "My changes";
            this.btnMyChanges.Click += new EventHandler(this.OnModeClick);
            this.btnConflicts.Alignment = ToolStripItemAlignment.Right;
            this.btnConflicts.Checked = true;
            this.btnConflicts.CheckState = CheckState.Checked;
            this.btnConflicts.ImageTransparentColor = Color.Magenta;
            this.btnConflicts.Name = "btnConflicts";
            this.btnConflicts.Size = new Size(78, 24);
            this.btnConflicts.Text = "Conflicts";
            this.btnConflicts.Click += new EventHandler(this.OnModeClick);
            this.lblShow.Alignment = ToolStripItemAlignment.Right;
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new Size(36, 15);
            this.lblShow.Text = "Show";
            this.filterMenu.Alignment = ToolStripItemAlignment.Right;
            this.filterMenu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.filterMenu.ImageTransparentColor = Color.Magenta;
            this.filterMenu.Name = "filterMenu";
            this.filterMenu.Size = new Size(49, 19);
            this.filterMenu.Text = "Show";
            this.pnlBreadCrumbs.Controls.Add(this.lblLocation);
            this.pnlBreadCrumbs.Controls.Add(this.lnkProject);
            this.pnlBreadCrumbs.Controls.Add(this.lblDocumentSeparator);
            this.pnlBreadCrumbs.Controls.Add(this.lnkDocument);
            this.pnlBreadCrumbs.Controls.Add(this.lblObjectSeparator);
            this.pnlBreadCrumbs.Controls.Add(this.lblObject);
            this.pnlBreadCrumbs.Dock = DockStyle.Top;
            this.pnlBreadCrumbs.Location = new Point(0, 29);
            this.pnlBreadCrumbs.Name = "pnlBreadCrumbs";
            this.pnlBreadCrumbs.Size = new Size(827, 21);
            this.pnlBreadCrumbs.TabIndex = 7;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new Point(3, 3);
            this.lblLocation.Margin = new Padding(3, 3, 3, 0);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new Size(51, 13);
            this.lblLocation.TabIndex = 5;
            this.lblLocation.Text = "Location:";
            this.lnkProject.AutoSize = true;
            this.lnkProject.Location = new Point(60, 3);
            this.lnkProject.Margin = new Padding(3, 3, 3, 0);
            this.lnkProject.Name = "lnkProject";
            this.lnkProject.Size = new Size(40, 13);
            this.lnkProject.TabIndex = 0;
            this.lnkProject.TabStop = true;
            this.lnkProject.Text = "Project";
            this.lnkProject.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnProjectLinkClicked);
            this.lblDocumentSeparator.AutoSize = true;
            this.lblDocumentSeparator.Location = new Point(106, 3);
            this.lblDocumentSeparator.Margin = new Padding(3, 3, 3, 0);
            this.lblDocumentSeparator.Name = "lblDocumentSeparator";
            this.lblDocumentSeparator.Size = new Size(13, 13);
            this.lblDocumentSeparator.TabIndex = 1;
            this.lblDocumentSeparator.Text = ">";
            this.lnkDocument.AutoSize = true;
            this.lnkDocument.Location = new Point(125, 3);
            this.lnkDocument.Margin = new Padding(3, 3, 3, 0);
            this.lnkDocument.Name = "lnkDocument";
            this.lnkDocument.Size = new Size(56, 13);
            this.lnkDocument.TabIndex = 2;
            this.lnkDocument.TabStop = true;
            this.lnkDocument.Text = "Document";
            this.lnkDocument.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnDocumentLinkClicked);
            this.lblObjectSeparator.AutoSize = true;
            this.lblObjectSeparator.Location = new Point(187, 3);
            this.lblObjectSeparator.Margin = new Padding(3, 3, 3, 0);
            this.lblObjectSeparator.Name = "lblObjectSeparator";
            this.lblObjectSeparator.Size = new Size(13, 13);
            this.lblObjectSeparator.TabIndex = 3;
            this.lblObjectSeparator.Text = ">";
            this.lblObject.AutoSize = true;
            this.lblObject.Location = new Point(206, 3);
            this.lblObject.Margin = new Padding(3, 3, 3, 0);
            this.lblObject.Name = "lblObject";
            this.lblObject.Size = new Size(38, 13);
            this.lblObject.TabIndex = 4;
            this.lblObject.Text = "Object";
            this.pnlAllControls.Controls.Add(this.projectStatusControl);
            this.pnlAllControls.Controls.Add(this.documentStatusControl);
            this.pnlAllControls.Controls.Add(this.objectStatusControl);
            this.pnlAllControls.Controls.Add(this.pnlBreadCrumbs);
            this.pnlAllControls.Controls.Add(this.toolStrip);
            this.pnlAllControls.Dock = DockStyle.Fill;
            this.pnlAllControls.Location = new Point(0, 0);
            this.pnlAllControls.Name = "pnlAllControls";
            this.pnlAllControls.Size = new Size(827, 340);
            this.pnlAllControls.TabIndex = 8;
            this.lblNoVersionControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.lblNoVersionControl.Location = new Point(0, 20);
            this.lblNoVersionControl.Name = "lblNoVersionControl";
            this.lblNoVersionControl.Size = new Size(827, 13);
            this.lblNoVersionControl.TabIndex = 8;
            this.lblNoVersionControl.Text = "This is not a version controlled project. Use the menu item 'Version Control > Upload to Version Control Server' to start using version control features.";
            this.lblNoVersionControl.TextAlign = ContentAlignment.TopCenter;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.lblNoVersionControl);
            base.Controls.Add(this.pnlAllControls);
            base.Name = "RevStatusControl";
            base.Size = new Size(827, 340);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlBreadCrumbs.ResumeLayout(false);
            this.pnlBreadCrumbs.PerformLayout();
            this.pnlAllControls.ResumeLayout(false);
            this.pnlAllControls.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
