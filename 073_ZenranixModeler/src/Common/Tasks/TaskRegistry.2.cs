/*
 * Collects tasks into named, weighted categories and returns them as ordered TaskCategory lists
 * for menus. A category's weight is set by the first registration of its name. A task's weight is
 * its position at the time it is added, so tasks keep their registration order within a category.
 * Actions come in with a Result: success produces a runnable ActionTask, and failure produces a
 * DisabledTask that carries the error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Wintellect.PowerCollections;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common.Tasks
{
    public class TaskRegistry : ITaskRegistry
    {
        /// <summary>
        /// Maps category names to weights. Only the first weight registered for a name is stored.
        /// </summary>
        private readonly IDictionary<string, float> categories = new Dictionary<string, float>();
        /// <summary>
        /// The false argument makes the Wintellect PowerCollections multi-dictionary reject
        /// duplicate values under one key.
        /// </summary>
        private readonly MultiDictionary<string, Task> tasks = new MultiDictionary<string, Task>(false);

        public TaskRegistry()
        {
            // The empty name is the default category for actions registered without a category
            // name.
            RegisterCategory("", 50);
        }

        public IEnumerable<TaskCategory> OrderedCategories
        {
            get
            {
                // New TaskCategory objects are built on each read, ordered by ascending weight.
                // Categories that were registered but have no tasks still appear, empty.
                var taskCategories = categories.Select(kv => new TaskCategory(kv.Key, kv.Value)).OrderBy(c => c.Weight).ToList();
                foreach (var taskCategory in taskCategories)
                {
                    foreach (var task in tasks[taskCategory.Name].OrderBy(t => t.Weight))
                    {
                        taskCategory.AddTask(task);
                    }
                }

                // Tasks filed under unregistered names still appear. They get weight 100 but are
                // appended after all registered categories without re-sorting, so they come last
                // even if a registered category weighs more.
                foreach (var categoryName in tasks.Keys.Except(categories.Keys))
                {
                    var emptyTaskCategory = new TaskCategory(categoryName, 100);
                    taskCategories.Add(emptyTaskCategory);
                    foreach (var task in tasks[categoryName].OrderBy(t => t.Weight))
                    {
                        emptyTaskCategory.AddTask(task);
                    }
                }

                return taskCategories;
            }
        }

        /// <summary>
        /// Returns the name so that a caller can register the category and use it in one
        /// expression.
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

        public void RegisterAction(string name, Result<Action> actionResult, string categoryName = "", Image image = null, Keys shortcutKeys = Keys.None, bool checkMark = false)
        {
            // A failed result still shows up in the menu, as a disabled entry carrying the failure
            // message.
            if (actionResult.Successful)
            {
                RegisterTask(categoryName, new ActionTask(name, image, shortcutKeys, actionResult.Value, checkMark));
            }
            else
            {
                RegisterTask(categoryName, new DisabledTask(name, image, shortcutKeys, actionResult.ErrorMessage));
            }
        }

        /// <summary>
        /// The same as RegisterAction, with no image and no shortcut keys.
        /// </summary>
        public void RegisterBasicAction(string name, Action action, string categoryName = "", Result? isEnabled = default, bool checkMark = false)
        {
            RegisterAction(name, action, categoryName, isEnabled, null, Keys.None, checkMark);
        }

        public void RegisterAction(string name, Action action, string categoryName = "", Result? isEnabled = default, Image image = null, Keys shortcutKeys = Keys.None, bool checkMark = false)
        {
            // A missing isEnabled counts as success, so the action is enabled by default.
            RegisterAction(name, (isEnabled ?? Result.Success()).WithValue(action), categoryName, image, shortcutKeys, checkMark);
        }

        public void RegisterShowAction<T>(IHasContext context, Identifier<T> identifier, string categoryName) where T : class, IIdentifiable
        {
            string caption = "Show " + Description.Type(typeof(T), true);
            if (identifier != null)
            {
                caption += string.Format(" ({0})", identifier);
            }

            // A null identifier produces a disabled entry saying nothing has been selected.
            // Otherwise, resolution decides whether the entry is enabled.
            Result<IIdentifiable> entityResult = identifier == null ? Result.Failure<IIdentifiable>("Nothing has been selected") : identifier.ResolveUntypedUncached(context);
            void Action()
            {
                // This only runs when the entity resolved, because a failed result makes the entry
                // a DisabledTask.
                var element = (IDocumentObject) entityResult.Value;
                element.GetDocument().Edit(new FocusInfo(element, true), false);
            }

            var iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
            RegisterAction(caption, Action, categoryName, entityResult.WithoutValue(), iconManager.GetLegacyIcon(typeof(T), Theming.IconSize.Small));
        }

        /// <summary>
        /// Returns the submenu's own registry. Tasks added to it appear under the menu entry, not
        /// in this registry.
        /// </summary>
        public TaskRegistry RegisterMenu(string categoryName, string name, Image image = null)
        {
            var menuTask = new MenuTask(name, image);
            RegisterTask(categoryName, menuTask);
            return menuTask.Registry;
        }

        public void RegisterTask(string category, Task task)
        {
            // The weight is the number of tasks already in the category. For example, the third
            // task gets weight 2, which keeps registration order when sorted.
            task.Weight = tasks[category].Count;
            tasks.Add(category, task);
        }

        public void RegisterHelpPageAction(string caption, string helpPageName)
        {
            var helpPageOpener = DIContainer.ServiceLocator.Resolve<IHelpPageOpener>();
            // The action is filed under the default empty category.
            RegisterAction(caption, () => helpPageOpener.OpenHelpPage(helpPageName));
        }
    }
}
