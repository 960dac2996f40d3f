/*
 * Reports whether an SVN working copy has local changes by asking the connector, turning
 * version-control exceptions into version-control errors.
 */
using System;
using JetBrains.Annotations;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	[Service]
	internal class SvnHasLocalChangesOperation : IHasLocalChangesOperation
	{
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly ISvnConnector svnConnector;

		public SvnHasLocalChangesOperation([NotNull] ISvnExceptionHandler svnExceptionHandler, [NotNull]ISvnConnector svnConnector)
		{
			this.svnExceptionHandler = svnExceptionHandler;
			this.svnConnector = svnConnector;
		}

		public Result<bool, VersionControlError> Execute(string projectDirectory)
		{
			try
			{
				return NewResult.Ok(svnConnector.HasLocalChanges(projectDirectory));
			}
			catch (VersionControlException e)
			{
				return NewResult.Error<VersionControlError>(svnExceptionHandler.ConvertToVersionControlError(e));
			}
		}

		public (Type, VersionControlSystem) Signature => (typeof(IHasLocalChangesOperation), VersionControlSystem.Svn);
	}
}
