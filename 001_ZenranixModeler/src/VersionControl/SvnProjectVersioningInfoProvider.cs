/*
 * Decides whether a path lies inside a Subversion working copy and whether that copy needs
 * upgrading. It walks up the tree for a .svn folder, then asks the SVN client for info, turning
 * the upgrade-required error into a flag and any other error into failure.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using System;
using System.IO;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	internal class SvnProjectVersioningInfoProvider : ISvnProjectVersioningInfoProvider
	{
		private readonly ISvnLocalClientFactory svnLocalClientFactory;

		public SvnProjectVersioningInfoProvider(ISvnLocalClientFactory svnLocalClientFactory)
		{
			this.svnLocalClientFactory = svnLocalClientFactory;
		}
		public Result<ProjectVersioningInfo> TryGetInfo(string path)
		{
			using (ISvnClient svnClient = svnLocalClientFactory.CreateLocalClient())
			{
				if(!SvnFolderExists(path))
				{
					return Result.Failure<ProjectVersioningInfo>("Could not find .svn folder in the directory tree.");
				}
				bool needsUpgrade = false;
				try
				{
					svnClient.GetInfo(SvnTarget.FromString(path), out _);
				}
				catch (SvnException ex) when (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_UPGRADE_REQUIRED)
				{
					needsUpgrade = true;
				}
				catch (Exception ex)
				{
					return Result.Failure<ProjectVersioningInfo>(ex);
				}

				return Result.Success(new ProjectVersioningInfo(Core.VersionControl.VersionControlSystem.SVN, needsUpgrade));
			}
		}

		/// <summary>
		/// Starts at the path if it is a directory, else at its parent, and checks each ancestor.
		/// For C:\proj\sub\model.mpr it probes C:\proj\sub, C:\proj and C:\, and stops when
		/// GetDirectoryName returns null at the root.
		/// </summary>
		private static bool SvnFolderExists(string filePath)
		{
			string dirPath = Directory.Exists(filePath) ? filePath : Path.GetDirectoryName(filePath);

			for (; dirPath != null; dirPath = Path.GetDirectoryName(dirPath))
			{
				if (Directory.Exists(Path.Combine(dirPath, ".svn")))
				{
					return true;
				}
			}

			return false;
		}
	}
}
