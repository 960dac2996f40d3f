/*
 * Contract for reading Git conflict info for a project file from a repository the caller has
 * opened.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Actions
{
	internal interface IGitGetMprConflictInfoAction
	{
		Option<MprConflictInfo> Execute(IRepository repository, string projectFilePath);
	}
}
