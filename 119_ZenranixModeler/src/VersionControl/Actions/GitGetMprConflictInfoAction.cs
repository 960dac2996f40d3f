/*
 * Finds out whether the project file is conflicted in an already open Git repository. If it is, it
 * returns conflict info built from the two paths GitUtils derives from the project path and a type
 * taken from the repository's current operation; otherwise it returns None.
 */
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Lambdas;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Actions
{
	[Service]
	internal class GitGetMprConflictInfoAction : IGitGetMprConflictInfoAction
	{
		public Option<MprConflictInfo> Execute(IRepository repository, string projectFilePath)
		{

			var projectFileName = Path.GetFileName(projectFilePath);
			// Compares each conflict's "ours" path with the bare file name only; SingleOrDefault
			// throws if more than one entry matches.
			if (repository.Index.Conflicts.SingleOrDefault(c => c.Ours?.Path == projectFileName) != null)
			{
				var (head, ours) = GitUtils.GetConflictedMprsFilePaths(projectFilePath);
				var conflictType = GetConflictType(repository.Info.CurrentOperation);

				return new MprConflictInfo(head, ours, conflictType);
			}
			return Option.None;
		}

		/// <summary>
		/// Merge and RebaseMerge map to Merge; every other operation, including None, maps to
		/// Rebase.
		/// </summary>
		private ConflictType GetConflictType(CurrentOperation currentOperation)
		{
			switch (currentOperation)
			{
				case CurrentOperation.Merge:
				case CurrentOperation.RebaseMerge:
					return ConflictType.Merge;
				default:
					return ConflictType.Rebase;
			}
		}
	}
}
