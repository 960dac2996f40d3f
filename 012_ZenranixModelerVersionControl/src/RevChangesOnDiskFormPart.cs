/*
 * Turns a set of file-system changes into a grid that lists files as unversioned, missing or
 * modified, with paths relative to the project directory. The constructor resolves its services
 * from the service locator and builds the list once. CollectControls later hands that list to a
 * grid set up by InitDiskChangesGrid, which other code in the assembly can also call. Added
 * directories are walked recursively so that each file beneath them is listed, and ignored paths
 * are skipped. The grid's buttons either compare a file with its original or open the folder that
 * holds it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl
{
	public class RevChangesOnDiskFormPart
	{
		readonly IFileCompareTool fileCompareTool;
		readonly IProcessRunner processRunner;
		readonly IProjectManager projectManager;
		/// <summary>
		/// Built once in the constructor and never refilled, so the grid only shows the changes
		/// passed in at construction.
		/// </summary>
		readonly List<RevFileStatusItem> changesOnDisk;

		public RevChangesOnDiskFormPart(IEnumerable<FileChange> changes, bool hasModelChanges)
		{
			this.fileCompareTool = DIContainer.ServiceLocator.Resolve<IFileCompareTool>();
			this.processRunner = DIContainer.ServiceLocator.Resolve<IProcessRunner>();
			this.projectManager = DIContainer.ServiceLocator.Resolve<IProjectManager>();

			this.changesOnDisk = GetChangesOnDisk(changes);
			// If the only change is a file ending in .mpr and there are model changes, the list is
			// replaced with an empty one, so HasChanges reports false. With two or more changes,
			// or with no model changes, the .mpr entry stays in the list.
			if ((this.changesOnDisk.Count == 1) &&
			    this.changesOnDisk[0].RelativePath.EndsWith(".mpr", StringComparison.InvariantCultureIgnoreCase) &&
			    hasModelChanges)
			{
				this.changesOnDisk = new List<RevFileStatusItem>();
			}
		}

		public bool HasChanges
		{
			get { return this.changesOnDisk.Count > 0; }
		}

		public void CollectControls(IGroup group, int gridHeight = 150)
		{
			// The grid reads changesOnDisk through a lambda, and showButtons is true, so the
			// compare and open-folder buttons are added. projectManager.Project is read only when
			// the config callback runs.
			group.AddGrid("Changes on disk", () => this.changesOnDisk, config => { InitDiskChangesGrid(this.fileCompareTool, this.processRunner, this.projectManager.Project, config, true); }, gridHeight)
				.Resizable(true);
		}

		/// <summary>
		/// Adds three columns: an icon, the status text and the relative path. With showButtons the
		/// project is passed through ObjectUtil.ThrowIfNull, and its directory is read once and
		/// captured by both button actions.
		/// </summary>
		internal static void InitDiskChangesGrid(IFileCompareTool fileCompareTool, IProcessRunner processRunner, IProject project, IEtoGridConfig<RevFileStatusItem> config, bool showButtons)
		{
			config.AddIconColumn("", 20, s => Theming.ImageConverter.ToEtoImage(RevUtil.GetIcon(s.Status))).FixedWidth(true);
			config.AddTextColumn("Status", 80, s => s.Status.ToString()).FixedWidth(true);
			config.AddTextColumn("File name", 10, s => s.RelativePath);
			if (showButtons)
			{
				var projectDirectory = ObjectUtil.ThrowIfNull(project).ProjectDir;
				config.AddToolEditButton(statusItem => ShowFileChanges(fileCompareTool, statusItem, projectDirectory), "Edit")
					.Caption("Compare with original")
					.Image(Theming.EtoIcons.ZoomIn)
					.Enabled(items => Result.Conditional(items.Count == 1 && !items[0].RelativePath.EndsWith(".mpr", StringComparison.InvariantCultureIgnoreCase) && items[0].Status == ProjectStatusKind.Modified, "Select a modified text file."))
					.DefaultButton(true);
				config.AddToolEditButton(statusItem => OpenContainingFolder(processRunner, statusItem, projectDirectory), "Edit")
					.Caption("Open containing folder")
					.Image(Theming.EtoIcons.FolderExplore);
			}
		}

		static void ShowFileChanges(IFileCompareTool fileCompareTool, RevFileStatusItem statusItem, string projectDirectory)
		{
			fileCompareTool.CompareWithOriginal(projectDirectory, statusItem.RelativePath);
		}

		/// <summary>
		/// Maps each change to an item. An added file becomes Unversioned, and an added directory
		/// is expanded into its files. A deleted file becomes Missing, and a deleted directory is
		/// dropped. Any other change to a file becomes Modified, and any other change to a
		/// directory is dropped. For example, an added folder holding a.txt and sub/b.png gives two
		/// Unversioned items, one for each file.
		/// </summary>
		List<RevFileStatusItem> GetChangesOnDisk(IEnumerable<FileChange> changes)
		{
			var changesOnDisk = new List<RevFileStatusItem>();

			foreach (var change in changes)
			{
				var fullPath = change.FullPath;
				var project = this.projectManager.Project;

				// Ignored paths are skipped before any status is chosen.
				if (RevUtil.IsIgnoreFile(project, fullPath))
					continue;

				var relativePath = PathUtil.ToRelativePath(fullPath, project.ProjectDir);
				if (change.IsAdded)
				{
					// For added paths the disk itself is checked, but deleted paths rely on
					// change.IsDirectory, since a deleted path can no longer be looked up on disk.
					if (!FileSystemUtil.IsDirectory(fullPath)) // file
						changesOnDisk.Add(new RevFileStatusItem(ProjectStatusKind.Unversioned, relativePath));
					else
						AddUnversionedFiles(changesOnDisk, fullPath, project);
				}
				else if (change.IsDeleted)
				{
					if (!change.IsDirectory)
						changesOnDisk.Add(new RevFileStatusItem(ProjectStatusKind.Missing, relativePath));
				}
				else if (!change.IsDirectory)
				{
					changesOnDisk.Add(new RevFileStatusItem(ProjectStatusKind.Modified, relativePath));
				}
			}
			// Distinct drops repeated items as judged by RevFileStatusItem's equality, for example
			// when a file is reported both on its own and through its added parent directory.
			return changesOnDisk.Distinct().ToList();
		}

		/// <summary>
		/// Recursive walk of an unversioned directory. Each file found is added as Unversioned, and
		/// ignored entries are filtered out at every level. Exceptions from
		/// Directory.GetFileSystemEntries are not caught here.
		/// </summary>
		static void AddUnversionedFiles(List<RevFileStatusItem> items, string unversionedDirectory, IProject project)
		{
			if (Path.GetFileName(unversionedDirectory) == ".svn") // Always ignore SVN information.
				return;

			if (FileSystemUtil.IsSymbolicLink(unversionedDirectory)) // Cannot handle symbolic links at the moment.
				return;

			foreach (var filePath in Directory.GetFileSystemEntries(unversionedDirectory).Where(f => !RevUtil.IsIgnoreFile(project, f)))
			{
				if (FileSystemUtil.IsDirectory(filePath))
					AddUnversionedFiles(items, filePath, project);
				else
					items.Add(new RevFileStatusItem(ProjectStatusKind.Unversioned, PathUtil.ToRelativePath(filePath, project.ProjectDir)));
			}
		}

		static void OpenContainingFolder(IProcessRunner processRunner, RevFileStatusItem statusItem, string projectDirectory)
		{
			// Path.GetDirectoryName returns null for a root path, and in that case the project
			// directory itself is opened. For example, "src/a.txt" opens the src folder under the
			// project directory.
			var folder = Path.GetDirectoryName(Path.Combine(projectDirectory, statusItem.RelativePath)) ?? projectDirectory;
			try
			{
				processRunner.OpenFolderInFileManager(folder);
			}
			catch (Exception e)
			{
				// A failure to open the folder is shown in an error dialog with the full exception
				// text, and the exception is not rethrown.
				Dialogs.Error("Failed to open directory '" + folder + "'.", e.ToString());
			}
		}
	}
}
