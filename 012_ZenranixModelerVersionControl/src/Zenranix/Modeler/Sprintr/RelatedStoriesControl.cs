/*
 * Shows the project's sprint stories in a tree with check boxes, icons, captions and a status
 * column. The constructor wraps the project's current sprint in a tree model and attaches it after
 * the designer code has run. Refresh signs in first, then fetches the current sprint under a
 * progress display. It carries the user's check marks over by story ID and puts the new sprint
 * into both the tree model and the project. Resizing keeps the story column filling the width the
 * status column leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	public partial class RelatedStoriesControl : UserControl
	{
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IProject project;
		private readonly SprintrTreeModel treeModel;

		public RelatedStoriesControl([NotNull]ISprintrConnector sprintrConnector, [NotNull]ISignInManager signInManager, [NotNull]IProject project)
		{
			if (sprintrConnector == null)
				throw new ArgumentNullException("sprintrConnector");
			if (signInManager == null)
				throw new ArgumentNullException("signInManager");
			if (project == null)
				throw new ArgumentNullException("project");

			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;

			this.project = project;
			treeModel = new SprintrTreeModel(project.Sprint);

			InitializeComponent();

			btnRefresh.Image = Icons.Refresh;

			// The model is attached after InitializeComponent, because the designer code sets
			// Model to null.
			trvStories.Model = treeModel;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			if (!this.signInManager.SignIn())
				return;

			var projectID = this.sprintrConnector.GetSprintrProjectID(this.project.FilePath);
			Result<Sprint> sprintResult = ProgressUtil.Do("Retrieving stories of current sprint...", () => this.sprintrConnector.GetCurrentSprint(projectID));
			// A true result stops the refresh, leaving the tree and the project on the old sprint.
			if (ResultUtil.ShowErrorDialog(sprintResult))
				return;

			// IDs of stories checked in the old sprint are collected, then matching stories in the
			// fetched sprint are checked again, so a refresh keeps the user's selection. Checked
			// stories missing from the new sprint simply drop out.
			var checkedStoryIDs = this.project.Sprint.GetAllStories().FindAll(s => s.NodeChecked).ConvertAll(s => s.ID);
			var sprint = sprintResult.Value;
			sprint.GetAllStories().ForEach(s =>
			{
				if (checkedStoryIDs.Contains(s.ID))
					s.NodeChecked = true;
			});

			this.treeModel.SetSprint(sprint);

			this.project.Sprint = sprintResult.Value;

			this.UpdateWidth();
		}

		private void trvStories_Resize(object sender, EventArgs e)
		{
			UpdateWidth();
		}

		private void UpdateWidth()
		{
			// Example: a view width of 631 with a status column of 60 gives the story column 571.
			// A zero or negative result leaves the width unchanged, so the column never gets a
			// negative width.
			int viewWidth = trvStories.ViewWidth - trvStories.Columns[1].Width;
			if (viewWidth > 0)
			{
				trvStories.Columns[0].Width = viewWidth;
			}
		}
	}
}
