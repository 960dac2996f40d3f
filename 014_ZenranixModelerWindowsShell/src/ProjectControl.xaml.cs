/*
 * Shows one project as a clickable tile, built from either a local file path or a team server
 * project. Each constructor stores an open action and a status text; mouse enter and leave show or
 * clear that text in the shell, and a click runs the action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class ProjectControl
	{
		private readonly Action openProject;
		private readonly String statusText;

		public ProjectControl(String projectFilePath)
		{
			// The open call is captured here so the click handler can open the project without
			// knowing which constructor built the control.
			openProject = () => WindowsModeler.Container.OpenRecentProject(projectFilePath);
			statusText = projectFilePath;
			InitializeComponent();
			
			txtName.Text = Path.GetFileNameWithoutExtension(projectFilePath);
			txtDetails.Text = "(Local project)";
			// The local defaults stay unless the path has a revision location linked to a Sprintr
			// project, whose name, logo and line caption then replace them.
			var locInfo = WindowsModeler.Container.GetRevLocation(projectFilePath);
			if (locInfo != null)
			{
				var sprintrProject = RevLocationUtil.GetSprintrProject(locInfo);
				if (sprintrProject != null)
				{
					txtName.Text = sprintrProject.Name;
					imgLogo.Source = SprintrProjectUtil.GetImageSource(sprintrProject);
					txtDetails.Text = locInfo.Line.Caption;
				}
				else
				{
					txtDetails.Text = "(Local project)";
				}
			}
		}

		public ProjectControl(ISprintrProject sprintrProject)
		{
			openProject = () => WindowsModeler.Container.OpenProject(sprintrProject);
			statusText = sprintrProject.Name + " in Team Server";
			InitializeComponent();
			
			imgLogo.Source = SprintrProjectUtil.GetImageSource(sprintrProject);
			txtName.Text = sprintrProject.Name;
			txtDetails.Text = "Team server";
		}

		private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			WindowsModeler.Container.SetStatusText("");
			openProject();
			e.Handled = true;
		}

		private void UserControl_MouseEnter(object sender, MouseEventArgs e)
		{
			WindowsModeler.Container.SetStatusText(statusText);
		}

		private void UserControl_MouseLeave(object sender, MouseEventArgs e)
		{
			WindowsModeler.Container.SetStatusText("");
		}
	}
}
