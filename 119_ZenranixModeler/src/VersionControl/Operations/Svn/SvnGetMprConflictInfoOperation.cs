/*
 * Serves the Subversion variant of the MPR conflict-info operation by passing the project file
 * path to an injected action and returning that action's result unchanged.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	[Service]
	internal class SvnGetMprConflictInfoOperation : IGetMprConflictInfoOperation
	{
		private readonly ISvnGetMprConflictInfoAction svnGetMprConflictInfoAction;

		public SvnGetMprConflictInfoOperation(ISvnGetMprConflictInfoAction svnGetMprConflictInfoAction)
		{
			this.svnGetMprConflictInfoAction = svnGetMprConflictInfoAction;
		}

		public Result<MprConflictInfo> Execute(string projectFilePath)
		{
			return svnGetMprConflictInfoAction.Execute(projectFilePath);
		}

		/// <summary>
		/// Pairs the operation interface with the Svn system, identifying which interface and
		/// version control system this implementation answers for.
		/// </summary>
		public (Type Type, VersionControlSystem VersionControlSystem) Signature => (typeof(IGetMprConflictInfoOperation), VersionControlSystem.Svn);
	}
}
