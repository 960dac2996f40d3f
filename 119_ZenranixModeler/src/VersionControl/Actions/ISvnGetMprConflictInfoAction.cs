/*
 * Contract for reading SVN conflict info for a project file, reporting absence as a failed Result.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Actions
{
	internal interface ISvnGetMprConflictInfoAction
	{
		Result<MprConflictInfo> Execute(string projectFilePath);
	}
}
