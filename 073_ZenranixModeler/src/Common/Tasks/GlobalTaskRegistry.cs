/*
 * Holds task registrations keyed by object type and categories shared across the application.
 * GetCategories builds a fresh TaskRegistry for each object. It copies the shared categories, then
 * adds tasks from every registration whose type the object's runtime type can be assigned to.
 * Last, it adds the object's own tasks if it implements IHasTasks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Tasks
{
    [Service]
    public class GlobalTaskRegistry : PluginBase<GlobalTaskRegistry>
    {
        /// <summary>
        /// Each type maps to one chained delegate that holds every registration made for that type.
        /// </summary>
        private readonly IDictionary<Type, Action<ITabbedEditor, object, TaskRegistry>> typeRegistrations = new Dictionary<Type, Action<ITabbedEditor, object, TaskRegistry>>();
        /// <summary>
        /// Holds only categories. Tasks are never registered here, only in the per-call registries.
        /// </summary>
        private readonly TaskRegistry registry = new TaskRegistry();

        private void RegisterGlobalTasks(ITabbedEditor tabbedEditor, object obj, TaskRegistry taskRegistry)
        {
            var objType = obj.GetType();
            // This matches base classes and interfaces as well as the exact type. For example, a
            // registration for an interface applies to every implementing object. Types run in
            // dictionary key order.
            var allRegisteredTypes = typeRegistrations.Keys.Where(type => type.IsAssignableFrom(objType)).ToList();
            foreach (var type in allRegisteredTypes)
            {
                var registration = typeRegistrations[type];
                registration(tabbedEditor, obj, taskRegistry);
            }
        }

        /// <summary>
        /// Adapts a handler that ignores the editor to the full three-argument form.
        /// </summary>
        public void RegisterType<T>(Action<T, TaskRegistry> action)
        {
            RegisterType<T>((editor, obj, taskRegistry) => action(obj, taskRegistry));
        }

        public void RegisterType<T>(Action<ITabbedEditor, T, TaskRegistry> action)
        {
            var type = typeof(T);
            // Any earlier registration for the same type is kept and runs first, so registrations
            // accumulate in call order rather than replacing each other.
            var oldAction = typeRegistrations.GetOrDefault(type, (editor, obj, taskRegistry) => { });
            typeRegistrations[type] = (tabbedEditor, obj, taskRegistry) =>
            {
                oldAction(tabbedEditor, obj, taskRegistry);
                // The cast cannot fail, because RegisterGlobalTasks only calls this for objects
                // assignable to T.
                action(tabbedEditor, (T) obj, taskRegistry);
            };
        }

        /// <summary>
        /// The first weight registered for a name wins, and later calls with the same name are
        /// ignored.
        /// </summary>
        public void RegisterCategory(string name, float weight)
        {
            if (!registry.HasCategory(name))
            {
                registry.RegisterCategory(name, weight);
            }
        }

        public IEnumerable<TaskCategory> GetCategories(ITabbedEditor tabbedEditor, object obj, Point location)
        {
            // A new registry per call keeps tasks from one object or context menu out of the next.
            var taskRegistry = new TaskRegistry();
            foreach (var category in registry.OrderedCategories)
            {
                taskRegistry.RegisterCategory(category.Name, category.Weight);
            }

            // Global tasks are registered before the object's own tasks, so they receive lower
            // weights and come first within a shared category.
            RegisterGlobalTasks(tabbedEditor, obj, taskRegistry);
            if (obj is IHasTasks objWithTasks)
            {
                objWithTasks.RegisterTasks(taskRegistry, tabbedEditor, location);
            }

            return taskRegistry.OrderedCategories;
        }
    }
}
