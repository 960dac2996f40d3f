using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Actions
{
	internal interface ISvnGetMprConflictInfoAction
	{
		/// <summary>
		/// Fails when no conflict is recorded or when the conflict files are missing on disk.
		/// </summary>
		Result<MprConflictInfo> Execute(string projectFilePath);
	}
}
