/*
 * Abstract base for the state that version-control conflict steps share. It holds the project and
 * the model info taken before the operation. It also holds the conflicted paths and error. The
 * base and head paths of a conflicted file can only be set together, through
 * SetConflictedFilePaths.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl;

public abstract class RevCheckConflictState : ICheckConflictState
{
	public IProject Project { get; }

	public string ProjectDirectory => Project.ProjectDir;

	public string ProjectFilePath => Project.FilePath;

	public MprInfo MprInfoBeforeOperation { get; set; }

	/// <summary>
	/// Created empty in the constructor, so it is never null. The property cannot be replaced, but
	/// the list can still be changed.
	/// </summary>
	public List<string> ConflictedFilePaths { get; }

	public bool IsProjectFileConflicted { get; private set; }

	public string ConflictBaseFilePath { get; private set; }

	public string ConflictHeadFilePath { get; private set; }

	public RevOperationSource RevOperationSource { get; set; }

	/// <summary>
	/// Starts as None, and steps set it when they record an error.
	/// </summary>
	public Option<VersionControlErrorContainer> ProcessError { get; set; }

	protected RevCheckConflictState(IProject project)
	{
		Project = project;
		ConflictedFilePaths = new List<string>();
		ProcessError = Option.None;
	}

	public void SetConflictedFilePaths(FileConflictInfo fileConflictInfo)
	{
		ConflictBaseFilePath = fileConflictInfo.BaseFilePath;
		ConflictHeadFilePath = fileConflictInfo.HeadFilePath;
	}

	public void SetIsProjectFileConflicted(bool conflicted)
	{
		IsProjectFileConflicted = conflicted;
	}

	/// <summary>
	/// Does nothing here. Derived states that track a revision override it.
	/// </summary>
	public virtual void SetRevision(Revision revision)
	{
	}
}
