/*
 * Creates ProjectDirectoryFormPart instances from three injected services, so callers supply only
 * an optional suggested project name. The constructor rejects any null service and keeps the three
 * in readonly fields. Every form part this factory creates then receives those same file system,
 * settings manager and online services manager instances.
 */
using System;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
	public interface IProjectDirectoryFormPartFactory
	{
		ProjectDirectoryFormPart CreateProjectDirectoryFormPart(string suggestedProjectName = "");
	}

	[Service]
	internal class ProjectDirectoryFormPartFactory : IProjectDirectoryFormPartFactory
	{
		[NotNull]
		private readonly IFileSystem fileSystem;
		[NotNull]
		private readonly IModelerSettingsManager modelerSettingsManager;
		[NotNull]
		private readonly IOnlineServicesManager onlineServicesManager;

		public ProjectDirectoryFormPartFactory([NotNull] IFileSystem fileSystem, [NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IOnlineServicesManager onlineServicesManager)
		{
			if (fileSystem == null)
			{
				throw new ArgumentNullException("fileSystem");
			}

			if (modelerSettingsManager == null)
			{
				throw new ArgumentNullException("modelerSettingsManager");
			}

			if (onlineServicesManager == null)
			{
				throw new ArgumentNullException("onlineServicesManager");
			}

			this.fileSystem = fileSystem;
			this.modelerSettingsManager = modelerSettingsManager;
			this.onlineServicesManager = onlineServicesManager;
		}

		public ProjectDirectoryFormPart CreateProjectDirectoryFormPart(string suggestedProjectName = "")
		{
			// The suggested name is passed on as given, so it is an empty string when the caller
			// omits it.
			return new ProjectDirectoryFormPart(this.fileSystem, this.modelerSettingsManager, this.onlineServicesManager, suggestedProjectName);
		}
	}
}
