/*
 * Creates, checks for and removes a hidden, empty marker file with a fixed name in a project
 * directory. The IProject overloads forward ProjectDir. Create and Delete swallow every exception,
 * so a failed call goes unnoticed and callers must use MarkerExists to learn the real state. File
 * operations run inside fileSystem.WithAllowedPath for the marker's path.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl;

[Service]
public class MergeMarkerService : IMergeMarkerService
{
	private readonly IFileSystem fileSystem;

	public const string MERGE_MARKER_FILE_NAME = "modeler-merge-marker";

	public MergeMarkerService(IFileSystem fileSystem)
	{
		this.fileSystem = fileSystem;
	}

	private string GetMergeMarkerPath(string projectDir)
	{
		return Path.Combine(projectDir, MERGE_MARKER_FILE_NAME);
	}

	public void Create(IProject project)
	{
		Create(project.ProjectDir);
	}

	public void Create(string projectDir)
	{
		try
		{
			string mergeMarkerPath = GetMergeMarkerPath(projectDir);
			this.fileSystem.WithAllowedPath(mergeMarkerPath, () =>
			{
				this.fileSystem.CreateEmptyFile(mergeMarkerPath);
				this.fileSystem.SetAttributes(mergeMarkerPath, FileAttributes.Hidden);
			});
		}
		catch (Exception)
		{
		}
	}

	public void Delete(IProject project)
	{
		Delete(project.ProjectDir);
	}

	public void Delete(string projectDirectory)
	{
		string mergeMarkerPath = GetMergeMarkerPath(projectDirectory);

		// With no marker present, there is nothing to delete and WithAllowedPath is skipped.
		if (!this.fileSystem.FileExists(mergeMarkerPath))
		{
			return;
		}

		try
		{
			this.fileSystem.WithAllowedPath(mergeMarkerPath, () =>
			{
				this.fileSystem.DeleteFile(mergeMarkerPath);
			});
		}
		catch (Exception)
		{
		}
	}

	public bool MarkerExists(IProject project)
	{
		return MarkerExists(project.ProjectDir);
	}

	public bool MarkerExists(string projectDirectory)
	{
		return this.fileSystem.FileExists(GetMergeMarkerPath(projectDirectory));
	}
}
