/*
 * Collects tasks by category name and turns them into ordered TaskCategory lists for display.
 * Category weights live in one dictionary and tasks in a multi-dictionary keyed by category name.
 * The two are joined only when OrderedCategories is read, which builds new TaskCategory objects on
 * each read. The RegisterAction overloads all reduce to a Result carrying the action: success
 * gives an ActionTask or ToggleActionTask, and failure gives a DisabledTask with the error
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eto.Drawing;
using Eto.Forms;

using JetBrains.Annotations;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;


using Wintellect.PowerCollections;
using Zenranix.Common;

namespace Zenranix.Modeler.Common.Tasks
{
	public class TaskRegistry : ITaskRegistry
	{
		/// <summary>
		/// Category name to weight; the first weight registered for a name is the one kept.
		/// </summary>
		private readonly Dictionary<string, float> categories = new();
		/// <summary>
		/// Tasks per category name; the false argument disallows the same task twice under one key.
		/// </summary>
		private readonly MultiDictionary<string, Task> tasks = new(false);

		public TaskRegistry()
		{
			// The empty name is the default category that every categoryName parameter falls back
			// to, here with weight 50.
			RegisterCategory("", 50);
		}

		public IEnumerable<TaskCategory> OrderedCategories => GetTaskCategories();

		/// <summary>
		/// Registering an existing name again is ignored, weight included; the name is returned for
		/// use in later calls.
		/// </summary>
		public string RegisterCategory(string name, float weight)
		{
			if (!categories.ContainsKey(name))
			{
				categories.Add(name, weight);
			}

			return name;
		}

		public bool HasCategory(string name)
		{
			return categories.ContainsKey(name);
		}

		public void RegisterAction(
			LocalizableString name,
			Result<Action> actionResult,
			string categoryName = "",
			Image? image = null,
			Keys shortcutKeys = Keys.None)
		{
			// A failed Result registers a DisabledTask carrying its error message instead of an
			// action.
			if (actionResult.Successful)
			{
				RegisterTask(categoryName, new ActionTask(name, image, shortcutKeys, actionResult.Value!));
			}
			else
			{
				RegisterTask(categoryName, new DisabledTask(name, image, shortcutKeys, actionResult.ErrorMessage));
			}
		}

		public void RegisterBasicAction(
			LocalizableString name,
			Action action,
			string categoryName = "",
			Result? isEnabled = null)
		{
			RegisterAction(name, action, categoryName, isEnabled);
		}

		public void RegisterAction(
			LocalizableString name,
			Action action,
			string categoryName = "",
			Result? isEnabled = null,
			Image? image = null,
			Keys shortcutKeys = Keys.None)
		{
			// A null isEnabled counts as success, so the action is enabled unless a failure is
			// passed.
			RegisterAction(name, (isEnabled ?? Result.Success()).WithValue(action), categoryName, image, shortcutKeys);
		}

		/// <summary>
		/// The form the WinForms editors call, with a System.Drawing image, WinForms shortcut keys
		/// and a check mark; the image and keys become the Eto ones the task shows, and a check
		/// mark makes it a toggle.
		/// </summary>
		public void RegisterAction(
			LocalizableString name,
			Result<Action> actionResult,
			string categoryName,
			System.Drawing.Image? image,
			System.Windows.Forms.Keys shortcutKeys = System.Windows.Forms.Keys.None,
			bool checkMark = false)
		{
			// A null image stays null rather than being converted.
			var etoImage = image == null ? null : Theming.ImageConverter.ToEtoImage(image);
			var etoKeys = Controls.KeysUtil.ConvertKeys(shortcutKeys);
			// Failure wins over checkMark, and a successful action with checkMark false becomes a
			// plain ActionTask, not an unchecked toggle.
			if (!actionResult.Successful)
			{
				RegisterTask(categoryName, new DisabledTask(name, etoImage, etoKeys, actionResult.ErrorMessage));
			}
			else if (checkMark)
			{
				RegisterTask(categoryName, new ToggleActionTask(name, etoImage, etoKeys, actionResult.Value!, true));
			}
			else
			{
				RegisterTask(categoryName, new ActionTask(name, etoImage, etoKeys, actionResult.Value!));
			}
		}

		/// <summary>
		/// The WinForms form of RegisterAction with an action and whether it is enabled.
		/// </summary>
		public void RegisterAction(
			LocalizableString name,
			Action action,
			string categoryName,
			Result? isEnabled,
			System.Drawing.Image? image,
			System.Windows.Forms.Keys shortcutKeys = System.Windows.Forms.Keys.None,
			bool checkMark = false)
		{
			RegisterAction(name, (isEnabled ?? Result.Success()).WithValue(action), categoryName, image, shortcutKeys, checkMark);
		}

		/// <summary>
		/// An action that opens the given page of the documentation.
		/// </summary>
		public void RegisterHelpPageAction(string caption, string helpPageName)
		{
			// The opener is resolved at registration, and the action goes into the default
			// category.
			var helpPageOpener = ServiceLocator.ObsoleteResolve<Utility.Help.IHelpPageOpener>();
			RegisterAction(caption, () => helpPageOpener.OpenHelpPage(helpPageName));
		}

		public void RegisterToggleAction(
			LocalizableString name,
			Action action,
			bool checkMark,
			string categoryName = "",
			Result? isEnabled = null,
			Image? image = null,
			Keys shortcutKeys = Keys.None)
		{
			// Unlike the WinForms overload, an enabled action always becomes a ToggleActionTask
			// here, with checkMark passed through even when false.
			var result = (isEnabled ?? Result.Success()).WithValue(action);

			if (result.Successful)
			{
				RegisterTask(categoryName, new ToggleActionTask(name, image, shortcutKeys, result.Value!, checkMark));
			}
			else
			{
				RegisterTask(categoryName, new DisabledTask(name, image, shortcutKeys, result.ErrorMessage));
			}
		}

		public void RegisterShowAction<T>(IHasContext context, Identifier<T>? identifier, string categoryName)
			where T : class, IIdentifiable
		{
			// With no identifier the caption is just "Show", and the action is disabled with
			// "Nothing has been selected".
			var label = identifier is null ? (LocalizableString)"Show" : "Show ({0})".I18n(identifier);
			var namedElement = identifier == null ? Result.Failure<IIdentifiable>("Nothing has been selected") : identifier.ResolveUntypedUncached(context);

			// Icon manager must be resolved when the action is created, not when it's clicked
			// Otherwise this would leak into detectors when they are created
			var iconManager = ServiceLocator.ObsoleteResolve<IIconManager>();

			// The enabled state is the resolution result without its value, so a failed resolution
			// disables the task with that error. The element is cast to IDocumentObject only when
			// the task is clicked, and its document is then opened focused on it.
			RegisterAction(label, () =>
			{
				var doc = (IDocumentObject) namedElement.Value!;
				DocumentUtil.Edit(doc.GetDocument(), new FocusInfo(doc));
			}, categoryName,
			isEnabled: namedElement.WithoutValue(),
			image: iconManager.GetIcon(typeof(T)));
		}

		/// <summary>
		/// Returns the menu's own registry so submenu items are registered inside the menu rather
		/// than here.
		/// </summary>
		public TaskRegistry RegisterMenu(string categoryName, LocalizableString name, [CanBeNull] Image? image = null)
		{
			var menuTask = new MenuTask(name, image);
			RegisterTask(categoryName, menuTask);
			return menuTask.Registry;
		}

		public void RegisterTask(string category, Task task)
		{
			// The weight is the number of tasks already in the category, so tasks get 0, 1, 2 in
			// registration order and sorting by weight restores that order; a new category starts
			// at 0.
			task.Weight = tasks[category].Count;
			tasks.Add(category, task);
		}

		private IEnumerable<TaskCategory> GetTaskCategories()
		{
			// Registered categories are sorted by ascending weight, and those with no tasks still
			// appear, empty.
			var taskCategories = categories
					 .Select(kv => new TaskCategory(kv.Key, kv.Value))
					 .OrderBy(c => c.Weight)
					 .ToList();

			taskCategories.ForEach(AddTasks);

			// Categories that have tasks but were never registered are appended after the sort
			// with weight 100, so they follow every registered category, even one weighted above
			// 100.
			tasks.Keys.Except(categories.Keys)
				 .ForEach(categoryName => { AddMissingCategoriesAndTasks(categoryName, taskCategories); });
			return taskCategories;
		}

		private void AddTasks(TaskCategory category)
		{
			tasks[category.Name].OrderBy(t => t.Weight).ForEach(category.AddTask);
		}

		private void AddMissingCategoriesAndTasks(string missingCategoryName, ICollection<TaskCategory> taskCategories)
		{
			var category = new TaskCategory(missingCategoryName, 100f);
			taskCategories.Add(category);
			tasks[missingCategoryName].OrderBy(t => t.Weight).ForEach(category.AddTask);
		}
	}
}
