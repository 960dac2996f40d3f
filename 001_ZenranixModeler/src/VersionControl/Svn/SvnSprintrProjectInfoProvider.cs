/*
 * Reads the Sprintr project id stored as a Subversion property on a project's working copy, once
 * the SVN versioning check has confirmed the directory is a usable working copy.
 */
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Operations.Results;

namespace Zenranix.Modeler.VersionControl.Svn
{
	using Zenranix.Modeler.Utility;

	[Service]
	internal class SvnSprintrProjectInfoProvider : ISprintrProjectInfoProvider
	{
		private readonly ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider;
		private readonly ISvnLocalClientFactory svnLocalClientFactory;

		public SvnSprintrProjectInfoProvider(
			ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider,
			ISvnLocalClientFactory svnLocalClientFactory)
		{
			this.svnProjectVersioningInfoProvider = svnProjectVersioningInfoProvider;
			this.svnLocalClientFactory = svnLocalClientFactory;
		}
		public Result<SprintrProjectInfo> TryGetInfo(string projectDirectory)
		{
			var projectVersioningInfo = svnProjectVersioningInfoProvider.TryGetInfo(projectDirectory);
			// A working copy that needs upgrading is treated the same as an unversioned one, so no
			// property read is attempted on it.
			if (projectVersioningInfo.Failed || projectVersioningInfo.Value.NeedsUpgrade)
			{
				return Result.Failure<SprintrProjectInfo>("Not versioned");
			}

			using (ISvnClient svnClient = svnLocalClientFactory.CreateLocalClient())
			{
				svnClient.GetProperty(SharpSvn.SvnTarget.FromString(projectDirectory), "mx:sprintr-project-id", out string value);
				return Result.Success(new SprintrProjectInfo(value));
			}
		}
	}
}
