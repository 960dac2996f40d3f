/*
 * Gathers every injected file-system plugin, sorted by Weight, and runs each operation across them
 * in that order. Synchronize first rebuilds the file-system structure for all plugins and then
 * asks each plugin to synchronize. LaunchSynchronizeProcess wraps Synchronize in a one-step
 * progress process, and the step is cancelled when synchronization reports failure. Debug log
 * lines come before and after each plugin's work.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Main.FileSystems
{
	[Service]
	public class FileSystemPluginRegistry : IFileSystemPluginRegistry
	{
		private readonly ILogger logger;

		public FileSystemPluginRegistry(IEnumerable<IFileSystemPlugin> plugins, ILogManager logManager)
		{
			// OrderBy sorts lower weights first and keeps plugins with equal weights in injection
			// order. Because it is lazy, the sort runs again each time Plugins is enumerated.
			Plugins = plugins.OrderBy(p => p.Weight);
			logger = logManager.GetCurrentClassLogger();
		}

		public IEnumerable<IFileSystemPlugin> Plugins { get; }

		/// <summary>
		/// Plugins run in order of their Weight, with debug logs around each.
		/// </summary>
		public void CreateFileSystemStructure(Core.IProject project)
		{
			foreach (IFileSystemPlugin plugin in Plugins)
			{
				string pluginTypeName = plugin.GetType().FullName;
				logger.Debug("Creating file system structure for plugin: " + pluginTypeName);
				plugin.CreateFileSystemStructure(project);
				logger.Debug("Created file system structure for plugin: " + pluginTypeName);
			}
		}

		public bool LaunchSynchronizeProcess(Core.IProject project)
		{
			var process = new Utility.Progress.Process("Synchronize With File System", false);
			// The project is wrapped in a lambda because AddSynchronizeStep reads it only when the
			// step executes.
			AddSynchronizeStep(process, () => project);
			return ProgressUtil.Run(process);
		}

		public void AddSynchronizeStep(IProcess process, System.Func<Core.IProject> getProject, SynchronizeMode mode = SynchronizeMode.Normal)
		{
			process.AddStep("Synchronize with file system", false, info =>
			{
				info.ReportMessage("Synchronizing with file system...");
				// A false result marks the step as cancelled rather than throwing, and
				// ProgressUtil.Run's return value reflects that outcome.
				if (!Synchronize(getProject(), mode))
				{
					info.Cancelled = true;
				}
			});
		}

		public bool Synchronize(Core.IProject project, SynchronizeMode mode)
		{
			logger.Debug("Synchronizing file system for project: " + project.Name + (mode.HasFlag(SynchronizeMode.Headless) ? " - headless" : ""));
			CreateFileSystemStructure(project);
			// All stops at the first plugin that returns false, so later plugins are not
			// synchronized. With no plugins it returns true.
			bool success = Plugins.All(plugin =>
			{
				string pluginTypeName = plugin.GetType().FullName;
				logger.Debug("Synchronizing plugin: " + pluginTypeName);
				bool pluginSuccess = plugin.Synchronize(project, mode);
				logger.Debug("Synchronized plugin: " + pluginTypeName);
				return pluginSuccess;
			});
			logger.Debug("Synchronized file system for project: " + project.Name);
			return success;
		}
	}
}
