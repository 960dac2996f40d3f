/*
 * Collects the per-tree settings that explorer nodes share while one project tree is built: the
 * project, which tree is being built, the Sprintr flag and the version-control status items
 * grouped by unit id. If the status cache has no value, the project is treated as unversioned and
 * has an empty status map.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	public class ProjectExplorerTreeInfo
	{
		public ProjectExplorerTreeInfo([NotNull] IStatusCacheManager statusCacheManager, IProject project, ProjectTreeType type, bool isSprintrProject)
		{
			if (statusCacheManager == null)
			{
				throw new ArgumentNullException(nameof(statusCacheManager));
			}
			Project = project;
			Type = type;
			IsSprintrProject = isSprintrProject;
			RevStatusCache option;
			if (!statusCacheManager.Cache.TryGetValue(out option))
			{
				// The true argument lets one unit id hold duplicate status items, and the map is
				// empty, so lookups find nothing.
				StatusItems = new MultiDictionary<Guid, ProjectStatusItem>(true);
				IsVersioned = false;
				return;
			}
			// Status items are grouped by UnitID, so each unit's items can be found by one Guid
			// key.
			StatusItems = option.Items.ToMultiDictionary(i => i.UnitID);
			IsVersioned = true;
		}
		public IProject Project { get; }
		private ProjectTreeType Type { get; }
		public bool IsSprintrProject { get; }
		public bool IsVersioned { get; }
		public MultiDictionary<Guid, ProjectStatusItem> StatusItems { get; }
		/// <summary>
		/// The tree type stays private and is exposed only through these two checks.
		/// </summary>
		public bool ForProjectExplorer
		{
			get { return Type == ProjectTreeType.ProjectExplorer; }
		}
		public bool ForNewDocumentDialog
		{
			get { return Type == ProjectTreeType.NewDocumentDialog; }
		}
	}
}
