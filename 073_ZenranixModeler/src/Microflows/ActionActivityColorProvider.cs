/*
 * Keeps an in-memory map from action type name to default background color. The map is rebuilt
 * from the open project's settings when a project opens or closes, when the status cache changes,
 * or when Refresh is called directly. Init must run before the map tracks these events. Lookups
 * fall back to LightBlue for missing or unknown types.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Microflows {
	[Service]
	public class ActionActivityColorProvider : IActionActivityColorProvider {
		private readonly IProjectManager projectManager;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly Dictionary<string, ActionActivityColor> defaultColorsMap = new Dictionary<string, ActionActivityColor>();

		private IProject project;

		public ActionActivityColorProvider(IProjectManager projectManager, IStatusCacheManager statusCacheManager) {
			this.projectManager = projectManager;
			this.statusCacheManager = statusCacheManager;
		}

		public void Init() {
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			statusCacheManager.CacheChanged += Refresh;
		}

		private void OnProjectOpened(IProject p, bool b) {
			project = p;
			Refresh();
		}

		private void OnProjectClosed(IProject p, bool b) {
			project = null;
			Refresh();
		}

		public void Refresh() {
			// Because the map is cleared first, a closed project leaves it empty, and every lookup
			// then returns LightBlue.
			defaultColorsMap.Clear();

			if (project == null) {
				return;
			}
			
			var colors = project.Settings.ModelerProjectSettings.ActionActivityDefaultColors;

			foreach (var color in colors) {
				// If two settings share a type, the later one wins.
				defaultColorsMap[color.ActionActivityType] = color.BackgroundColor;
			}
		}

		public ActionActivityColor GetColor(MicroflowAction action) {
			return GetColor(GetQualifiedName(action));
		}
		
		public ActionActivityColor GetColor(string actionType) {
			// A null name comes from a null action or from an action type that has no cached
			// attribute.
			if (string.IsNullOrEmpty(actionType)) {
				return ActionActivityColor.LightBlue;
			}
			
			if (!defaultColorsMap.TryGetValue(actionType, out var color)) {
				return ActionActivityColor.LightBlue;
			}

			return color;
		}


		private static string GetQualifiedName([CanBeNull] MicroflowAction action) {
			if (action == null) {
				return null;
			}
			return TypeCache.FindCachedType(action.GetType())?.Attribute?.QualifiedName;
		}
	}
}
