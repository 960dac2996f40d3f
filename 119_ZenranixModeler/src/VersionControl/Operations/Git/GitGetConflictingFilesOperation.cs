/*
 * Lists the paths of files still in conflict in a repository's index, leaving out the project file
 * itself and any file RevUtil reports as auto-mergeable.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitGetConflictingFilesOperation : IGetConflictingFilesOperation
	{
		public Result<IReadOnlyList<string>, VersionControlError> Execute(ICheckConflictState state)
		{
			using var repo = new Repository(state.ProjectDirectory);

			// The path comes from our entry, else theirs, else the ancestor, since one side is
			// absent when a file was added or deleted on only one branch. The project file is
			// matched by file name, ignoring case, so "C:\p\App.mpr" also excludes a conflict on
			// "app.mpr".
			return NewResult.Ok(repo.Index.Conflicts
				.Select(conflict => (conflict.Ours ?? conflict.Theirs ?? conflict.Ancestor).Path)
				.Where(path => StringUtil.EqualsIgnoreCase(Path.GetFileName(state.ProjectFilePath), path) is false)
				.Where(path => RevUtil.IsAutoMergableFile(state.ProjectDirectory, path) is false)
				.ToList() as IReadOnlyList<string>);
		}

		public (System.Type, VersionControlSystem) Signature => (typeof(IGetConflictingFilesOperation), VersionControlSystem.Git);
	}
}
