/*
 * Asks SVN for the project file's conflict markers, resolves the old and new conflict file names
 * against the project directory and checks that both exist. It returns failure for a missing
 * marker or a missing file, otherwise paths plus a type guessed from the old file's name.
 */
using System;
using System.IO;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Actions
{
	[Service]
	internal class SvnGetMprConflictInfoAction : ISvnGetMprConflictInfoAction
	{
		private readonly ISvnConnector svnConnector;
		private readonly IFileSystem fileSystem;

		public SvnGetMprConflictInfoAction(ISvnConnector svnConnector, IFileSystem fileSystem)
		{
			this.svnConnector = svnConnector;
			this.fileSystem = fileSystem;
		}

		public Result<MprConflictInfo> Execute(string projectFilePath)
		{
			// A null directory becomes empty, and Path.Combine with an empty first part returns
			// the name unchanged.
			var projectDirectory = Path.GetDirectoryName(projectFilePath) ?? string.Empty;
			SvnInfoEventArgs infoEventArgs = svnConnector.GetInfo(projectFilePath);

			// Both conflict names are needed; lacking either counts as no conflict.
			if (infoEventArgs.ConflictOld == null || infoEventArgs.ConflictNew == null)
			{
				return Result.Failure<MprConflictInfo>("No conflicts found.");
			}

			// The names are relative, so "C:\p\App.mpr" with an old name of "App.mpr.r5" resolves
			// to "C:\p\App.mpr.r5".
			var workingCopyFilePath = Path.Combine(projectDirectory, infoEventArgs.ConflictOld);
			var mergingFilePath = Path.Combine(projectDirectory, infoEventArgs.ConflictNew);
			if (!fileSystem.FileExists(workingCopyFilePath) || !fileSystem.FileExists(mergingFilePath))
			{
				return Result.Failure<MprConflictInfo>("Unable to find conflicted files.");
			}

			// The conflict type is inferred from the ".merge-left." marker in the old file's name;
			// anything else is an update conflict.
			var conflictType = workingCopyFilePath.Contains(".merge-left.") ? ConflictType.Merge : ConflictType.Update;
			// The info converts implicitly to a successful Result.
			return new MprConflictInfo(workingCopyFilePath, mergingFilePath, conflictType);
		}
	}
}
