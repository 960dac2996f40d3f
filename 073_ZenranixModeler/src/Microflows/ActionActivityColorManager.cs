/*
 * Stores a default background color for each action type in the project's modeler settings, then
 * offers to reset activities of those types that have their own color. Both public methods follow
 * the same order: write the settings and refresh the color provider's cache, find matching
 * activities and ask the user once, then save the touched documents along with the project
 * settings. SetDefaultColor takes the default from one activity's current color. SetDefaultColors
 * takes explicit pairs of type and color.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows {
	[Service]
	public class ActionActivityColorManager : IActionActivityColorManager {
		private readonly IUpdaterFactory updaterFactory;
		private readonly IDialogs dialogs;
		private readonly IActionActivityColorProvider actionActivityColorProvider;

		public ActionActivityColorManager(IUpdaterFactory updaterFactory, IDialogs dialogs, IActionActivityColorProvider actionActivityColorProvider) {
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
			this.actionActivityColorProvider = actionActivityColorProvider;
		}

		public void SetDefaultColor(ActionActivity actionActivity) {
			var type = GetQualifiedName(actionActivity.Action);
			var project = actionActivity.GetProject();
			
			// The activity's color must be written to the settings before the reset below.
			// Reversing the two steps would store Default, which UpdateProjectSettings ignores.
			UpdateProjectSettings(new []{Tuple.Create(type, actionActivity.BackgroundColor) }, project);
			
			if (actionActivity.BackgroundColor != ActionActivityColor.Default) {
				actionActivity.BackgroundColor = ActionActivityColor.Default;	
			}

			// This activity was just reset, so the custom-color filter leaves it out, and the
			// dialog counts only other activities of the same type.
			var documents = UpdateActivities(new [] { type }, project).ToList();
			SaveDocuments(documents, project);
		}

		public void SetDefaultColors(IEnumerable<Tuple<string, ActionActivityColor>> actionColors, IProject project) {
			var colors = actionColors.ToList();
			UpdateProjectSettings(colors, project);
			
			var documents= UpdateActivities(colors.Select(t => t.Item1), project).ToList();
			SaveDocuments(documents, project);
		}
		
		private void UpdateProjectSettings(IEnumerable<Tuple<string, ActionActivityColor>> actionColors, IProject project) {
			var settings = project.Settings.ModelerProjectSettings;
			var actionActivityDefaultColors = settings.ActionActivityDefaultColors;

			// Pairs whose color is Default are skipped, so they neither add nor clear a stored
			// default. An existing entry for the type is overwritten, not duplicated.
			foreach (var (actionType, color) in actionColors) {
				if (color != ActionActivityColor.Default) {
					var setting = actionActivityDefaultColors.FirstOrDefault(c => c.ActionActivityType.Equals(actionType));
					if (setting == null) {
						actionActivityDefaultColors.Add(new ActionActivityDefaultColor((ModelerProjectSettings)settings, actionType) { BackgroundColor = color });
					}
					else {
						setting.BackgroundColor = color;
					}
				}
			}

			// The provider rebuilds its lookup from these settings, so colors shown elsewhere
			// match the new defaults.
			actionActivityColorProvider.Refresh();
		}

		private IEnumerable<IDocument> UpdateActivities(IEnumerable<string> actionTypes, IProject project) {
			var types = actionTypes.ToList();
			var eligibleActivities = project.GetAllStorageObjects<ActionActivity>().Where(a => a.Action != null && HasCustomColor(a) && IsDocumentIncluded(a)).ToList();
			var activities = types.SelectMany(type => eligibleActivities.Where(a => GetQualifiedName(a.Action) == type)).ToList();

			if (!activities.Any()) {
				return Enumerable.Empty<IDocument>();
			}

			var nl = Environment.NewLine;
			// Example: two types and three matching activities give "The default colors are saved.
			// However, there are 3 activities with custom colors."
			var colorIs = types.Count > 1 ? "colors are" : "color is";
			var color = types.Count > 1 ? "colors" : "color";
			var areActivities = activities.Count > 1 ? $"are {activities.Count} activities with custom colors" : "is 1 activity with a custom color";
			var them = activities.Count > 1 ? "them" : "it";
			var question = $"The default {colorIs} saved. However, there {areActivities}.{nl}{nl}Do you want to apply the default {color} to {them} as well? You cannot undo this.";

			if (dialogs.AskQuestion(question)) {
				// These resets bypass the undo history, as the question tells the user.
				activities.ForEach(activity => UndoManager.JustDo(activity, () => activity.BackgroundColor = ActionActivityColor.Default));

				// Several activities in one document yield that document only once.
				return activities.Select(a => a.GetDocument()).Distinct();
			}

			return Enumerable.Empty<IDocument>();
		}

		private void SaveDocuments(List<IDocument> documents, IProject project) {
			// The settings document is always added, so the new defaults are saved even when the
			// user declines or no activity matched.
			documents.Add(project.Settings);
			updaterFactory.Create(project).SaveDocuments(documents, null);
		}
		
		private static bool HasCustomColor(ActionActivity activity) {
			return activity.BackgroundColor != ActionActivityColor.Default;
		}

		private static bool IsDocumentIncluded(ActionActivity activity) {
			// An activity whose document is null or not a NamedDocument counts as included. Only a
			// named document marked Excluded removes it.
			return !((activity.GetDocument() as NamedDocument)?.Excluded ?? false);
		}

		private static string GetQualifiedName(MicroflowAction action) {
			return TypeCache.FindCachedType(action.GetType())?.Attribute?.QualifiedName;
		}
	}
}
