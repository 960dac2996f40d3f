/*
 * Builds the status items shown for the open project from the revision status cache. It returns
 * nothing when there is no project or the cache holds no value. When the cache holds no items, it
 * asks the project's version control system whether the project file has changes; if it does, the
 * result is a single project file modification item. Otherwise it returns the cached items,
 * dropping project conversion entries when other items are present.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl.Status
{
	///<summary>
	///  Retrieves the status items from the provided <see cref="IStatusCacheManager" />.
	///</summary>
	[Service]
	public class ProjectStatusRetriever : IProjectStatusRetriever
	{
		private readonly IVersionControlManager versionControlManager;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IProjectManager projectManager;

		public ProjectStatusRetriever(
			IVersionControlManager versionControlManager, 
			IStatusCacheManager statusCacheManager, 
			IProjectManager projectManager)
		{
			this.versionControlManager = versionControlManager;
			this.statusCacheManager = statusCacheManager;
			this.projectManager = projectManager;
		}

		/// <summary>
		/// Retrieves the status items.
		/// </summary>
		public IEnumerable<ProjectStatusItem> GetStatusItems()
		{
			var project = projectManager.Project;
			if (project == null)
			{
				return Enumerable.Empty<ProjectStatusItem>();
			}

			RevStatusCache revStatusCache;
			if (!statusCacheManager.Cache.TryGetValue(out revStatusCache))
			{
				return Enumerable.Empty<ProjectStatusItem>();
			}

			IList<ProjectStatusItem> items = revStatusCache.Items;
			// If the cache has no items and the check finds no changes, control falls through and
			// the empty cached list is returned.
			if (!items.Any())
			{
				var projectVersioningInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
				var execute = versionControlManager.GetOperation<IHasChangesByFilePathOperation>(projectVersioningInfo.VersionControlSystem).Execute(project.FilePath);
				var hasChangesInProject = execute.ThrowIfFailed();
				if (hasChangesInProject)
				{
					return ObjectUtil.Singleton(new ProjectFileModificationItem());
				}
			}
			// For example, [conversion, unit] becomes [unit], while a lone conversion item is
			// kept.
			if (items.Count > 1)
			{
				ListUtil.RemoveAll(items, psi => psi.UnitType == typeof(ProjectConversion));
			}

			return items;
		}
	}
}
